using UnityEngine;

/// <summary>
/// Keeps the run's points and coins, the best score and the total coins (saved through
/// SecurePlayerPrefs), and switches the jumper. The play itself sets Points, adds the coins it
/// picks up and sets CharacterDying before it calls UIManager.GameOver.
/// </summary>
public class GameManager : Singleton<GameManager> {

    [SerializeField]
    private GameObject jumper;
    [SerializeField]
    private TerrainController terrainController;

    public int coinsToLottery;
    public bool hasAds;
    public string URL_TO_SHARE;
    public SocialShareManager socialShareManager;

    public bool canReceiveReward;
    public bool newBest;
    public bool newCharacterUnlocked;
    public int appRated;

    private int points;

    public int Points {
        get { return points; }
        set {
            points = value;
            if (points > BestPoints) {
                BestPoints = points;
                newBest = true;
                SaveValues();
            }
            Singleton<UIManager>.Instance.SetHudPoints(points);
        }
    }

    public int BestPoints { get; private set; }
    public int LastGameCoins { get; set; }
    public int TotalCoins { get; private set; }
    public bool CharacterDying { get; set; }

    protected override void OnEnable() {
        base.OnEnable();
        TotalCoins = SecurePlayerPrefs.GetInt("TotalCoins", 0);
        BestPoints = SecurePlayerPrefs.GetInt("BestPoints", 0);
    }

    /// <summary>
    /// Coins picked up during play count for the game too; a reward plays its sound. The
    /// total is saved at once.
    /// </summary>
    public void AddCoin(int amount, bool reward) {
        TotalCoins += amount;
        if (Singleton<UIManager>.Instance.CurrentScreenState == UIManager.SCREEN_STATE.GAMEPLAY) {
            LastGameCoins += amount;
        }
        if (reward) {
            Singleton<SoundController>.Instance.CoinsRewardSFX();
        }
        SaveValues();
        Singleton<UIManager>.Instance.SetHudCoins(LastGameCoins, TotalCoins);
    }

    public void SaveValues() {
        SecurePlayerPrefs.SetInt("TotalCoins", TotalCoins);
        SecurePlayerPrefs.SetInt("BestPoints", BestPoints);
    }

    /// <summary>
    /// A new game starts from nothing on a reset terrain; a game resumed from pause keeps its
    /// points and coins.
    /// </summary>
    public void InitCoins() {
        if (Singleton<UIManager>.Instance.CurrentScreenState != UIManager.SCREEN_STATE.PAUSE) {
            points = 0;
            LastGameCoins = 0;
            newBest = false;
            canReceiveReward = true;
            terrainController.TerrainReposition();
        }
        Singleton<UIManager>.Instance.SetHudPoints(points);
        Singleton<UIManager>.Instance.SetHudCoins(LastGameCoins, TotalCoins);
    }

    public void Exit() {
        EnableJumper(false);
        PauseJumping(false);
        SaveValues();
    }

    public void PauseJumping(bool pause) {
        Time.timeScale = pause ? 0f : 1f;
    }

    public void EnableJumper(bool enable) {
        jumper.SetActive(enable);
    }
}
