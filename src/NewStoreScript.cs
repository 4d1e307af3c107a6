/*
 * Runs the weapon store screen. It shows the picked sniper or rifle with its stat bars, model,
 * price and buy, equip or level-needed buttons; sells weapons for gold or cash through
 * ServerPreference; grants rewarded-video trials; and steps the buy-gun tutorial along.
 * gunMoveCounter and rifleMoveCounter hold the zero-based pick: onSniperButton and onRifleButton
 * set them from one-based button ids, and CheckGunStatus, OnBuyGun, BuyWeapon, updateAfterBuying
 * and OnSelectGun read them. Constants.isSniperShopSelected picks the GunDataList or RifleDataList
 * side in the buy, equip and trial paths. When funds fall short, OnBuyGun opens the in-app screen
 * with a pack preselected instead of buying.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class NewStoreScript : MonoBehaviour {

    /// <summary>
    /// Raised by onPlayPressed after the store GameObject has been deactivated. The event is
    /// static, so handlers stay subscribed across store instances until they are removed.
    /// </summary>
    public static event Action OnStorePlayPressed;
    public static event Action OnGunUpgraded;
    public static event Action OnShieldUpgraded;

    public Text txtPlayerCash;
    public Text txtPlayerCoins;
    public GameObject LevelNeededGO;

    public AnimateTweenUsingPositionArray MachineBottomBar;
    public AnimateTweenUsingPositionArray RiflesBottomBar;
    public AnimateTweenUsingPositionArray CategoryScreenUpgrdaesection;
    public AnimateTweenUsingPositionArray GunsModel;
    public AnimateTweenUsingPositionArray RiflesModel;
    public AnimateTweenUsingPositionArray ButtonsCategorySection;
    public AnimateTweenUsingPositionArray LevelScreen;
    public AnimateTweenUsingPositionArray LevelScreen2;
    public AnimateTweenUsingPositionArray squadScreen;
    public AnimateTweenUsingPositionArray TrainingLevelScreen;
    public AnimateTweenUsingPositionArray LevelModes;

    public GameObject[] Guns;
    public GameObject[] Rifles;
    public Text[] GunNames;
    public Text[] RifleNames;

    /// <summary>
    /// Zero-based pick in Guns and GunDataList; one-based button ids are reduced by one before
    /// being stored here. rifleMoveCounter plays the same role for Rifles and RifleDataList.
    /// </summary>
    public int gunMoveCounter = 0;
    public int rifleMoveCounter = 0;

    public MainMenuManager MenuScript;
    public GameObject ButtonBuyGun;
    public GameObject ButtonquipGun;
    public GameObject EquippedTag;
    public GameObject RewardedBuyGun;
    public Image DamageBar;
    public Image StabilityBar;
    public Image ZoomBar;
    public Image ClipSizeBar;
    public Text GunPrice;
    /// <summary>
    /// True from Awake until the first UpdateGunsStats or UpdateRiflesStats call. That one call
    /// also shows only the picked model; later model swaps go through ChangeGun or ChangeRifle.
    /// </summary>
    bool isFromAwake = false;

    public AnimateTweenUsingPositionArray IAPScreen;

    [HideInInspector]
    public int DiscountedPrice = -1;

    private int RequiredCoins;
    private int RquiredCash;
    int DelayedUpdateId;
    int DelayedGunId;
    int UpdateId;
    /// <summary>
    /// Static, so it keeps its value across scene loads in the same run. ForceStore clears it,
    /// which limits the forced opening to once per run.
    /// </summary>
    static bool isForceStoreFirstTime = true;

    public AudioSource gunBuySound;

    public Transform PlayButton;
    /// <summary>
    /// Read once in Start. CheckGunStatus and CheckRifleStatus compare unlock levels against this
    /// cached value, not a fresh PreferenceManager read.
    /// </summary>
    int _LatestLevel;

    #region UI elements

    [Tooltip("assign If text fields used for showing the properties of guns")]
    public Text StabilityText;
    [Tooltip("assign If text fields used for showing the properties of guns")]
    public Text ZoomText;
    [Tooltip("assign If text fields used for showing the properties of guns")]
    public Text DamageText;
    [Tooltip("assign If text fields used for showing the properties of guns")]
    public Text ClipSize;

    #endregion

    public Transform SniperGunSection;

    /// <summary>
    /// Zero-based gunMoveCounter values by name. Indexes 0 to 11 come in blocks of four per kind,
    /// but from 12 on the kinds are mixed, so look ids up by name instead of computing them from a
    /// kind and a number.
    /// </summary>
    public static class GunIDForGunMoveCounter
    {
        public const int Sniper1 = 0;
        public const int Sniper2 = 1;
        public const int Sniper3 = 2;
        public const int Sniper4 = 3;
        public const int Auto1 = 4;
        public const int Auto2 = 5;
        public const int Auto3 = 6;
        public const int Auto4 = 7;
        public const int Special1 = 8;
        public const int Special2 = 9;
        public const int Special3 = 10;
        public const int Special4 = 11;
        public const int Sniper5 = 12;
        public const int Sniper6 = 13;
        public const int Sniper7 = 14;
        public const int Sniper8 = 15;
        public const int Auto5 = 16;
        public const int Auto6 = 17;
        public const int Auto7 = 18;
        public const int Auto8 = 19;
        public const int Special5 = 20;
        public const int Special6 = 21;
        public const int Special7 = 22;
        public const int Special8 = 23;
        public const int Auto9 = 24;
        public const int Sniper9 = 25;
        public const int Sniper10 = 26;
        public const int Sniper11 = 27;
        public const int Sniper12 = 28;
    }

    /// <summary>
    /// Label k takes the name of data entry k, so GunNames and RifleNames must not be longer than
    /// GunDataList and RifleDataList. The buy tutorial is scheduled only when it has not been done,
    /// the player came from gameplay and the latest level is exactly 3. Invoke then calls
    /// enforceGunBuyTutorial by name three seconds later.
    /// </summary>
    void Awake()
    {
        isFromAwake = true;
        for (int k = 0; k < GunNames.Length; k++)
        {
            GunNames[k].text = Constants.ResolveTextSize( SingeltonBase<LoadGunData>.Instance.GunDataList[k].name, 30);
        }
        for (int k = 0; k < RifleNames.Length; k++)
        {
            RifleNames[k].text = Constants.ResolveTextSize(SingeltonBase<LoadGunData>.Instance.RifleDataList[k].name, 30);
        }

        if(!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun() && Constants.isComingFromGameplay && PreferenceManager.getLatestLevel() == 3)
        {
            Invoke("enforceGunBuyTutorial", 3);
        }
    }

    /// <summary>
    /// Needs a GunBuyStoreTutorial in the scene; otherwise FindObjectOfType gives null and the call
    /// fails.
    /// </summary>
    public void enforceGunBuyTutorial()
    {
        FindObjectOfType<GunBuyStoreTutorial>().enforceWelcomeDialogue();
    }

    /// <summary>
    /// Acts only at latest level 3 and only while isForceStoreFirstTime holds. It opens the store
    /// through MainMenuManager. If the buy tutorial is still pending, it queues enforcegunselection
    /// with Invoke, so that method runs from Unity's invoke scheduling rather than inside this
    /// call.
    /// </summary>
    public void ForceStore()
    {
        if (PreferenceManager.getLatestLevel() == 3 && isForceStoreFirstTime)
        {
            FindObjectOfType<GunBuyStoreTutorial>().DisableAll();
            FindObjectOfType<MainMenuManager>().OnStoreButtonPressed();
            isForceStoreFirstTime = false;

            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
            {
                Invoke("enforcegunselection", 0);
            }
        }
    }

    void enforcegunselection()
    {
        GunBuyStoreTutorial gst = FindObjectOfType<GunBuyStoreTutorial>();
        // Stops horizontal scrolling while the tutorial forces a choice; onSniperButton turns it
        // back on when id 2 is chosen.
        SniperGunSection.GetComponent<ScrollRect>().horizontal = false;
        gst.EnforceGunSelection();
    }

    void Start()
    {
        _LatestLevel = PreferenceManager.getLatestLevel();
    }

    /// <summary>
    /// The text labels are filled only when all four are assigned, but the four bars are always
    /// written, so they must be assigned. Each bar is the value over its maximum from the same
    /// GunDataList entry; for example, damage 45 with maxGunDamage 90 fills 0.5. index is
    /// zero-based.
    /// </summary>
    void UpdateGunsStats(int index)
    {
        if (StabilityText && ZoomText && DamageText && ClipSize) //UI elements are connected
        {
            StabilityText.text = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunStability.ToString() + "%";
            ZoomText.text = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunZoom.ToString();
            DamageText.text = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunDamage.ToString();
            ClipSize.text = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunClipSize.ToString();
        }
        StabilityBar.fillAmount = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunStability / SingeltonBase<LoadGunData>.Instance.GunDataList[index].maxGunStability;

        ZoomBar.fillAmount = SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunZoom / SingeltonBase<LoadGunData>.Instance.GunDataList[index].maxGunZoom;

        DamageBar.fillAmount = (float)SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunDamage / (float)SingeltonBase<LoadGunData>.Instance.GunDataList[index].maxGunDamage;

        ClipSizeBar.fillAmount = (float)SingeltonBase<LoadGunData>.Instance.GunDataList[index].GunClipSize /(float) SingeltonBase<LoadGunData>.Instance.GunDataList[index].maxGunClipSize;


        // Only the first call after Awake toggles the models. It shows Guns[index], hides the
        // rest, then clears the flag it shares with UpdateRiflesStats.
        if (isFromAwake)
        {
            for (int i = 0; i < Guns.Length; i++)
            {
                if (index == i)
                {
                    Guns[i].gameObject.SetActive(true);
                }
                else
                {
                    Guns[i].gameObject.SetActive(false);
                }
            }
            isFromAwake = false;
        }
    }

    /// <summary>
    /// Rifle version of UpdateGunsStats with the same rules.
    /// </summary>
    void UpdateRiflesStats(int index)
    {
        if (StabilityText && ZoomText && DamageText && ClipSize) //UI elements are connected
        {
            StabilityText.text = SingeltonBase<LoadGunData>.Instance.RifleDataList[index].GunStability.ToString() + "%";
            ZoomText.text = SingeltonBase<LoadGunData>.Instance.RifleDataList[index].GunZoom.ToString();
            DamageText.text = SingeltonBase<LoadGunData>.Instance.RifleDataList[index].GunDamage.ToString();
            ClipSize.text = SingeltonBase<LoadGunData>.Instance.RifleDataList[index].GunClipSize.ToString();
        }
        StabilityBar.fillAmount = SingeltonBase<LoadGunData>.Instance.RifleDataList[index].GunStability / SingeltonBase<LoadGunData>.Instance.RifleDataList[index].maxGunStability;

        ZoomBar.fillAmount = SingeltonBase<LoadGunData>.Instance.RifleDataList[index].GunZoom / SingeltonBase<LoadGunData>.Instance.RifleDataList[index].maxGunZoom;

        DamageBar.fillAmount = (float)SingeltonBase<LoadGunData>.Instance.RifleDataList[index].GunDamage / (float)SingeltonBase<LoadGunData>.Instance.RifleDataList[index].maxGunDamage;

        ClipSizeBar.fillAmount = (float)SingeltonBase<LoadGunData>.Instance.RifleDataList[index].GunClipSize / (float)SingeltonBase<LoadGunData>.Instance.RifleDataList[index].maxGunClipSize;


        if (isFromAwake)
        {
            for (int i = 0; i < Rifles.Length; i++)
            {
                if (index == i)
                {
                    Rifles[i].gameObject.SetActive(true);
                }
                else
                {
                    Rifles[i].gameObject.SetActive(false);
                }
            }
            isFromAwake = false;
        }
    }

    /// <summary>
    /// Puts SniperGunSection back at x 0 while keeping y and z. It then logs the flow string with
    /// :Gunshop added and opens the second gun while the buy tutorial is pending, or the first gun
    /// otherwise. onSniperButton overwrites the gunMoveCounter reset made just before it.
    /// </summary>
    public void OnMachineGun()
    {
        
        SniperGunSection.localPosition = new Vector3(0, SniperGunSection.localPosition.y, SniperGunSection.localPosition.z);
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorial())
        {
            Sniper3DMenuTutorialManager tutorial = GameObject.FindObjectOfType<Sniper3DMenuTutorialManager>();
            if (tutorial)
            {
                tutorial.ForceWeaponSwipe();
            }
        }
        Constants.EventFlowString2 += ":Gunshop";
        SingeltonBase<GAManager>.Instance.LogDesignEvent(Constants.EventFlowString2);
        // Runs the status check for index 1 before the selection changes; onSniperButton then
        // repeats it for the gun it opens.
        CheckGunStatus(1);
        Debug.Log("MachineGun");
        gunMoveCounter = 0;

        CategoryScreenUpgrdaesection.MoveToPostion(0, false, 0.7f);

        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
        { onSniperButton(2); }
        else { onSniperButton(1); }
    }

    public void ToGunShop()
    {
    }

    /// <summary>
    /// id is one-based, as onSniperButton takes it.
    /// </summary>
    public void OnMachineGun(int id)
    {
        CheckGunStatus(1);
        LevelScreen.MoveToPostion(1, false, 0.5f);
        LevelScreen2.MoveToPostion(1, false, 0.5f);
        
        MachineBottomBar.MoveToPostion(0, false, 0.5f);
        gunMoveCounter = 0;

        ButtonsCategorySection.MoveToPostion(0, false, 0.65f);
        CategoryScreenUpgrdaesection.MoveToPostion(0, false, 0.7f);
       
        onSniperButton(id);
    }

    /// <summary>
    /// Each upgrade step is a tenth of the selected gun's max-minus-min range. Integer division
    /// drops the remainder: max 100 and min 35 give 65 / 10 = 6. The float versions below keep
    /// fractions, so a range of 25 gives 2.5.
    /// </summary>
    int StepCountDamage()
    {
        // getSelectedGun is the store's zero-based gun index.
        int _gun = PreferenceManager.getSelectedGun();
        Debug.Log("DamageCalculated=" + (STATCONSTANTS.GunMaxDamage[_gun] - STATCONSTANTS.GunMinDamage[_gun]) / 10); 
        return (STATCONSTANTS.GunMaxDamage[_gun] - STATCONSTANTS.GunMinDamage[_gun]) / 10; 
    }
    float StepCountStability()
    {
        int _gun = PreferenceManager.getSelectedGun();
        Debug.Log("StaabilityCalculated=" + (STATCONSTANTS.GunMaxStability[_gun] - STATCONSTANTS.GunMinStability[_gun]) / 10f);
        return (STATCONSTANTS.GunMaxStability[_gun] - STATCONSTANTS.GunMinStability[_gun]) / 10f;
    }
    float StepCountZoom()
    {

        int _gun = PreferenceManager.getSelectedGun();
        Debug.Log("ZoomCalculated=" + (STATCONSTANTS.GunMaxZoom[_gun] - STATCONSTANTS.GunMinZoom[_gun]) / 10f);
        return (STATCONSTANTS.GunMaxZoom[_gun] - STATCONSTANTS.GunMinZoom[_gun]) / 10f;
    }
    int StepCountClipSize()
    {

        int _gun = PreferenceManager.getSelectedGun();
        return (STATCONSTANTS.GunMaxCapacity[_gun] - STATCONSTANTS.GunMinCapacity[_gun]) / 10;
    }

    /// <summary>
    /// Polls once a frame until the timer reaches zero or below. It then applies one step of the
    /// stat chosen by DelayedUpdateId (1 damage, 2 stability, 3 zoom, 4 clip size) to DelayedGunId
    /// and clears that gun's upgrading flag. Both fields are read after the wait, so values set in
    /// the meantime win, and any other id leaves the stat and the flag untouched. The step size
    /// comes from the gun that is selected when the wait ends.
    /// </summary>
    IEnumerator waittimer(GenericTimer tim)
    {
        while (tim.RemainingSeconds > 0)
            yield return null;

        switch (DelayedUpdateId)
        {
            case 1:
                PreferenceManager.upgradeAirGunDamage(DelayedGunId, StepCountDamage());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 2:
                PreferenceManager.upgradeAirGunStability(DelayedGunId, StepCountStability());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 3:
                PreferenceManager.upgradeAirGunZoom(DelayedGunId, StepCountZoom());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
            case 4:
                PreferenceManager.upgradeAirGunCapacity(DelayedGunId, StepCountClipSize());
                PreferenceManager.setGunUpgrading(DelayedGunId, 0);
                break;
        }
    }

    /// <summary>
    /// True only when all four upgrade levels equal exactly 9; a level above 9 also gives false.
    /// </summary>
    bool checkUpgradeAchievements(int index)
    {
        if (PreferenceManager.getAirGunCapacityLevel(index) == 9 && PreferenceManager.getAirGunDamageLevel(index) == 9 && PreferenceManager.getAirGunZoomLevel(index) == 9 && PreferenceManager.getAirGunStabilityLevel(index) == 9)
            return true;
        else
            return false;
    }

    /// <summary>
    /// Shows only Guns[gunMoveCounter], then tweens GunsModel back to its entry 0. onSniperButton
    /// hands this method to GunsModel's move to entry 1 as the callback, so the swap runs from that
    /// tween's callback rather than directly from the button press.
    /// </summary>
    void ChangeGun()
    {
        for (int i = 0; i < Guns.Length; i++)
        {
            if (gunMoveCounter == i)
            {
                Guns[i].gameObject.SetActive(true);
            }
            else
            {
                Guns[i].gameObject.SetActive(false);
            }
        }
        GunsModel.MoveToPostion(0, false, 0);
    }

    /// <summary>
    /// Rifle counterpart of ChangeGun, driven by rifleMoveCounter, RiflesModel and onRifleButton.
    /// </summary>
    void ChangeRifle()
    {
        for (int i = 0; i < Rifles.Length; i++)
        {
            if (rifleMoveCounter == i)
            {
                Rifles[i].gameObject.SetActive(true);
            }
            else
            {
                Rifles[i].gameObject.SetActive(false);
            }
        }
        RiflesModel.MoveToPostion(0, false, 0);
    }

    /// <summary>
    /// selectedGun is one-based: 1 shows Guns[0].
    /// </summary>
    public void ChangeGun(int selectedGun)
    {
        gunMoveCounter = selectedGun -1;
        ChangeGun();
    }

    #region Guns Functions

    /// <summary>
    /// An unlocked gun shows the equip button, or the equipped tag when it is the selected gun. A
    /// locked gun reads its required level from _GunsUnlockData at index + 1, a one-based table. If
    /// the cached latest level reaches that level, the buy button appears, plus the rewarded-trial
    /// button for every index but 0. Otherwise the level-needed panel shows the number in its
    /// LvlNumber text mesh.
    /// </summary>
    void CheckGunStatus(int index)
    {
        EquippedTag.gameObject.SetActive(false);
        if (Constants.getIsGunUnLocked(index))
        {
            LevelNeededGO.SetActive(false);
            ButtonquipGun.gameObject.SetActive(true);
            ButtonBuyGun.gameObject.SetActive(false);
            RewardedBuyGun.gameObject.SetActive(false);
            if (PreferenceManager.getSelectedGun() == index)
            {
                ButtonquipGun.gameObject.SetActive(false);
                EquippedTag.gameObject.SetActive(true);
                MenuPlayerGunEquipment.instance.OnSelectedSniper();
            }
        }
        else
        {
            int LevelDependency = GunsUnlockData._GunsUnlockData[index+1];
            ButtonquipGun.gameObject.SetActive(false);
            // Example: index 4 reads _GunsUnlockData[5]. If that holds 10, latest level 12 shows
            // the buy buttons, while latest level 8 shows the level-needed panel with 10.
            if (_LatestLevel >= LevelDependency)
            {
                ButtonBuyGun.gameObject.SetActive(true);
                if (index != 0)
                {
                    
                 RewardedBuyGun.gameObject.SetActive(true);

                }
                
                LevelNeededGO.SetActive(false);
            }
            else
            {
                ButtonBuyGun.gameObject.SetActive(false);
                RewardedBuyGun.gameObject.SetActive(false);
                LevelNeededGO.SetActive(true);
                TextMesh[] allTexts = LevelNeededGO.GetComponentsInChildren<TextMesh>();
                foreach (TextMesh T in allTexts)

                {
                    if (T.gameObject.name.Equals("LvlNumber"))
                    {
                        T.text = LevelDependency.ToString();
                    }
                }
            }

            // The Gold or Cash icon follows gunMoveCounter, not index; the two agree when
            // onSniperButton calls this. Currency 2 picks Gold and any other value picks Cash, and
            // ButtonBuyGun needs children named Gold and Cash.
            if (SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].currency == 2) //Gold
            {
                ButtonBuyGun.transform.Find("Gold").gameObject.SetActive(true);
                ButtonBuyGun.transform.Find("Cash").gameObject.SetActive(false);
            }
            else
            {
                ButtonBuyGun.transform.Find("Gold").gameObject.SetActive(false);
                ButtonBuyGun.transform.Find("Cash").gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Same rules as CheckGunStatus, using rifle unlocks and the selected rifle. The difference is
    /// that the rewarded button is offered for every locked index, index 0 included. The level
    /// table is the same _GunsUnlockData, and the currency icon follows rifleMoveCounter.
    /// </summary>
    void CheckRifleStatus(int index)
    {
        EquippedTag.gameObject.SetActive(false);
        if (Constants.getIsRifleUnLocked(index))
        {
            LevelNeededGO.SetActive(false);
            ButtonquipGun.gameObject.SetActive(true);
            ButtonBuyGun.gameObject.SetActive(false);
            RewardedBuyGun.gameObject.SetActive(false);
            if (PreferenceManager.getSelectedRifle() == index)
            {
                ButtonquipGun.gameObject.SetActive(false);
                EquippedTag.gameObject.SetActive(true);
                MenuPlayerGunEquipment.instance.OnSelectedSniper();
            }
        }
        else
        {
            int LevelDependency = GunsUnlockData._GunsUnlockData[index+1];
            ButtonquipGun.gameObject.SetActive(false);
            if (_LatestLevel >= LevelDependency)
            {
                ButtonBuyGun.gameObject.SetActive(true);
                RewardedBuyGun.gameObject.SetActive(true);
                LevelNeededGO.SetActive(false);
            }
            else
            {
                ButtonBuyGun.gameObject.SetActive(false);
                RewardedBuyGun.gameObject.SetActive(false);
                LevelNeededGO.SetActive(true);
                TextMesh[] allTexts = LevelNeededGO.GetComponentsInChildren<TextMesh>();
                foreach (TextMesh T in allTexts)

                {
                    if (T.gameObject.name.Equals("LvlNumber"))
                    {
                        T.text = LevelDependency.ToString();
                    }
                }
            }

            if (SingeltonBase<LoadGunData>.Instance.RifleDataList[rifleMoveCounter].currency == 2) //Gold
            {
                ButtonBuyGun.transform.Find("Gold").gameObject.SetActive(true);
                ButtonBuyGun.transform.Find("Cash").gameObject.SetActive(false);
            }
            else
            {
                ButtonBuyGun.transform.Find("Gold").gameObject.SetActive(false);
                ButtonBuyGun.transform.Find("Cash").gameObject.SetActive(true);
            }
        }
    }

    public void onSniperButton(int id)
    {
        // Choosing the second sniper (the tutorial's gun, through Sniper2Tutorial) during the buy
        // tutorial moves the tutorial on and re-enables the scrolling that enforcegunselection
        // turned off.
        if(id == 2 && !Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
        {
            if (FindObjectOfType<GunBuyStoreTutorial>())
            {
                FindObjectOfType<GunBuyStoreTutorial>().EnforceGunBuy();
            }
            SniperGunSection.GetComponent<ScrollRect>().horizontal = true;
        }


        // The counter is stored first because CheckGunStatus picks its currency icon from it and
        // ChangeGun shows Guns[gunMoveCounter]. Example: id 3 gives index 2.
        gunMoveCounter = id - 1;
        UpdateGunsStats(gunMoveCounter);
        CheckGunStatus(gunMoveCounter);
        // GunsModel goes to its entry 1 with ChangeGun as the callback, and ChangeGun swaps the
        // model and moves it back to entry 0.
        GunsModel.MoveToPostion(1, false, 0, ChangeGun);
        GunPrice.text = SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price.ToString();
    }

    /// <summary>
    /// Rifle twin of onSniperButton: it takes a one-based id and sets the counter first. It then
    /// updates the stats and status, moves RiflesModel with ChangeRifle as the callback, and sets
    /// the price.
    /// </summary>
    public void onRifleButton(int id)
    {
        rifleMoveCounter = id - 1;
        UpdateRiflesStats(rifleMoveCounter);
        CheckRifleStatus(rifleMoveCounter);
        RiflesModel.MoveToPostion(1, false, 0, ChangeRifle);
        GunPrice.text = SingeltonBase<LoadGunData>.Instance.RifleDataList[rifleMoveCounter].price.ToString();
    }

    public void Sniper2Tutorial()
    {
        onSniperButton(2);
    }
    #endregion

    #region Gun Upgrades

    /// <summary>
    /// Deactivates the store before raising OnStorePlayPressed. When the store was opened from the
    /// menu, it loads LoadingScene by name; otherwise it only marks the current scene as gameplay
    /// and loads nothing.
    /// </summary>
    void onPlayPressed()
    {
        this.gameObject.SetActive(false);

        if (OnStorePlayPressed != null)
            OnStorePlayPressed();

        if (Constants.StoreFromMenu)
        {
            Constants.Current_Scene = Constants.Android_Scene.LOADING;
            Application.LoadLevel("LoadingScene");
        }
        else
        {
            Debug.Log("Scene name changed");
            Constants.Current_Scene = Constants.Android_Scene.GAMEPLAY;
        }
    }

    /// <summary>
    /// Deactivates the store, marks the menu as current and reloads the Menu scene by name.
    /// </summary>
    void onBackPressed()
    {
        this.gameObject.SetActive(false);
        Constants.Current_Scene = Constants.Android_Scene.MENU;
        Application.LoadLevel("Menu");
    }

    /// <summary>
    /// Needs a GunBuyStoreTutorial in the scene. Saving the flag turns off the tutorial branches in
    /// Awake, ForceStore, OnMachineGun, onSniperButton, OnSelectGun and OnBuyGun.
    /// </summary>
    public void GunBuyTutorialComplete()
    {
        FindObjectOfType<GunBuyStoreTutorial>().enforcePlay();
        FindObjectOfType<GunBuyStoreTutorial>().SetGunsButtonsOn();
        Sniper3DTutorialPreferenceManager.SetHasBeenThroughStoreTutorialBuyGun(true);
    }

    /// <summary>
    /// The tutorial step runs first; after that, only an unlocked weapon is equipped. The selection
    /// is saved, the equip button gives way to the tag, and the menu goes back, with rifles also
    /// calling onBackFromRifleSelection first. A locked pick does nothing beyond the tutorial step.
    /// </summary>
    public void OnSelectGun()
    {
        if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
        {
            GunBuyStoreTutorial gst = FindObjectOfType<GunBuyStoreTutorial>();
            if (gst)
            {
                gst.EnforceGunBuyConfirmation();
            }
        }

        if (Constants.isSniperShopSelected)
        {
            if (Constants.getIsGunUnLocked(gunMoveCounter))
            {
                PreferenceManager.setSelectedGun(gunMoveCounter);
                changeEquipState();

                MainMenuManager.Instance.OnBackButtonPressed();
            }
        }
        else
        {
            if (Constants.getIsRifleUnLocked(rifleMoveCounter))
            {
                PreferenceManager.setSelectedRifle(rifleMoveCounter);
                changeEquipState();

                MainMenuManager.Instance.onBackFromRifleSelection();
                MainMenuManager.Instance.OnBackButtonPressed();
            }
        }
    }

    void changeEquipState()
    {
        ButtonquipGun.SetActive(false);
        EquippedTag.SetActive(true);
        MenuPlayerGunEquipment.instance.OnSelectedSniper();
    }

    /// <summary>
    /// The gold test reads STATCONSTANTS.gunPurchasePriceType, not the currency field in
    /// LoadGunData. Example: type 2 and price 500 give GoldGun500; any other type gives CashGun500.
    /// </summary>
    string getGunSelectGAEventString()
    {
        bool gold = STATCONSTANTS.gunPurchasePriceType[gunMoveCounter] == 2;
        if (gold)
        {
            return "GoldGun" + SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price;
        }
        else
        {
            return "CashGun" + SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price;
        }
       
    }
	/// <summary>
	/// Grants the open weapon through the rewarded-video path. It sets GotGunFromRewardedVideo,
	/// saves the rewarded pick for the active side and runs the menu back step. It then closes the
	/// rewarded panel and opens the congrats panel with the weapon's name. Snipers also refresh
	/// MenuPlayerGunEquipment, and rifles call onBackFromRifleSelection.
	/// </summary>
	public void TestingRewardedGun()
    {
		Constants.GotGunFromRewardedVideo = true;
        if(Constants.isSniperShopSelected)
        {
            PreferenceManager.setSelectedSniperRewarded(gunMoveCounter);
            MenuPlayerGunEquipment.instance.OnSelectedSniper();
        }
        else
        {
            PreferenceManager.setSelectedRifleRewarded(rifleMoveCounter);
            MainMenuManager.Instance.onBackFromRifleSelection();
        }
      
        MainMenuManager.Instance.OnBackButtonPressed();
        string gunName = Constants.isSniperShopSelected ? SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].name : SingeltonBase<LoadGunData>.Instance.RifleDataList[rifleMoveCounter].name;
        MainMenuManager.Instance.SetSniperNameOnCongratsPanel(gunName);
        MainMenuManager.Instance.CloseRewardedVideoPanel();
        MainMenuManager.Instance.OnCongratspanel();
    }

    /// <summary>
    /// Requests a rewarded video with GiveRewardedVideoGun as its result callback. The analytics
    /// events are logged at request time, before any result arrives.
    /// </summary>
    public void OnRewardedVideoGun()
    {
		SingeltonBase<TapdaqManager>.Instance.LoadRewardedVideo (GiveRewardedVideoGun);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedAds:Count");
        SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedAds:TryGun");
        SingeltonBase<GAManager>.Instance.LogDesignEvent("RewardedAds:GunIndex" + gunMoveCounter);
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TryThisGun:DialogueButtonPressed");
    }

    /// <summary>
    /// Adapts TapdaqManager's reward callback to TestingRewardedGun; the default null lets it be
    /// called without a reward object.
    /// </summary>
    void GiveRewardedVideoGun(Tapdaq.TDVideoReward reward = null){
		TestingRewardedGun ();
	}

    public void TryThisGunClose()
    {
        MainMenuManager.Instance.CloseRewardedVideoPanel();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TryThisGun:DialogueCancelPressed");
    }

    /// <summary>
    /// Puts the active side's weapon name on the congrats panel, then opens the rewarded-video
    /// panel and logs the shop press.
    /// </summary>
    public void TryThisGun()
    {
        string gunName = Constants.isSniperShopSelected ? SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].name : SingeltonBase<LoadGunData>.Instance.RifleDataList[rifleMoveCounter].name;
        MainMenuManager.Instance.SetSniperNameOnCongratsPanel(gunName);
        MainMenuManager.Instance.OnRewardedVideoPanel();
        SingeltonBase<GAManager>.Instance.LogDesignEvent("TryThisGun:ShopButtonPressed");
    }

    /// <summary>
    /// Checks funds against the active side's weapon, then either buys it through BuyWeapon or
    /// opens the in-app screen with a pack chosen. Gold weapons compare coins with DiscountedPrice
    /// when one is set, or with the list price otherwise. Cash weapons compare cash with the list
    /// price. Only snipers get the promotion check below.
    /// </summary>
    public void OnBuyGun()
    {
        
        Constants.EventFlowString += ":Buy";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Buy", ":Play");

        bool EnoughMoney = false;
        bool GunIsGoldPurchase;
        if (Constants.isSniperShopSelected)
        {
            // While the buy tutorial is pending, pressing buy moves the tutorial on to its equip
            // step before any funds check.
            if (!Sniper3DTutorialPreferenceManager.GetHasBeenThroughStoreTutorialBuyGun())
            {
                GunBuyStoreTutorial gst = FindObjectOfType<GunBuyStoreTutorial>();
                if (gst)
                {
                    gst.EnforceGunEquip();
                }
            }

            GunIsGoldPurchase = SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].currency == 2;
            if (GunIsGoldPurchase)
            {
                if (DiscountedPrice == -1)
                {
                    EnoughMoney = Constants.getPlayerCoins() >= SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price;
                }
                else
                {
                    EnoughMoney = Constants.getPlayerCoins() >= DiscountedPrice;
                }
            }
            else
            {
                EnoughMoney = Constants.getPlayerCash() >= SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price;
            }

            // Whole seconds until the promotion timer ends, truncated toward zero. A timer 90.7 s
            // ahead gives 90, and one already past gives 0 or less.
            int secondsToTimerEnd = (int)(PreferenceManager.getPromoTimer() - DateTime.Now).TotalSeconds;
            // The promotion applies when its id equals the one-based id of the open gun
            // (gunMoveCounter + 1), a timer has been set and time remains. It then decides
            // EnoughMoney from coins alone, even for a cash gun.
            if (Constants.discountedWeaponInfo != null && (Constants.discountedWeaponInfo.id == gunMoveCounter + 1 && PreferenceManager.getPromoTimer() != DateTime.MinValue && secondsToTimerEnd > 0))
            {
                EnoughMoney = Constants.getPlayerCoins() >= Constants.discountedWeaponInfo.discountedbuyingAmount;
                if (EnoughMoney)
                {
                    // With enough gold for the promotion, the gun is bought at the discounted
                    // amount. Without enough, EnoughMoney stays false and the IAP path below runs.
                    DiscountedPrice = (int)Constants.discountedWeaponInfo.discountedbuyingAmount;
                    BuyWeapon(gunMoveCounter);
                    DiscountedPrice = -1;
                    return;
                }
            }

        }
        else
        {
            GunIsGoldPurchase = SingeltonBase<LoadGunData>.Instance.RifleDataList[rifleMoveCounter].currency == 2;
            if (GunIsGoldPurchase)
            {
                if (DiscountedPrice == -1)
                {
                    EnoughMoney = Constants.getPlayerCoins() >= SingeltonBase<LoadGunData>.Instance.RifleDataList[rifleMoveCounter].price;
                }
                else
                {
                    EnoughMoney = Constants.getPlayerCoins() >= DiscountedPrice;
                }
            }
            else
            {
                EnoughMoney = Constants.getPlayerCash() >= SingeltonBase<LoadGunData>.Instance.RifleDataList[rifleMoveCounter].price;
            }
        }

        if (EnoughMoney)
        {
            if (Constants.isSniperShopSelected)
                BuyWeapon(gunMoveCounter);
            else
                BuyWeapon(rifleMoveCounter);
        }
        else
        {
            MenuScript.isIAPView = true;

            // gunPrice is the list price, even when a discount or promotion was checked above.
            int gunPrice = Constants.isSniperShopSelected
                ? SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].price
                : SingeltonBase<LoadGunData>.Instance.RifleDataList[rifleMoveCounter].price;

            if (GunIsGoldPurchase)
            {

                Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":AddGold", ":Play");
                Constants.CashSelected = false;

                // Picks the first gold pack that lifts the balance to the price, or the last pack
                // if none does. Example: with 200 coins, price 500 and packs {100, 350, 1000}, 300
                // falls short and 550 covers it, so pack 1 is sent.
                for (int i = 0; i < InAppHandler.GoldQuantities.Length; i++)
                {
                    if ((Constants.getPlayerCoins() + InAppHandler.GoldQuantities[i]) >= gunPrice || i == InAppHandler.GoldQuantities.Length - 1)
                    {
                        // SendMessage calls GoldOfferSelected, passing the pack index, on any
                        // component of IAPScreen's GameObject that has that method.
                        IAPScreen.SendMessage("GoldOfferSelected", i);
                        break;
                    }
                }
            }
            else
            {
                Constants.CashSelected = true;
                Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":AddCash", ":Play");

                for (int i = 0; i < InAppHandler.CashQuantities.Length; i++)
                {
                    // As with gold, the last pack is the fallback when no pack covers the gap.
                    if ((Constants.getPlayerCash() + InAppHandler.CashQuantities[i]) >= gunPrice || i == InAppHandler.CashQuantities.Length - 1)
                    {
                        IAPScreen.SendMessage("CashOfferSelected", i);
                        break;
                    }
                }
            }
            // Each pass through this branch adds another handler to InAppCanceled; this method
            // removes none.
            InAppHandler.InAppCanceled += new Action(delegate {
                Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Fail", ":Play");
            });
        }


    }

    /// <summary>
    /// itemID is zero-based, and the purchase is saved under itemID + 1; currency 2 means gold. The
    /// unlock itself happens in updateAfterBuying at gunMoveCounter or rifleMoveCounter, so itemID
    /// must equal that counter, as it does in every call here.
    /// </summary>
    public void BuyWeapon(int itemID)
    {
        bool GunIsGoldPurchase;

        if (Constants.isSniperShopSelected)
        {
            GunIsGoldPurchase = SingeltonBase<LoadGunData>.Instance.GunDataList[itemID].currency == 2;
        }
        else
        {
            GunIsGoldPurchase = SingeltonBase<LoadGunData>.Instance.RifleDataList[itemID].currency == 2;
        }

        if (GunIsGoldPurchase)
        {
            double weaponPrice;

            if (Constants.isSniperShopSelected)
            {
                weaponPrice = SingeltonBase<LoadGunData>.Instance.GunDataList[itemID].price;
            }
            else
            {
                weaponPrice = SingeltonBase<LoadGunData>.Instance.RifleDataList[itemID].price;
            }
            // A gold buy passes on the list price or, when a discount is set, on the discount, and
            // the discount is what gets charged. Example: price 500, discount 300 and gold 350
            // pass and leave 50. Without enough gold, nothing happens here.
            if (ServerPreference.GetGold() >= weaponPrice || (DiscountedPrice != -1 && ServerPreference.GetGold() >= DiscountedPrice))
            {
                if (DiscountedPrice == -1)
                {
                    ServerPreference.AddGold((int)-weaponPrice);
                }
                else
                {
                    ServerPreference.AddGold((int)-DiscountedPrice);
                }
                // Copies the server gold into Constants, so later checks and updateCashCoin see
                // the new balance.
                Constants.setPlayerCoins( ServerPreference.GetGold());
                if (Constants.isSniperShopSelected)
                {
                    ServerPreference.SetIsWeaponPurchased((itemID + 1), true);
                }
                else
                {
                    ServerPreference.SetIsRiflePurchased((itemID + 1), true);
                }

                updateAfterBuying(GunIsGoldPurchase);

                if (Constants.isSniperShopSelected)
                {
                    // Recalculates the sniper discount after a gold sniper purchase. GunFound 0
                    // turns off the special offer, which needs a LevelWindowManager in the scene.
                    SingeltonBase<SmartDiscountManager>.Instance.CalculateDiscountForCurrentGun();
                    if (SingeltonBase<SmartDiscountManager>.Instance.GunFound == 0)
                    {
                        FindObjectOfType<LevelWindowManager>().disableSpecialOffer();
                    }
                }
            }
        }
        else
        {
            double weaponPrice;

            if (Constants.isSniperShopSelected)
            {
                weaponPrice = SingeltonBase<LoadGunData>.Instance.GunDataList[itemID].price;
            }
            else
            {
                weaponPrice = SingeltonBase<LoadGunData>.Instance.RifleDataList[itemID].price;
            }

            // Cash buys have no discount path; a shortfall opens the in-app screen instead.
            if (ServerPreference.GetCash() >= weaponPrice)
            {
                ServerPreference.AddCash((int)-weaponPrice);
                Constants.setPlayerCash(ServerPreference.GetCash());
                if (Constants.isSniperShopSelected)
                {
                    ServerPreference.SetIsWeaponPurchased((itemID + 1), true);
                }
                else
                {
                    ServerPreference.SetIsRiflePurchased((itemID + 1), true);
                }
                updateAfterBuying(GunIsGoldPurchase);
            }
            else
            {
                MenuScript.isIAPView = true;
                Constants.CashSelected = true;
                // GunIsGoldPurchase is false in this branch, so the callback always sends
                // onGetCash once IAPScreen's tween calls back.
                IAPScreen.MoveToPostion(0, false, 0, new Action(() =>
                {
                    if (GunIsGoldPurchase)
                        IAPScreen.SendMessage("onGetCoins");
                    else
                        IAPScreen.SendMessage("onGetCash");

                }));

            }
        }
    }

    /// <summary>
    /// Marks the counter's weapon unlocked both in LoadGunData and through Constants, and replaces
    /// the buy button with the equip button. It then refreshes the balance labels, plays the
    /// purchase sound and logs :Success in both flow strings.
    /// </summary>
    void updateAfterBuying(bool GunIsGoldPurchase)
    {
        ButtonBuyGun.SetActive(false);
        ButtonquipGun.SetActive(true);
        if (Constants.isSniperShopSelected)
        {
            SingeltonBase<LoadGunData>.Instance.GunDataList[gunMoveCounter].isUnlocked = true;
            Constants.setIsGunUnLocked(gunMoveCounter, true);
        }
        else
        {
            SingeltonBase<LoadGunData>.Instance.RifleDataList[rifleMoveCounter].isUnlocked = true;
            Constants.setIsRifleUnLocked(rifleMoveCounter, true);
        }

        
        ButtonBuyGun.SetActive(false);
        ButtonquipGun.SetActive(true);
        updateCashCoin();

        PlayGunBuySound();

        Constants.EventFlowString += ":Success";
        Constants.ReportEventFlowString();
        Constants.AppendIfContainsAndLog(ref Constants.EventFlowString2, ":Success", ":Play");
    }

    public void PlayGunBuySound()
    {
        Methods.playSound(gunBuySound);
    }

    /// <summary>
    /// CashSelected is set before the IAP screen tweens to entry 0. The onGetCoins or onGetCash
    /// message is sent from the tween's callback.
    /// </summary>
    public void ShowInAppPanel(bool gold)
    {
        MenuScript.isIAPView = true;
        if (gold)
        {
            Constants.CashSelected = false;

        }
        else
        {
            Constants.CashSelected = true;
        }
        IAPScreen.MoveToPostion(0, false, 0, new Action(() =>
        {
            if (gold)
                IAPScreen.SendMessage("onGetCoins");
            else
                IAPScreen.SendMessage("onGetCash");

        }));
    }

    /// <summary>
    /// Negative stored balances are clamped to 0 first. The labels then animate from the numbers
    /// they currently show to the stored values; for example, label 120 with coins -5 stores 0 and
    /// animates 120 to 0. Convert.ToInt32 throws if a label does not hold an integer.
    /// </summary>
    public void updateCashCoin()
    {
        int coins = Constants.getPlayerCoins();
        int cash = Constants.getPlayerCash();
        if (coins < 0)
            Constants.setPlayerCoins(0);
        if (cash < 0)
            Constants.setPlayerCash(0);
        Constants.AnimateText(this, txtPlayerCoins, Convert.ToInt32(txtPlayerCoins.text), Constants.getPlayerCoins(), 1f);
        Constants.AnimateText(this, txtPlayerCash, Convert.ToInt32(txtPlayerCash.text), Constants.getPlayerCash(), 1f);

    }

    public void onSniperSelected() {
        MainMenuManager.Instance.onSniperSelected();
    }

    public void onRiflesSelected() {
        MainMenuManager.Instance.onRiflesSelected();
    }
    #endregion
}
