/*
 * On Start, picks the Android dev key in debug builds and the live key otherwise, then starts the
 * Batch plugin with it, setting the push sender ID first only when push is enabled.
 */
using System;
using Batch;
using UnityEngine;

[Serializable]
class ApiKey {
	/// <summary>
	/// Both keys default to empty, which AndroidBatchConfigure treats as not configured.
	/// </summary>
	[SerializeField] private string dev = string.Empty;
	[SerializeField] private string live = string.Empty;

	public string Dev { get { return dev; } }
	public string Live { get { return live; } }
}

public class BatchManager : MonoBehaviour {
	#pragma warning disable 0414
	[SerializeField] private BatchPlugin batchPlugin;

	[SerializeField, Header("Configuration")]
	private bool useBatchPush;
	[SerializeField] private ApiKey androidApiKey;

	[SerializeField, Header("iOS")]
	private ApiKey iOSApiKey;

	[SerializeField, Header("Android")]
	private string gCMSenderID = string.Empty;
	#pragma warning restore 0414

	void AndroidBatchConfigure (string apiKey) {
		// An empty key or sender ID leaves the plugin unstarted, even when push is off.
		if (apiKey == string.Empty || gCMSenderID == string.Empty) {
			return;
		}

		if (useBatchPush) {
			batchPlugin.Push.GCMSenderID = gCMSenderID;
		}

		Batch.Config config = new Batch.Config();
		config.AndroidAPIKey = apiKey;
		batchPlugin.StartPlugin (config);
	}

	void BatchConfigure () {
		AndroidBatchConfigure (Debug.isDebugBuild ? androidApiKey.Dev : androidApiKey.Live);
	}

	// Use this for initialization
	void Start () {
		BatchConfigure ();
	}
}
