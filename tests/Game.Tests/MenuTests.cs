/*
 * Drives the menu scene through the test host's typed commands and checks what the player sees and
 * what gets saved. Each test starts a fresh engine with Play.Start, whose optional callback runs
 * after the reset and before the scene loads, so PlayerPrefs set there are what the scene reads on
 * load. Play.Do runs one command and then one frame, so the timed "wait" steps and the clicks take
 * effect before the next assertion. The tests cover splash timing, options cycling, the daily
 * bonus, world and level selection, the first-time tutorial, shop entry points, and the ad
 * manager.
 */
using UnityEngine;

public class MenuTests
{
    /// <summary>
    /// Without this flag, Endless and Continue send the player to the tutorial scene first, as the
    /// tutorial test shows. Tests that expect the daily bonus panel or a direct jump to gameplay
    /// set it first.
    /// </summary>
    static void TutorialDone() => PlayerPrefs.SetInt("TutorialFirstTime", 1);

    [Fact]
    public void SplashGoesOnToTheMenuInEnglish()
    {
        Play.Start("splash");
        // The splash moves on by time alone, so the test only waits, and 1.5 seconds is enough for
        // the menu to be active.
        Play.Do("wait 1.5");
        Assert.Equal("menu", Play.Scene);
        Assert.Equal("[b]Continue", Play.Text("lbcontinue"));
        Assert.Equal("World 1 Level [b]1[/b]", Play.Text("currLevel"));
    }

    [Fact]
    public void FirstStartTakesTheDeviceLanguageAndKeepsIt()
    {
        // The device language is set before the first load, when no saved language exists yet. The
        // reload below switches the device back to English and still gets Russian, which shows the
        // first choice was stored.
        Play.Start("menu", () => Application.systemLanguage = SystemLanguage.Russian);
        Assert.Equal("[b]Продолжить", Play.Text("lbcontinue"));
        Application.systemLanguage = SystemLanguage.English;
        Play.Do("load menu");
        Assert.Equal("[b]Продолжить", Play.Text("lbcontinue"));
    }

    [Fact]
    public void OptionsSaveVolumesParticlesLanguageAndControl()
    {
        Play.Start("menu");
        Play.Do("click Menu Options", "click SoundSlider value 0.5", "click MusicSlider value 0.25",
            "click Menu Particles", "click Menu NextLanguage", "click Menu NextControl");
        Assert.Equal(0.5f, GameConfig.instance.Sound);
        Assert.Equal(0.25f, GameMusicPlayer.instance.music.volume);
        Assert.False(GameConfig.instance.Particles);
        Assert.Equal(Vector3.one, Play.Find("ParticlesToggle").transform.localScale);
        Assert.Equal("Русский", Play.Text("lbLanguage"));
        Assert.Equal("[b]Продолжить", Play.Text("lbcontinue"));
        Assert.Equal("Назад", ShopAllUI.instance.boosterUI.lbBack.text);
        Assert.Equal("Joystick", Play.Text("lbControl"));
    }

    [Fact]
    public void LanguageAndControlStepsWrapBothWays()
    {
        Play.Start("menu");
        // Three steps forward from English come back to English, and one step back from English
        // lands on Vietnamese, so the language cycle holds three entries and wraps both ways.
        Play.Do("click Menu Options", "click Menu NextLanguage", "click Menu NextLanguage", "click Menu NextLanguage");
        Assert.Equal("English", Play.Text("lbLanguage"));
        Assert.Equal("[b]Continue", Play.Text("lbcontinue"));
        Play.Do("click Menu PrevLanguage");
        Assert.Equal("Tiếng Việt", Play.Text("lbLanguage"));
        // Next and Prev from the default both give Joystick, and Prev from Joystick gives Buttons,
        // so the control cycle has exactly two modes.
        Play.Do("click Menu NextControl", "click Menu PrevControl", "click Menu PrevControl");
        Assert.Equal("Joystick", Play.Text("lbControl"));
        Play.Do("click Menu PrevControl");
        Assert.Equal("Buttons", Play.Text("lbControl"));
    }

    [Fact]
    public void DailyBonusPaysTodayOnceADay()
    {
        Play.Start("menu", TutorialDone);
        Assert.True(Play.Shown("DailyBonusPanel"));
        Assert.True(Play.Shown("current"));
        // The wait lets the panel's close run, and day 1 of the cycle pays 100 coins.
        Play.Do("click Menu CollectPrize", "wait 1.1");
        Assert.Equal(100, Play.Coin);
        Assert.False(Play.Shown("DailyBonusPanel"));
        System.DateTime now = System.DateTime.Now;
        // The saved state is today's day:month:year followed by the next day's index, here 1. The
        // reload then keeps the panel hidden because the stored date is today.
        Assert.Equal(now.Day + ":" + now.Month + ":" + now.Year + ":1", GameData.instance.CurrentDailyBonus);
        Play.Do("load menu");
        Assert.False(Play.Shown("DailyBonusPanel"));
    }

    [Fact]
    public void DailyBonusByVideoPaysTwiceTheDay()
    {
        Play.Start("menu", () =>
        {
            TutorialDone();
            // An old date with day index 4 makes today's prize the fifth day. Collecting by video
            // pays 2000 and marks Day5 as collected, and the stored index wraps to 0.
            PlayerPrefs.SetString("DailyBonus", "1:1:2000:4");
        });
        Play.Do("click Menu FreeCollectByVedio");
        Assert.Equal(2000, Play.Coin);
        Assert.True(Play.Find("Day5").transform.Find("collected").gameObject.activeSelf);
        Assert.EndsWith(":0", GameData.instance.CurrentDailyBonus);
    }

    [Fact]
    public void WorldsOpenTheirLevelsAndLockedOnesAreBought()
    {
        // The test starts with 6000 coins, and unlocking world 2 costs 5000, which leaves 1000.
        // The "0/12" star count matches the four levels counted at the end, three stars each.
        Play.Start("menu", () => PlayerPrefs.SetInt("Coin", 6000));
        Play.Do("click Menu SelectLevels", "wait 0.1");
        Assert.Equal("World 2", Play.Text("WorldItem(Clone)#1", "lbName"));
        Assert.Equal("0/12", Play.Text("WorldItem(Clone)#1", "lbStars"));
        Assert.Equal("[b]Play", Play.Text("lbSelect"));
        // Centring a locked world turns the select button into Unlock. The first SelectLevel buys
        // the world and the second opens its level list.
        Play.Do("click Worlds CenterOn WorldItem(Clone)#1");
        Assert.Equal("[b]Unlock", Play.Text("lbSelect"));
        Play.Do("click Menu SelectLevel");
        Assert.Equal(1000, Play.Coin);
        Assert.True(GameData.instance.CheckHasWorld(1));
        Assert.False(Play.Find("WorldItem(Clone)#1").transform.Find("lock").gameObject.activeSelf);
        Assert.Equal("[b]Play", Play.Text("lbSelect"));
        Play.Do("click Menu SelectLevel");
        Assert.Equal("[b]World 2", Play.Text("lbWorldName"));
        Assert.Equal(4, Play.Find("Levels").transform.childCount);
    }

    [Fact]
    public void OnlyAnOpenLevelStarts()
    {
        Play.Start("menu", TutorialDone);
        Play.Do("click Menu SelectLevels", "wait 0.1", "click WorldItem(Clone)#0 Select");
        // Only level 1 of world 1 is open, so clicking the locked second item leaves the scene
        // unchanged, while the first item loads gameplay in normal mode at level index 0.
        Assert.True(Play.Find("LevelItem(Clone)#1").transform.Find("lockObject").gameObject.activeSelf);
        Play.Do("click LevelItem(Clone)#1 Select");
        Assert.Equal("menu", Play.Scene);
        Play.Do("click LevelItem(Clone)#0 Select");
        Assert.Equal("gameplay", Play.Scene);
        Assert.Equal(GAME_MODE.NORMAL, GameConfig.instance.SelectingMode);
        Assert.Equal(0, GameConfig.instance.SelectingLevel);
    }

    [Fact]
    public void WorldTryFreePlaysTheCentredWorld()
    {
        Play.Start("menu", TutorialDone);
        // Centring world 2 before the rewarded click decides which world is played. Try-free mode
        // stores map and world 1 and leaves TryFreeHero at -1.
        Play.Do("click Menu SelectLevels", "wait 0.1", "click Worlds CenterOn WorldItem(Clone)#1", "click ButtonAD OnClick 8");
        Assert.Equal("gameplay", Play.Scene);
        Assert.Equal(GAME_MODE.TRYFREE, GameConfig.instance.SelectingMode);
        Assert.Equal(1, GameConfig.instance.TryFreeMap);
        Assert.Equal(1, GameConfig.instance.SelectingWorld);
        Assert.Equal(-1, GameConfig.instance.TryFreeHero);
    }

    [Fact]
    public void ContinueAndEndlessStartTheTutorialFirst()
    {
        Play.Start("menu");
        // With the tutorial flag unset, Endless loads the tutorial but keeps ENDLESS as the mode
        // to play afterwards.
        Play.Do("click Menu Endless");
        Assert.Equal("tutorial", Play.Scene);
        Assert.Equal(GAME_MODE.ENDLESS, GameConfig.instance.SelectingMode);
        Stickman bot = Play.Find("Bot").GetComponent<Stickman>();
        Play.Do("wait 4");
        // Killing the bot after it has had four seconds finishes the tutorial. About two seconds
        // later the tutorial hands over to gameplay, having saved the tutorial as done.
        bot.TakeDamage(null, 100, bot.listStickmanPart[0]);
        Play.Do("wait 2.1");
        Assert.Equal("gameplay", Play.Scene);
        Assert.True(GameData.instance.DoneTutorialFirstTime);
        Assert.Equal(GAME_MODE.ENDLESS, GameConfig.instance.SelectingMode);
        Play.Start("menu", () =>
        {
            TutorialDone();
            PlayerPrefs.SetInt("CurrentHighestWorld", 1);
            PlayerPrefs.SetInt("CurrentHighestLevel", 9);
        });
        // A stored highest world 1, level 9 is shown as "World 2 Level 4", and Continue selects
        // world 1 at level index 3. The stored level is therefore not used as the level index
        // directly.
        Assert.Equal("World 2 Level [b]4[/b]", Play.Text("currLevel"));
        Play.Do("click Menu Continue");
        Assert.Equal("gameplay", Play.Scene);
        Assert.Equal(1, GameConfig.instance.SelectingWorld);
        Assert.Equal(3, GameConfig.instance.SelectingLevel);
    }

    [Fact]
    public void RateMoreGamesRankingAndExit()
    {
        Play.Start("menu");
        // Rate and More Games open links, which the host records in the log. Ranking only logs a
        // line, and Exit sets the host's quit flag instead of ending the run.
        Play.Do("click Menu Rate", "click Menu MoreGames", "click Menu Ranking", "click Menu Exit");
        string log = Play.Log.ToString();
        Assert.Contains("OpenURL: https://play.google.com/store/apps/details?id=", log);
        Assert.Contains("OpenURL: https://play.google.com/store/apps/dev?id=", log);
        Assert.Contains("OPENING GAME RANKING", log);
        Assert.True(Host.QuitRequested);
    }

    [Fact]
    public void LuckySpinPaysOneOfItsPrizes()
    {
        Play.Start("menu");
        Play.Do("click ButtonAD OnClick 3");
        // The spin result is random, so the test accepts any of the four coin prizes and checks
        // that the label shows the same amount.
        Assert.Contains(Play.Coin, new[] { 100, 200, 500, 1000 });
        Assert.Equal("+" + Play.Coin, Play.Text("lbPrize"));
        Assert.Contains("play coins", Play.Log.ToString());
    }

    [Fact]
    public void SaleOffOpensTheBoosterShopAtItsDiscount()
    {
        Play.Start("menu", () => { PlayerPrefs.SetInt("Coin", 1000); PlayerPrefs.SetInt("Language", 0); });
        // A show chance of 1 makes the sale-off panel appear every time the options panel is
        // hidden, which keeps the test deterministic.
        ShopAllUI.instance.saleOffUI.showChance = 1;
        Play.Do("click Menu Options", "click Menu HideOptions");
        Assert.True(Play.Shown("SaleOffPanel"));
        Play.Do("click ButtonAD OnClick 7");
        Assert.False(Play.Shown("SaleOffPanel"));
        Assert.Equal(1, Play.Find("BoosterPanel").GetComponent<UIPanel>().alpha);
        Assert.Equal("Back", Play.Text("lbBack"));
        // Entering through the sale-off offer shows the shield at a discounted 150, so buying it
        // takes 1000 down to 850.
        Assert.Equal("[b]150", Play.Text("ShieldItem", "lbPrice"));
        Play.Do("click ShieldItem Buy");
        Assert.Equal(850, Play.Coin);
        Assert.Equal(2, GameData.instance.ShieldBooster);
    }

    [Fact]
    public void AdsAreAskedForAtTheirTimes()
    {
        Play.Start("menu");
        // Loading the menu asks for an ad and sets closeBanner. Loading gameplay clears the flag
        // and logs the banner being closed.
        Assert.Contains("ad: show 2 1", Play.Log.ToString());
        Assert.True(SDKManager.GetInstance().closeBanner);
        Play.Do("load gameplay");
        Assert.False(SDKManager.GetInstance().closeBanner);
        Assert.Contains("ad: close BANNER", Play.Log.ToString());
        bool rewarded = false;
        UnityEngine.Events.UnityEvent reward = new UnityEngine.Events.UnityEvent();
        reward.AddListener(() => rewarded = true);
        // In this host the reward event runs during ShowAd itself, so the flag can be checked
        // straight after the call.
        ShowAdmob.Instance.ShowAd(reward);
        Assert.True(rewarded);

        // A script that asks for the ad manager before its Awake does not make it destroy itself.
        Host.Reset();
        GameObject root = new GameObject("Scene");
        // Both children are built under an inactive root, so that their Awakes run only when the
        // root is activated. The reader is attached first, so its Awake can reach
        // ShowAdmob.Instance ahead of ShowAdmob's own Awake.
        root.SetActive(false);
        GameObject reader = new GameObject("Reader");
        reader.transform.SetParent(root.transform, false);
        reader.AddComponent<ReadsAdsOnAwake>();
        GameObject ads = new GameObject("ShowAdmob");
        ads.transform.SetParent(root.transform, false);
        ads.AddComponent<ShowAdmob>();
        root.SetActive(true);
        Host.Frame();
        // This comparison uses Unity's overloaded null check, so a destroyed object would compare
        // equal to null here.
        Assert.True(ads != null);
        Assert.Same(ads, ShowAdmob.Instance.gameObject);
    }

    class ReadsAdsOnAwake : MonoBehaviour
    {
        /// <summary>
        /// The value is discarded because only the lookup matters: it forces the instance to be
        /// resolved during Awake.
        /// </summary>
        void Awake() => _ = ShowAdmob.Instance;
    }
}
