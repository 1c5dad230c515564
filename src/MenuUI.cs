/*
 * Drives the main menu scene: the main buttons, the daily bonus, options, and world and level
 * selection. Start sets the menu depth to zero and fills the side labels. It also opens the daily
 * bonus when the stored collection date is earlier than today, and when coming back from gameplay
 * it reopens level selection or the hero shop. MenuLevel counts open layers and sets GameConfig's
 * sound multiplier from that count. Selection builds grids of WorldItem and LevelItem, whose
 * SetItem calls receive this object. LoadGame stores the chosen mode, world and level in
 * GameConfig before fading to the tutorial or gameplay scene.
 */
using System;
using UnityEngine;
public class MenuUI : MonoBehaviour {
  [Header("Panel")]
  public GameObject menuPanel;
  public GameObject dailyBonusPanel, selectLevelsPanel, optionsPanel;
  [Header("Side")]
  public UILabel currLevel;
  public UILabel bestEndless;
  public GameObject mVisual;
  private ShopBoosterUI shopboosterUI;
  [SerializeField]
  private int menuLevel = 0;
  /// <summary>
  /// Count of menu layers open above the main menu. SelectLevels, Options and ShowDaily raise it;
  /// BackToMenu, HideOptions and HideDailyPanel lower it. The setter sets the multiplier to 0.25 at
  /// zero or below and to 0 otherwise, so opening Options from the main menu (0 to 1) sets it to 0.
  /// </summary>
  public int MenuLevel {
    get {
      return menuLevel;
    }
    set {
      menuLevel = value;
      if (value <= 0) {
        GameConfig.instance.SoundMultiplier = 0.25f;
      }
      else {
        GameConfig.instance.SoundMultiplier = 0.0f;
      }
    }
  }
  [Header("Daily Bonus")]
  public DailyItem[] listDailyItem;
  public int[] listDailyAmount;
  /// <summary>
  /// Coins paid on collection, taken from listDailyAmount by ShowDaily.
  /// </summary>
  int prize;
  public GameObject collectButton;
  /// <summary>
  /// Index of the day being collected. After collection it advances and wraps to 0 once it passes
  /// 4.
  /// </summary>
  int today;

  [Header("Options")]
  public UILabel lbLanguage;
  public UILabel lbControl;
  public UISlider slideSound;
  public UISlider slideMusic;
  public MenuMultiLanguage mmLang;
  public Transform onoroff;

  [Header("Select levels")]
  public GameObject worldsPanel;
  public GameObject levelsPanel;
  public UIScrollView worldScrollView;
  public UIGrid gridWorlds, gridLevels;
  public WorldItem worldItemPrefab;
  public LevelItem levelItemPrefab;
  public UILabel lbWorldName;
  public UICenterOnChild centerer;
  public UILabel lbSelect;

  public void ShowLanguage() {
    // The world is shown 1-based. The stored highest level is first clamped to the last level of
    // the highest world and written back; for example, with 10 levels a stored 12 becomes 9 and
    // the label reads level 10.
    int world = GameConfig.instance.CurrentHighestWorld + 1;
    int levels = GameData.instance.GetWorldMapCount(GameConfig.instance.CurrentHighestWorld);
    if (GameConfig.instance.CurrentHighestLevel >= levels) {
      GameConfig.instance.CurrentHighestLevel = levels - 1;
    }
    // Language keys are "world" followed by the 1-based world number.
    currLevel.text = GameData.instance.usingLanguage["world" + world].Value + " " + GameData.instance.usingLanguage["level"].Value + " [b]" + (GameConfig.instance.CurrentHighestLevel + 1) + "[/b]";
    bestEndless.text = GameData.instance.usingLanguage["best"].Value + ": [b]" + GameData.instance.EndlessBest + "[/b]";
  }


  private GameObject playingworld;
  void Start() {
    shopboosterUI = FindObjectOfType<ShopBoosterUI>();
    MenuLevel = 0;
    menuPanel.SetActive(true);
    //------------- update language

    ShowLanguage();

    if (GameData.instance.DoneTutorialFirstTime) {
      // CurrentDailyBonus holds day:month:year:index separated by colons. The first three fields
      // rebuild the last collection date, and the fourth picks the day to show.
      int d1 = int.Parse(GameData.instance.CurrentDailyBonus.Split(':')[0]);
      int m1 = int.Parse(GameData.instance.CurrentDailyBonus.Split(':')[1]);
      int y1 = int.Parse(GameData.instance.CurrentDailyBonus.Split(':')[2]);
      int dailyday = int.Parse(GameData.instance.CurrentDailyBonus.Split(':')[3]); // this is to show today to collect
      // Today is built without the time of day, so only calendar dates are compared. The bonus
      // shows only when the stored date is strictly earlier; otherwise the main menu visual
      // appears directly.
      DateTime todayDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
      DateTime collectedDate = new DateTime(y1, m1, d1);
      Debug.Log(todayDate.ToString());
      Debug.Log(collectedDate.ToString());
      if (todayDate > collectedDate) {
        ShowDaily(dailyday);
      }
      else {
        mVisual.SetActive(true);
      }
    }
    else {
      mVisual.SetActive(true);
    }

    // Keeps lbSelect in step as the world scroll settles on a new item.
    centerer.onCenter += OnCenterItem;

    // fromGameplay is consumed and reset here, so these steps run only on the first menu load
    // after gameplay. In NORMAL mode the world list is rebuilt and, 0.04 s later, the levels of
    // the last selected world are shown. In TRYFREE mode the hero shop opens when a trial hero is
    // set (not -1); otherwise world selection opens.
    if (GameConfig.instance.fromGameplay) {
      GameMusicPlayer.instance.NextClip();
      GameConfig.instance.fromGameplay = false;
      if (GameConfig.instance.SelectingMode == GAME_MODE.NORMAL) {
        SelectLevels();
        Invoke("DelayShowLevel", 0.04f);
      }
      else if (GameConfig.instance.SelectingMode == GAME_MODE.TRYFREE) {
        if (GameConfig.instance.TryFreeHero != -1) {
          ShopAllUI.instance.DirectShowShopHero();
        }
        else {
          SelectLevels();
        }
      }
    }
    ShopAllUI.instance.coinUI.SetClick(true);
  }

  void DelayShowLevel() {
    ShowLevels(GameConfig.instance.SelectingWorld);
  }
  // main menu
  public void Continue() {
    // load gameplay with highest world and level
    LoadGame(GAME_MODE.NORMAL, GameConfig.instance.CurrentHighestWorld, GameConfig.instance.CurrentHighestLevel);
  }
  // main menu
  public void SelectLevels() {
    MenuLevel++;
    menuPanel.SetActive(false);
    selectLevelsPanel.SetActive(true);
    ShowWorlds();
  }
  // main menu
  public void Endless() {
    // Endless play has no world or level, so both are passed as -1.
    LoadGame(GAME_MODE.ENDLESS, -1, -1);
  }
  // main menu
  public void Ranking() {
    NGUIDebug.Log("OPENING GAME RANKING");
  }
  // main menu
  public void Options() {
    SDKManager.GetInstance().AdShowRequest_Unity(2, 2, "");
    ShowAdmob.Instance.ShowInterstitial();
    AndroidJavaClass obj = new AndroidJavaClass("com.crazy.craft.Ads");
    obj.CallStatic("showInterstitial", "interOptions");
    MenuLevel++;
    showCurrentLanguage();
    showCurrentControl();
    optionsPanel.SetActive(true);
    // The on/off toggle is drawn by mirroring onoroff on x: scale -1 when particles are on and 1
    // when off. Particles repeats this after flipping the setting.
    onoroff.localScale = !GameConfig.instance.Particles ? new Vector3(1.0f, 1.0f, 1.0f) : new Vector3(-1.0f, 1.0f, 1.0f);
    slideSound.Set(GameConfig.instance.Sound, true);
    slideMusic.Set(GameConfig.instance.Music, true);
  }
  public void Rate() {
    Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stickmanfightthegame");
  }
  public void MoreGames() {
    Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
  }
  public void Exit() {
    FindObjectOfType<SDKManager>().Quit_UnityByType();
  }
  public void ShopBooster() { // main menu
    // load shop booster
    ShopAllUI.instance.ShowShopAll();
  }
  public void ShopHeroes() { // main menu
    // load shop heroes
    ShopAllUI.instance.DirectShowShopHero();
  }

  // daily bonus
  public void ShowDaily(int day) {
    GameMusicPlayer.instance.PlayDailyBonusSound();
    // prize is the amount for the given day, and each item also gets its own amount, its index and
    // that day. day must be a valid index into listDailyAmount, and listDailyAmount must be at
    // least as long as listDailyItem.
    prize = listDailyAmount[day];
    for (int i = 0; i < listDailyItem.Length; i++) {
      listDailyItem[i].SetItem(listDailyAmount[i], i, day);
    }
    today = day;
    MenuLevel++;
    dailyBonusPanel.SetActive(true);
  }

  // daily bonus
  public void FreeCollectByVedio() {
    FindObjectOfType<ButtonAD>().OnClick((int)ClickType.T4);
  }
  // daily bonus
  public void CollectPrizeX2() {

    // Coins are twice the prize here; CollectPrize gives the plain amount.
    GameData.instance.Coin += prize * 2;
    // The button is hidden before the panel closes 1 s later, so the bonus cannot be collected
    // twice. The day index then advances and wraps over five days (4 becomes 0). Today's date is
    // saved with it in the day:month:year:index order that Start parses, so the panel stays closed
    // until the next calendar day.
    collectButton.SetActive(false);
    listDailyItem[today].showCollect();
    Invoke("HideDailyPanel", 1.0f);
    today++;
    if (today >= 5) today = 0;
    DateTime todayDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
    GameData.instance.CurrentDailyBonus = todayDate.Day + ":" + todayDate.Month + ":" + todayDate.Year + ":" + today;
  }
  // daily bonus
  public void CollectPrize() {

    // Same steps as CollectPrizeX2, but paying prize once.
    GameData.instance.Coin += prize;
    collectButton.SetActive(false);
    listDailyItem[today].showCollect();
    Invoke("HideDailyPanel", 1.0f);
    today++;
    if (today >= 5) today = 0;
    DateTime todayDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
    GameData.instance.CurrentDailyBonus = todayDate.Day + ":" + todayDate.Month + ":" + todayDate.Year + ":" + today;
  }
  void HideDailyPanel() {
    // Undoes ShowDaily's MenuLevel increase and shows the main menu visual that Start held back
    // while the bonus was open.
    MenuLevel--;
    dailyBonusPanel.SetActive(false);
    mVisual.SetActive(true);
  }
  public void UpdateSound() {
    GameConfig.instance.Sound = slideSound.value;
  }
  public void UpdateMusic() {
    GameConfig.instance.Music = slideMusic.value;
  }
  public void Particles() {
    if (GameConfig.instance.Particles) GameConfig.instance.Particles = false; else GameConfig.instance.Particles = true;
    onoroff.localScale = !GameConfig.instance.Particles ? new Vector3(1.0f, 1.0f, 1.0f) : new Vector3(-1.0f, 1.0f, 1.0f);
  }
  public void NextLanguage() {
    // Advances the language index and wraps it; for example, with three languages index 2 goes to
    // 0. The pack is loaded before relabeling so ChangeLanguage reads the new texts.
    int index = GameData.instance.Language + 1;
    if (index >= GameData.instance.LanguageList.Length)
      GameData.instance.Language = 0;
    else
      GameData.instance.Language = index;
    GameData.instance.LoadNewLangPack(GameData.instance.Language);
    showCurrentLanguage();
  }
  public void PrevLanguage() {
    // Stepping back from 0 wraps to the last language.
    int index = GameData.instance.Language - 1;
    if (index < 0)
      GameData.instance.Language = GameData.instance.LanguageList.Length - 1;
    else
      GameData.instance.Language = index;
    GameData.instance.LoadNewLangPack(GameData.instance.Language);
    showCurrentLanguage();
  }
  void showCurrentLanguage() {
    // Also relabels the whole menu through mmLang, which calls ShowLanguage back.
    lbLanguage.text = GameData.instance.LanguageList[GameData.instance.Language];
    mmLang.ChangeLanguage();
  }
  public void NextControl() {
    // Control is an index into ControlList and wraps like language does: past the end it goes to
    // 0, and below 0 it goes to the last entry.
    GameConfig.instance.Control++;
    if (GameConfig.instance.Control >= GameData.instance.ControlList.Length)
      GameConfig.instance.Control = 0;
    showCurrentControl();
  }
  public void PrevControl() {
    GameConfig.instance.Control--;
    if (GameConfig.instance.Control < 0)
      GameConfig.instance.Control = GameData.instance.ControlList.Length - 1;
    showCurrentControl();
  }
  void showCurrentControl() {
    lbControl.text = GameData.instance.ControlList[GameConfig.instance.Control];
  }
  void HideOptions() {
    // Reverses the MenuLevel increase made by Options.
    MenuLevel--;
    optionsPanel.SetActive(false);
    ShopAllUI.instance.saleOffUI.RandomShowPanel();
  }
  public void ShowWorlds() {
    SDKManager.GetInstance().AdShowRequest_Unity(2, 2, "");
    AndroidJavaClass obj = new AndroidJavaClass("com.crazy.craft.Ads");
    obj.CallStatic("showInterstitial", "interGameMode");
    // Level items left by an earlier ShowLevels are destroyed, counting down, so ShowLevels can
    // fill an empty grid.
    for (int x = gridLevels.transform.childCount - 1; x >= 0; x--) {
      Destroy(gridLevels.GetChild(x).gameObject);
    }
    worldsPanel.SetActive(true);
    levelsPanel.SetActive(false);
    GameObject firstworld = null;
    // Worlds are built only on the first call. Later calls keep the grid and just re-center on
    // SelectingWorld unless it is -1. That value is used as a child index, which relies on the
    // grid order matching world order.
    if (gridWorlds.transform.childCount == 0) {
      worldScrollView.ResetPosition();
      for (int x = 0; x < GameData.instance.GetWorldCount(); x++) {
        // Three stars per level is the maximum, so 20 levels give 60.
        int allStars = GameData.instance.GetLevelCount(x);
        allStars = allStars * 3;
        int stars = GameData.instance.GetWorldStar(x);
        WorldItem worldItem = Instantiate(worldItemPrefab, gridWorlds.transform);
        worldItem.SetItem(x, stars, allStars, GameData.instance.GetWorldPrice(x), this);
        worldItem.transform.localScale = Vector3.one;
        if (x == GameConfig.instance.CurrentHighestWorld) {
          playingworld = worldItem.gameObject; //reference as current world to scroll on ui
        }
        if (x == 0) {
          firstworld = worldItem.gameObject;
        }
      }
      gridWorlds.Reposition();
      // While Tutorial is 0 or more, the scroll centers on the first world instead of the highest
      // one reached.
      if (GameData.instance.Tutorial >= 0) playingworld = firstworld;
      // Centering waits 0.05 s after Reposition has placed the items.
      Invoke("CenterPlayingWorld", .05f);
    }
    else {
      if (GameConfig.instance.SelectingWorld != -1) {
        playingworld = gridWorlds.transform.GetChild(GameConfig.instance.SelectingWorld).gameObject;
        Invoke("CenterPlayingWorld", .05f);
      }
    }
  }
  void CenterPlayingWorld() {
    if (playingworld != null) {
      centerer.CenterOn(playingworld.transform);
    }
  }
  /// <summary>
  /// Level items are appended to gridLevels, so the grid must be emptied first; ShowWorlds does
  /// that.
  /// </summary>
  public void ShowLevels(int world) {
    lbWorldName.text = "[b]" + GameData.instance.usingLanguage["world" + (world + 1)].Value;
    worldsPanel.SetActive(false);
    levelsPanel.SetActive(true);
    int mapCount = GameData.instance.GetWorldMapCount(world);
    for (int x = 0; x < mapCount; x++) {
      int stars = GameData.instance.GetLevelStar(world, x);
      LevelItem levelItem = Instantiate(levelItemPrefab, gridLevels.transform);
      levelItem.SetItem(world, x, stars, this);
    }
    gridLevels.Reposition();
  }
  public void BackToMenu() {
    SDKManager.GetInstance().AdShowRequest_Unity(2, 2, "");
    MenuLevel--;
    menuPanel.SetActive(true);
    selectLevelsPanel.SetActive(false);
  }
  public void SelectLevel() {
    // Acts on whichever world the scroll currently centers. It then sets lbSelect to "selectitem"
    // when that world is owned and to "unlock" when it is not.
    WorldItem item = centerer.centeredObject.GetComponent<WorldItem>();
    item.Select();
    if (GameData.instance.CheckHasWorld(item.id)) {
      lbSelect.text = "[b]" + GameData.instance.usingLanguage["selectitem"].Value;
    }
    else {
      lbSelect.text = "[b]" + GameData.instance.usingLanguage["unlock"].Value;
    }
  }
  void OnCenterItem(GameObject item) {
    // Reads centerer.centeredObject rather than the item argument.
    WorldItem it = centerer.centeredObject.GetComponent<WorldItem>();
    if (GameData.instance.CheckHasWorld(it.id)) {
      lbSelect.text = "[b]" + GameData.instance.usingLanguage["selectitem"].Value;
    }
    else {
      lbSelect.text = "[b]" + GameData.instance.usingLanguage["unlock"].Value;
    }
  }
  public void UnlockLevel(int id, int price, WorldItem item) {
    // Does nothing unless the world is not yet owned and the coin display reports enough coins.
    // The unlock is saved before the price is deducted.
    if (!GameData.instance.CheckHasWorld(id) && ShopAllUI.instance.coinUI.coinShow.CheckEnoughCoin(price)) {
      GameData.instance.SaveNewWorldUnlock(id, 0);
      GameData.instance.Coin -= price;
      item.UnlockThis();
      lbSelect.text = "[b]" + GameData.instance.usingLanguage["selectitem"].Value;
      GameMusicPlayer.instance.PlayUnlockSound();
    }
  }
  public void LoadTutorial() {
    GameData.instance.Tutorial = 0;
    AutoFade.LoadLevel("tutorial", 0.5f, 0.5f, Color.clear);
  }
  public void LoadGame(GAME_MODE gMod, int world, int level) {
    GameConfig.instance.SelectingMode = gMod;
    GameConfig.instance.SelectingWorld = world;
    GameConfig.instance.SelectingLevel = level;
    // Until the first tutorial is done, the tutorial scene loads whatever mode was chosen; the
    // selection is still stored in GameConfig.
    if (GameData.instance.DoneTutorialFirstTime == false) {
      AutoFade.LoadLevel("tutorial", 0.5f, 0.5f, Color.clear);
    }
    else {
      AutoFade.LoadLevel("gameplay", 0.5f, 0.5f, Color.clear);
    }
  }
}
