/*
 * Drives the rate-the-app prompt: rating stores -1 in PlayerPrefs and GameManager and opens the
 * share URL, while cancelling or any focus change hides the prompt.
 */
using UnityEngine;

public class RateMyAppManager : MonoBehaviour {

	bool rateClicked = false;

    [SerializeField]
    GameObject coinReward;

    public void OnApplicationFocus(bool focusStatus)
    {
        Singleton<UIManager>.Instance.ShowRateMyApp(false);
    }

	public void RateMyApp(){
		if ((PlayerPrefs.GetInt ("rateMyAppStatus", 0)) != -1) {
			rateClicked = true;
			PlayerPrefs.SetInt ("rateMyAppStatus", -1);
		}

		Singleton<GameManager>.Instance.appRated = -1;
		Application.OpenURL (Singleton<GameManager>.Instance.URL_TO_SHARE);
	}

	public void Cancel(){
        Singleton<UIManager>.Instance.ShowRateMyApp(false);
        PlayerPrefs.SetInt ("rateMyAppLotteryPassed", 0);
	}
}
