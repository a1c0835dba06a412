/*
 * Collects the BackgroundTerrainWatchdog children on enable and resets each one's position on
 * request.
 */
using UnityEngine;

public class TerrainController : MonoBehaviour
{
	private BackgroundTerrainWatchdog[] terrainChilds;

	void OnEnable()
	{
		// Children added later are picked up only on the next enable.
		terrainChilds = GetComponentsInChildren<BackgroundTerrainWatchdog>();
	}

	public void TerrainReposition()
	{
		for (int i = 0; i < terrainChilds.Length; i++)
		{
			terrainChilds[i].ResetPosition();
		}
	}
}
