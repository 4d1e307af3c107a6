using UnityEngine;
using UnityEngine.UI;
using System;

#if UNITY_ANDROID || UNITY_IPHONE
using Tapdaq;
#endif

public class TopBarScript : MonoBehaviour
{
    public static TopBarScript Instance;
    public Text EnergyTimer, EnergyTimer2;
    public Image _EnergyBar;
    public Image _LevelupBar;
    public Text _LevelupValue;
    public Text _PlayerCash;
    public Text _PlayerCoins;
    public GameObject rewardedADBtn;
    public AnimateTweenUsingPositionArray RewardPanel;
    int GemReward = 1;

    public AudioSource energyConsumedSound;

    #region Mono Functions
    void OnEnable()
    {
        InAppHandler.CashPurchased += new Action<int>(updateCash);

    }

    void OnDisable()
    {
        InAppHandler.CashPurchased -= new Action<int>(updateCash);
    }

    // Use this for initialization
    void Start()
    {

        Instance = this;

        rewardedADBtn.SetActive(true);

        UpdatePlayerCashInTopBar();
        UpdatePlayerCoinsInTopBar();
        UpdateLevelUpInTopBar();

        SetEnergyInTopBar(SingeltonBase<EnergyManagerNew>.Instance.EnergyPercentage());

        if (SoundManager.GetInstance())
        {
            SoundManager.GetInstance().Play(SoundManager.Sound.MENU_BG);
        }
    }

    void updateCash(int c)
    {
        print("Coins bought" + c);
        reloadCash();
    }

    public void reloadCash()
    {
        if (_PlayerCoins != null)
        {

            _PlayerCoins.text = string.Empty + Constants.getPlayerCoins();
        }

        if (_PlayerCash != null)
        {
            _PlayerCash.text = string.Empty + Constants.getPlayerCash();
        }

    }

    // Update is called once per frame
    void Update()
    {
        float energyFill = SingeltonBase<EnergyManagerNew>.Instance.EnergyPercentage();

        _EnergyBar.fillAmount = energyFill;

        TimeSpan timeTillMax = SingeltonBase<EnergyManagerNew>.Instance.TimeSpanToMaxEnergy();

        string timeString = string.Empty;

        if (timeTillMax.Hours <= 0 && timeTillMax.Minutes > 0)
        {
            timeString = string.Format("{0}m {1}s", timeTillMax.Minutes, timeTillMax.Seconds);
        }
        else if (timeTillMax.Hours <= 0 && timeTillMax.Minutes <= 0)
        {
            timeString = string.Format("{0}s", timeTillMax.Seconds);
        }
        else
        {
            timeString = string.Format("{0}h {1}m {2}s", timeTillMax.Hours, timeTillMax.Minutes, timeTillMax.Seconds);
        }

        EnergyTimer.text = timeString;
        EnergyTimer2.text = timeString;

        if (energyFill < 1)
            EnergyTimer.gameObject.SetActive(true);
        else
            EnergyTimer.gameObject.SetActive(false);
    }
    #endregion

    #region User Functions

    public void UpdatePlayerCoinsInTopBar()
    {
        _PlayerCoins.text = string.Empty + Constants.getPlayerCoins();
    }

    public void UpdatePlayerCashInTopBar()
    {
        _PlayerCash.text = string.Empty + Constants.getPlayerCash();
    }

    public void UpdateLevelUpInTopBar()
    {
        int currentXp = 1;
        int requiredXp = 1;

        PreferenceManager.SetExperienceLevel(SingeltonBase<LevelInfoManager>.Instance.UnlockedSniperLevel);

        _LevelupValue.text = PreferenceManager.getXP_LEVEL(ref currentXp, ref requiredXp).ToString();

        _LevelupBar.fillAmount = (PreferenceManager.getExperienceLevel() / 20f);

    }

    public void ReduceEnergyInTopBar()
    {
        Methods.playSound(energyConsumedSound);

    }

    public void SetEnergyInTopBar(float EnergyValue)
    {
        _EnergyBar.fillAmount = EnergyValue;

        TimeSpan timeTillMax = SingeltonBase<EnergyManagerNew>.Instance.TimeSpanToMaxEnergy();

        string timeString = string.Empty;

        if (timeTillMax.Hours <= 0 && timeTillMax.Minutes > 0)
        {
            timeString = string.Format("{0}m {1}s", timeTillMax.Minutes, timeTillMax.Seconds);
        }
        else if (timeTillMax.Hours <= 0 && timeTillMax.Minutes <= 0)
        {
            timeString = string.Format("{0}s", timeTillMax.Seconds);
        }
        else
        {
            timeString = string.Format("{0}h {1}m {2}s", timeTillMax.Hours, timeTillMax.Minutes, timeTillMax.Seconds);
        }

        EnergyTimer.text = timeString;

        if (EnergyValue < 1)
            EnergyTimer.gameObject.SetActive(true);
        else
            EnergyTimer.gameObject.SetActive(false);

        Methods.playSound(energyConsumedSound);

    }


    #endregion



    public void OnEnergyPressed()
    {

        MainMenuManager.Instance.OnEnergyPressed();

    }

    #region Buttons Functions
    public void OnAddCoinsButtonPressed()
    {
        MainMenuManager.Instance.OnAdCoinsPressed();

    }

    public void OnAddGemsButtonPressed()
    {
        MainMenuManager.Instance.OnAdGemsPressed();
    }

    public void OnRewardedVideoButton()
    {

        SingeltonBase<NORRELIATapdaqHandler>.Instance.CloseMenuAd();

        SingeltonBase<TapdaqManager>.Instance.LoadRewardedVideo(AddReward);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedAds:Count");

        SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedAds:FreeGem");

      
    }

    void AddReward(Tapdaq.TDVideoReward type)
    {
        RewardPanel.InAnimation();
    }

    public void testRewardFunctionalityFunction()
    {
        RewardPanel.InAnimation();
        Constants.incrementPlayerCoins(GemReward);
        UpdatePlayerCoinsInTopBar();
    }

    public void moveRewardPanelBack()
    {
        Constants.incrementPlayerCoins(GemReward);
        UpdatePlayerCoinsInTopBar();
        RewardPanel.OutAnimation();
    }
    #endregion
}
