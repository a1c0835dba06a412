/*
 * Owns the music and effect AudioSources and switches them on or off as two groups. Each switch is
 * kept in PlayerPrefs under MusicBool and SFXBool. On enable it captures each effect's inspector
 * volume, then applies the saved switches. Turning effects on restores those captured volumes, and
 * turning them off sets every effect to zero. Each effect-playing method also checks the effects
 * switch, so muted sources are not started at all. Music is switched by stopping and starting its
 * one source, not by volume alone.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundController : Singleton<SoundController>
{
   
    [Header("Music")]
	[SerializeField] private AudioSource gameMusic;

    [Header("Sound FX")]
    [SerializeField] private AudioSource jumpingFX;
    [SerializeField] private AudioSource landingFX;
	[SerializeField] private AudioSource fallOnWaterFX;
	[SerializeField] private AudioSource fallOnWaterKingstonFX;
    [SerializeField] private AudioSource coinCollected;
    [SerializeField] private AudioSource buttonClicked;
    [SerializeField] private AudioSource ambientFX;
    [SerializeField] private AudioSource stretchFX;

    [SerializeField] private AudioSource lotteryCelebrationFX;
    [SerializeField] private AudioSource lotteryNewFX;
    [SerializeField] private AudioSource lotteryOldFX;
    [SerializeField] private AudioSource lotterySpinFX;
    [SerializeField] private AudioSource coinsRewardFX;

    /// <summary>
    /// These hold the inspector volumes captured by GetFXVolumes, which are restored when effects
    /// are switched back on.
    /// </summary>
    private float jumpingFXVolume;
    private float landingFXVolume;
	private float fallOnWaterFXVolume;
    private float coinCollectedVolume;
    private float buttonClickedVolume;
    private float ambientFXVolume;
    private float stretchFXVolume;

    private float lotteryCelebrationFXVolume;
    private float lotteryNewFXVolume;
    private float lotteryOldFXVolume;
    private float lotterySpinFXVolume;
    private float coinsRewardFXVolume;

    private bool isMusicEnabled;
    /// <summary>
    /// Starts true so the first OnEnable captures the volumes before any saved setting can zero
    /// them.
    /// </summary>
    private bool isSFXEnabled = true;

    public bool IsMusicEnabled {
        get {
            return isMusicEnabled;
        }
        set {
            // SetMusicVolume also writes MusicBool, so assigning this property saves the choice.
            SetMusicVolume(value ? 1 : 0);
            isMusicEnabled = value;
        }
    }

    public bool IsSFXEnabled {
        get {
            return isSFXEnabled;
        }
        set {
            isSFXEnabled = value;
            SetFXVolume(value ? 1 : 0);
        }
    }


    protected override void OnEnable()
    {
        base.OnEnable();
        // While effects are off the sources sit at zero, so the volumes captured before are kept.
        if (isSFXEnabled) {
            GetFXVolumes();
        }
        // A default of 1 means music and effects are on when nothing has been saved yet.
        isMusicEnabled = PlayerPrefs.GetInt("MusicBool", 1) == 1;
        isSFXEnabled = PlayerPrefs.GetInt("SFXBool", 1) == 1;
        // Applying the loaded values starts or stops the music and the ambient loop at once.
        SetMusicVolume(isMusicEnabled ? 1 : 0);
        SetFXVolume(isSFXEnabled ? 1 : 0);
    }

    public void EnableMusicAndSFX(bool enable) {
		IsMusicEnabled = enable;
        IsSFXEnabled = enable;
    }

	public bool IsMusicAndSFXEnabled() {
        // Reads the saved preferences rather than the fields, and is true only when both are on.
        return PlayerPrefs.GetInt("MusicBool", 1) == 1 && PlayerPrefs.GetInt("SFXBool", 1) == 1;
    }

    public void PlayButtonClickedSFX() {
        if (isSFXEnabled) {
            buttonClicked.Play();
        }
    }

	public void PlayLandingSFX() {
        if (isSFXEnabled) {
            landingFX.Play();
        }
    }

	public void FallOnWaterSFX() {
		if(isSFXEnabled) {
			fallOnWaterFX.Play();
		}
	}

	public void KingstonWaterSFX() {
		if(isSFXEnabled) {
			fallOnWaterKingstonFX.Play();
		}
	}

	public void CoinCollectedSFX() {
		if(isSFXEnabled) {
			coinCollected.Play();
		}
	}

	public void JumpingSFX() {
		if(isSFXEnabled) {
			jumpingFX.Play();
		}
	}

    public void PlayAmbientSFX() {
        if (isSFXEnabled) {
            ambientFX.Play();
        }
    }

    public void StopAmbientSFX() {
        // Not gated on the effects switch, so SetFXVolume can still stop the ambient loop while
        // muting.
        ambientFX.Stop();
    }

    public void PlayStretchSFX() {
        if (isSFXEnabled) {
            stretchFX.Play();
        }
    }

    public void StopStretchSFX() {
        if (isSFXEnabled) {
            stretchFX.Stop();
        }
    }

    //LOTTERY

    public void PlayLotteryCelebrationSFX() {
        if (isSFXEnabled) {
            lotteryCelebrationFX.Play();
        }
    }

    public void PlayLotteryNewSFX() {
        if (isSFXEnabled) {
            lotteryNewFX.Play();
        }
    }

    public void PlayLotteryOldSFX() {
        if (isSFXEnabled) {
            lotteryOldFX.Play();
        }
    }

    public void PlayLotterySpinSFX() {
        if (isSFXEnabled) {
            lotterySpinFX.Play();
        }
    }

    public void CoinsRewardSFX() {
        if (isSFXEnabled) {
            coinsRewardFX.Play();
        }
    }




    private void SetMusicVolume(float volume) {
        gameMusic.volume = volume;

        // Callers pass only 0 or 1, so an exact comparison splits the two cases. Play restarts the
        // clip, so turning music on begins the track again.
        if (volume == 0f) {
            gameMusic.Stop();
        } else {
            gameMusic.Play();
        }
    
        PlayerPrefs.SetInt("MusicBool", volume == 1f ? 1 : 0);
    }

    public void StopMusic() {
        gameMusic.Stop();
    }

    public void ResumeMusic() {
		// Reapplies the current switch after StopMusic. It plays again only if music is enabled,
		// and writes the preference again.
		SetMusicVolume(isMusicEnabled ? 1 : 0);
    }

    private void SetFXVolume(float volume) {
        // At 1 each source gets back its captured volume, not full volume. For example, a jump
        // effect set to 0.4 in the inspector returns to 0.4.
        if (volume == 1f) {
            buttonClicked.volume = buttonClickedVolume;
            jumpingFX.volume = jumpingFXVolume;
            landingFX.volume = landingFXVolume;
            fallOnWaterFX.volume = fallOnWaterFXVolume;
            coinCollected.volume = coinCollectedVolume;
            buttonClicked.volume = buttonClickedVolume;
            ambientFX.volume = ambientFXVolume;
            stretchFX.volume = stretchFXVolume;

            lotteryCelebrationFX.volume = lotteryCelebrationFXVolume;
            lotteryNewFX.volume = lotteryNewFXVolume;
            lotteryOldFX.volume = lotteryOldFXVolume;
            lotterySpinFX.volume = lotterySpinFXVolume;
            coinsRewardFX.volume = coinsRewardFXVolume;

            // Switching effects on also starts the ambient loop.
            PlayAmbientSFX();
        } else {
            buttonClicked.volume = volume;
            jumpingFX.volume = volume;
            landingFX.volume = volume;
            fallOnWaterFX.volume = volume;
            coinCollected.volume = volume;
            buttonClicked.volume = volume;
            ambientFX.volume = volume;
            stretchFX.volume = volume;

            lotteryCelebrationFX.volume = volume;
            lotteryNewFX.volume = volume;
            lotteryOldFX.volume = volume;
            lotterySpinFX.volume = volume;
            coinsRewardFX.volume = volume;

            StopAmbientSFX();
        }

        // Any value other than 1 is saved as off.
        PlayerPrefs.SetInt("SFXBool", volume == 1f ? 1 : 0);
    }

    private void GetFXVolumes() {
        // Must run while the sources are at their inspector levels, because after muting they
        // would read 0.
        buttonClickedVolume = buttonClicked.volume;
        jumpingFXVolume = jumpingFX.volume;
        landingFXVolume = landingFX.volume;
        fallOnWaterFXVolume = fallOnWaterFX.volume;
        coinCollectedVolume = coinCollected.volume;
        buttonClickedVolume = buttonClicked.volume;
        ambientFXVolume = ambientFX.volume;
        stretchFXVolume = stretchFX.volume;

        lotteryCelebrationFXVolume = lotteryCelebrationFX.volume;
        lotteryNewFXVolume = lotteryNewFX.volume;
        lotteryOldFXVolume = lotteryOldFX.volume;
        lotterySpinFXVolume = lotterySpinFX.volume;
        coinsRewardFXVolume = coinsRewardFX.volume;
    }


}
