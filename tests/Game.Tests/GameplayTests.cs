/*
 * Drives whole scenes through the Play helper, then reads back objects, labels, saved progress and
 * physics values. Play.Start loads a scene, and Play.Do runs scripted steps: waits, clicks that
 * call a method on a named object, joystick pointer presses, and collide or trigger contacts.
 * Fight starts the gameplay scene directly, and Match goes through the menu's LoadGame with a
 * mode, world and level. Later steps in a test depend on state left by earlier ones, so the order
 * of steps matters. The numeric Assert.Equal calls pass xUnit's precision, the number of decimal
 * places both values are rounded to before comparing.
 */
using System.Reflection;
using UnityEngine;

public class GameplayTests
{
    /// <summary>
    /// Looked up again on every access, so after a scene reload it finds the new Player object
    /// rather than one from the old scene.
    /// </summary>
    static Stickman Player => Play.Find("Player").GetComponent<Stickman>();

    static Stickman Bot => Play.Find("Bot").GetComponent<Stickman>();

    /// <summary>
    /// Reads the non-public instance field running by reflection; if that field is renamed or
    /// removed, GetField returns null and the call throws, so the test fails instead of reading
    /// false.
    /// </summary>
    static bool Running(string stickman) => (bool)typeof(PartAnimationController)
        .GetField("running", BindingFlags.NonPublic | BindingFlags.Instance)
        .GetValue(Play.Find(stickman).GetComponent<PartAnimationController>());

    /// <summary>
    /// The gameplay scene after the map has slid in and the countdown has ended.
    /// </summary>
    static void Fight()
    {
        Play.Start("gameplay");
        Play.Do("wait 4");
    }

    /// <summary>
    /// A match started from the menu as LoadGame starts it, after the countdown.
    /// </summary>
    static void Match(string modeWorldLevel)
    {
        // The action given to Play.Start stores TutorialFirstTime as 1, and the click passes
        // LoadGame the space-separated mode, world and level, for example NORMAL, 0 and 2.
        Play.Start("menu", () => PlayerPrefs.SetInt("TutorialFirstTime", 1));
        Play.Do("click Menu LoadGame " + modeWorldLevel, "wait 4");
    }

    /// <summary>
    /// Deals the target's whole current health as damage to its first part, so one call downs it
    /// however much it has already lost; the attacker is passed along to TakeDamage.
    /// </summary>
    static void Down(Stickman stickman, Stickman attacker) => stickman.TakeDamage(attacker, stickman.health, stickman.listStickmanPart[0]);

    [Fact]
    public void LevelIsWonWhenEveryBotIsDownAndOnlyANormalOneSavesIt()
    {
        // World 0 level 2 starts with two bots, the near one at 90 health and the far clone at 60
        // near x = 20, so the players list holds three stickmen.
        Match("NORMAL 0 2");
        Stickman far = Play.Find("Bot(Clone)").GetComponent<Stickman>();
        Assert.Equal(new[] { 90, 60 }, new[] { Bot.health, far.health });
        Assert.Equal(20, far.hip.position.x, 1);
        Assert.Equal(3, GameplayController.instance.players.Count);
        Player.TakeDamage(Bot, 70, Player.listStickmanPart[0]);
        Down(Bot, Player);
        // With one bot still up, the scene is still gameplay 2.1 seconds after a down; only the
        // second down returns to the menu, where level (0,2) has 2 stars, level (0,3) is open and
        // the levels panel is shown.
        Play.Do("wait 2.1");
        Assert.Equal("gameplay", Play.Scene);
        Down(far, Player);
        Play.Do("wait 2.1");
        Assert.Equal("menu", Play.Scene);
        Assert.Equal(2, GameData.instance.GetLevelStar(0, 2));
        Assert.True(GameData.instance.CheckHasLevel(0, 3));
        Assert.True(Play.Shown("LevelsPanel"));

        // A TRYFREE match won the same way still returns to the menu, but it leaves level (1,0)
        // without a star and level (1,1) locked.
        Match("TRYFREE 1 0");
        Down(Bot, Player);
        Play.Do("wait 2.1");
        Assert.Equal("menu", Play.Scene);
        Assert.False(GameData.instance.CheckHasLevel(1, 1));
        Assert.Equal(0, GameData.instance.GetLevelStar(1, 0));
    }

    [Fact]
    public void LevelIsLostWithThePlayerOrWhenTheClockRunsOut()
    {
        Match("NORMAL 0 0");
        Down(Player, Bot);
        Play.Do("wait 2.1");
        Assert.Equal("menu", Play.Scene);
        Assert.Equal(0, GameData.instance.GetLevelStar(0, 0));
        Assert.False(GameData.instance.CheckHasLevel(0, 1));
        Match("NORMAL 0 0");
        // After the 4 seconds spent in Match, 85 more still leave the match running, and the menu
        // has loaded 4 seconds after that, so the clock runs out somewhere within that span.
        Play.Do("wait 85");
        Assert.Equal("gameplay", Play.Scene);
        Play.Do("wait 4");
        Assert.Equal("menu", Play.Scene);
    }

    [Fact]
    public void EndlessRunSendsAFreshBotForEachDownedAndKeepsTheBest()
    {
        Match("ENDLESS -1 -1");
        Down(Bot, Player);
        Play.Do("wait 0.1");
        // The replacement appears within 0.1 seconds near x = 10, and the players list becomes the
        // player plus the new clone, so the downed bot is no longer in it.
        Stickman fresh = Play.Find("Bot(Clone)").GetComponent<Stickman>();
        Assert.True(fresh.isAlive);
        Assert.Equal(10, fresh.hip.position.x, 1);
        Assert.Equal(new[] { Player, fresh }, GameplayController.instance.players);
        // In endless mode 150 damage does not down the player at once but opens the continue
        // dialog; after 10.1 seconds with no choice the player dies and the label reads 00:00, and
        // 2 seconds later the menu has stored a best of 1.
        Player.TakeDamage(fresh, 150, Player.listStickmanPart[0]);
        Assert.True(Player.isAlive);
        Assert.True(Play.Shown("ContinueDialog"));
        Play.Do("wait 10.1");
        Assert.False(Player.isAlive);
        Assert.Equal("00:00", Host.FindAny("lbTimeLeft").GetComponent<UILabel>().text);
        Play.Do("wait 2");
        Assert.Equal("menu", Play.Scene);
        Assert.Equal(1, GameData.instance.EndlessBest);
    }

    [Fact]
    public void MatchSlidesTheMapInCountsDownAndKeepsTheClock()
    {
        Play.Start("gameplay");
        Assert.Equal("x1", Play.Text("lbHeal"));
        // Before any time passes, the map holder sits far to the left; 0.6 seconds later it has
        // slid to the origin and the countdown shows 3.
        Assert.True(Play.Find("tweener").transform.localPosition.x < -100);
        Play.Do("wait 0.6");
        Assert.Equal(Vector3.zero, Play.Find("tweener").transform.localPosition);
        Assert.Equal("3", Play.Text("lbCount"));
        // A joystick press during the countdown does not start the run animation; once the
        // countdown ends its label is empty and the match clock reads 00:03.
        Play.Do("pointer Joystick down -250 -200", "wait 0.1");
        Assert.False(Running("Player"));
        Play.Do("pointer Joystick up -300 -200", "wait 1");
        Assert.Equal("2", Play.Text("lbCount"));
        Play.Do("wait 2");
        Assert.Equal(string.Empty, Play.Text("lbCount"));
        Assert.Equal("00:03", Play.Text("lbTime"));
    }

    [Fact]
    public void CameraFramesBothStickmenAndKeepsItsSmallestSize()
    {
        Fight();
        Camera cam = Play.Find("MainCamera").GetComponent<Camera>();
        Assert.Equal(15, cam.orthographicSize, 1);
        Assert.Equal(0, cam.transform.position.x, 1);
        // Moving the bot's hip to x = 70 shifts the camera to x = 30 and enlarges its size within
        // 2 seconds, while its z stays at -10.
        Play.Find("BotHip").transform.position = new Vector3(70, 0, 0);
        Play.Do("wait 2");
        Assert.Equal(30, cam.transform.position.x, 1);
        Assert.Equal(0.42f * 92 * 0.85f, cam.orthographicSize, 1);
        Assert.Equal(-10, cam.transform.position.z, 1);
    }

    [Fact]
    public void JoystickMakesThePlayerRunToItsSideAndStand()
    {
        Fight();
        Transform hip = Play.Find("PlayerHip").transform;
        // Pressing left of the joystick makes the player run facing left, with the hip near -15
        // after 0.5 seconds; dragging to x = 0 turns the value to 1, and a second later the hip is
        // near -5, 10 units further right.
        Play.Do("pointer Joystick down -350 -200", "wait 0.5");
        Assert.True(Running("Player"));
        Assert.Equal(-1, Play.Find("Player").GetComponent<StickmanMovement>().lookSide);
        Assert.Equal(-15, hip.position.x, 0);
        Play.Do("pointer Joystick drag 0 -200", "wait 1");
        Assert.Equal(1, Play.Find("Joystick").GetComponent<Canvas2DirectionJoystick>().Value);
        Assert.Equal(1, Play.Find("Player").GetComponent<StickmanMovement>().lookSide);
        Assert.Equal(-5, hip.position.x, 0);
        // Releasing stops both stickmen's run animation and leaves the hip where it was; after
        // Freeze, the same left press no longer moves it.
        Play.Do("pointer Joystick up 0 -200", "wait 0.5");
        Assert.False(Running("Player"));
        Assert.False(Running("Bot"));
        Assert.Equal(-5, hip.position.x, 0);
        Player.movement.Freeze();
        Play.Do("pointer Joystick down -350 -200", "wait 0.5");
        Assert.Equal(-5, hip.position.x, 0);
    }

    [Fact]
    public void FiredShotLeavesTheGunTowardItsTargetAndHitsTheOtherSideOnce()
    {
        Fight();
        // The bot's own shot reaching its neck leaves it at 60 health; the player's bullet then
        // touches the neck and the hip, and those two contacts together bring it to 30.
        Play.Do("click BotGun Fire PlayerHip", "collide Bullet(Clone) BotNeck");
        Assert.Equal(60, Bot.health);
        Play.Do("click PlayerGun Fire BotHip");
        GameObject bullet = Play.Find("Bullet(Clone)");
        // Just fired, the bullet sits near x = -8.5 and moves right at about 50 units per second,
        // and the hand's aim target has turned toward the bot.
        Assert.Equal(-8.5f, bullet.transform.position.x, 0);
        Assert.Equal(50, bullet.GetComponent<Rigidbody>().velocity.x, 0);
        Assert.True(Play.Find("PlayerHand").GetComponent<AimTarget>().target.x > 0);
        Host.Collide(bullet, Play.Find("BotNeck"), 50);
        Host.Collide(bullet, Play.Find("BotHip"), 50);
        Play.Do("wait 0.1");
        Assert.Equal(30, Bot.health);
        // Checked with == rather than Assert.Null, which looks only at the raw reference; the
        // check relies on == null reporting a destroyed object, as Unity's Object equality does.
        Assert.True(bullet == null);
    }

    [Fact]
    public void FreezingBulletStunsAndPinsThePart()
    {
        Fight();
        // A freeze bullet on the hip pins it with a FixedJoint and spawns ice, and both are
        // removed by 3.1 seconds later.
        Play.Do("click FreezeGun Fire BotHip", "collide FreezeBullet(Clone) BotHip");
        Assert.Equal(60, Bot.health);
        Assert.NotNull(Play.Find("BotHip").GetComponent<FixedJoint>());
        Assert.NotNull(Play.Find("Ice(Clone)"));
        Play.Do("wait 3.1");
        Assert.Null(Play.Find("BotHip").GetComponent<FixedJoint>());
        Assert.Null(Host.FindAny("Ice(Clone)"));
    }

    [Fact]
    public void RocketExplodesIntoATriggerThatHitsEarlyOnly()
    {
        Fight();
        // After the rocket hits the ground, its explosion hurts the bot on the first trigger but
        // leaves the player at full health; 0.5 seconds later it no longer hurts, and by 1 second
        // it is gone.
        Play.Do("click RocketGun Fire BotHip", "collide Rocket(Clone) ground", "trigger Explosion(Clone) BotHip");
        Assert.Equal(30, Bot.health);
        Play.Do("trigger Explosion(Clone) PlayerHip");
        Assert.Equal(100, Player.health);
        Play.Do("wait 0.5", "trigger Explosion(Clone) BotLeftLeg");
        Assert.Equal(30, Bot.health);
        Play.Do("wait 0.5");
        Assert.Null(Host.FindAny("Explosion(Clone)"));
    }

    [Fact]
    public void FireBulletStopsWhereItBurns()
    {
        Fight();
        // The fire bullet stops dead on its first trigger contact, a part it touches afterwards
        // takes no damage, and the bullet is gone within 2 seconds.
        Play.Do("click FireGun Fire BotHip", "trigger FireBullet(Clone) BotLeftLeg");
        Assert.Equal(30, Bot.health);
        Assert.Equal(Vector3.zero, Play.Find("FireBullet(Clone)").GetComponent<Rigidbody>().velocity);
        Play.Do("trigger FireBullet(Clone) BotHip");
        Assert.Equal(30, Bot.health);
        Play.Do("wait 2");
        Assert.Null(Host.FindAny("FireBullet(Clone)"));
    }

    [Fact]
    public void BulletOnTheGroundLeavesAnEffect()
    {
        Fight();
        // A bullet meeting the object tagged Ground is destroyed, leaves a hit effect and sets the
        // static shake duration above zero.
        Play.Do("click PlayerGun Fire BotHip", "collide Bullet(Clone) ground");
        Assert.Null(Host.FindAny("Bullet(Clone)"));
        Assert.NotNull(Host.FindAny("HitEffect(Clone)"));
        Assert.True(CameraShake.shakeDuration > 0);
        Assert.Equal("Ground", Play.Find("ground").tag);
    }

    [Fact]
    public void BombBlowsOnlyOnAHardHit()
    {
        Fight();
        // The bomb's blow threshold lies between the two numbers given with the collide step, 10
        // and 25; the blast pushes the supply box and the bot's hip toward +x and leaves the
        // player's hip at rest.
        Play.Do("collide Bomb PlayerHip 10");
        Assert.NotNull(Play.Find("Bomb"));
        Play.Do("collide Bomb PlayerHip 25");
        Assert.Null(Host.FindAny("Bomb"));
        Assert.True(Play.Find("SupplyBox").GetComponent<Rigidbody>().velocity.magnitude > 0);
        Assert.True(Play.Find("BotHip").GetComponent<Rigidbody>().velocity.x > 0);
        Assert.Equal(Vector3.zero, Play.Find("PlayerHip").GetComponent<Rigidbody>().velocity);
    }

    [Fact]
    public void SupplyBoxBreaksAfterItsHitsAndDropsItsContent()
    {
        Fight();
        // A bullet and a rocket leave the box standing; the third hit, from a freeze bullet,
        // breaks it and leaves a weapon drop.
        Play.Do("click PlayerGun Fire SupplyBox", "collide Bullet(Clone) SupplyBox", "click RocketGun Fire SupplyBox", "collide Rocket(Clone) SupplyBox");
        Assert.NotNull(Play.Find("SupplyBox"));
        Play.Do("click FreezeGun Fire SupplyBox", "collide FreezeBullet(Clone) SupplyBox");
        Assert.Null(Host.FindAny("SupplyBox"));
        Assert.NotNull(Play.Find("WeaponDrop(Clone)"));
    }

    [Fact]
    public void ContinuePanelRespawnsForCoinsOrAVideo()
    {
        Match("ENDLESS -1 -1");
        // With 700 coins, respawning for coins leaves 200, so it costs 500; when the panel is
        // shown again, those 200 are not enough, so the coins stay at 200 and the dialog stays up
        // until the video option revives the player at 100 health.
        PlayerPrefs.SetInt("Coin", 700);
        Player.TakeDamage(Bot, 100, Player.listStickmanPart[0]);
        Play.Do("wait 3.5");
        Assert.Equal("00:06", Play.Text("lbTimeLeft"));
        Play.Do("click ContinuePanel RespawnWithCoin");
        Assert.Equal(200, Play.Coin);
        Assert.True(Player.isAlive);
        Assert.False(Play.Shown("ContinueDialog"));
        Assert.Equal("3", Play.Text("lbCount"));
        Play.Do("click ContinuePanel ShowPanel Player", "click ContinuePanel RespawnWithCoin");
        Assert.Equal(200, Play.Coin);
        Assert.True(Play.Shown("ContinueDialog"));
        Play.Do("click ContinuePanel RespawnWithVideo");
        Assert.False(Play.Shown("ContinueDialog"));
        Assert.Equal(100, Player.health);
    }

    [Fact]
    public void BoosterBoughtInPlayShowsOnTheHud()
    {
        Play.Start("gameplay", () => PlayerPrefs.SetInt("Coin", 500));
        // A heal item bought from the shop after the countdown raises the HUD's heal count from x1
        // to x2.
        Play.Do("wait 4", "click ShopAll ShowShopAll", "click HealItem Buy", "wait 2");
        Assert.Equal("x2", Play.Text("lbHeal"));
        Assert.Equal("00:03", Play.Text("lbTime"));
    }

    [Fact]
    public void InGameVideoKeepsTheTriedHeroAndHelpLendsOne()
    {
        Play.Start("gameplay");
        // With no hero on trial, button argument 5 unlocks nothing; argument 6 lends a hero by
        // setting TryFreeHero to an index from 0 to 7 without showing the help panel, and a later
        // argument 5 unlocks that hero and selects it.
        GameConfig.instance.TryFreeHero = -1;
        Play.Do("click ButtonAD OnClick 5");
        Assert.Empty(GameData.instance.HeroUnlocks);
        Play.Do("click ButtonAD OnClick 6");
        int lent = GameConfig.instance.TryFreeHero;
        Assert.InRange(lent, 0, 7);
        Assert.False(Play.Shown("HelpPanel"));
        Play.Do("click ButtonAD OnClick 5");
        Assert.True(GameData.instance.HasHero(lent));
        Assert.Equal(lent, GameConfig.instance.UsingHero);
    }

    [Fact]
    public void CameraShakesComeBack()
    {
        Fight();
        Transform rig = Play.Find("CameraRig").transform;
        // Sets the static shake fields directly: 0.1 seconds later the rig is off its rest
        // position, and by 0.6 seconds it is back at zero.
        CameraShake.shakeDuration = 0.3f;
        CameraShake.shakeAmount = 0.5f;
        Play.Do("wait 0.1");
        Assert.NotEqual(Vector3.zero, rig.localPosition);
        Play.Do("wait 0.5");
        Assert.Equal(Vector3.zero, rig.localPosition);

        // The other CameraShake, in the mycamshake namespace, rests at y = 5; shakes added to the
        // right and up move it along x while y still reads 5 after 0.1 seconds, and x returns to 0
        // a second later.
        mycamshake.CameraShake shake = mycamshake.CameraShake.instance;
        Assert.Equal(5, shake.transform.position.y, 2);
        shake.AddShake(Vector3.right, 2);
        shake.AddShake(Vector3.up, 2);
        Play.Do("wait 0.1");
        Assert.True(shake.transform.position.x > 0);
        Assert.Equal(5, shake.transform.position.y, 2);
        Play.Do("wait 1");
        Assert.Equal(0, shake.transform.position.x, 2);
    }

    [Fact]
    public void EffectLightFadesAndTurns()
    {
        Play.Start("gameplay");
        // The light's intensity and the z angle are held within a range 0.1 seconds in, and the
        // object is destroyed by 0.3 seconds.
        GameObject effect = Play.Find("Effect");
        Play.Do("wait 0.1");
        Assert.InRange(effect.GetComponent<Light>().intensity, 0.5f, 1.5f);
        Assert.InRange(effect.transform.eulerAngles.z, 5, 20);
        Play.Do("wait 0.2");
        Assert.True(effect == null);
    }

    [Fact]
    public void TutorialHintMovesTheJoystickAround()
    {
        Play.Start("tutorial");
        Transform hint = Play.Find("JoystickHint").transform;
        Play.Do("wait 2.3");
        Assert.Equal(50, hint.localPosition.magnitude, 1);
    }

    [Fact]
    public void MapSlidesOutAndSortsItsSpawnPoints()
    {
        Fight();
        MapPrefab map = Play.Find("Map").GetComponent<MapPrefab>();
        // After GetSpawnPositions, the first entries of the spawn lists are the objects named
        // player spawn and weapon spawn; TweenHide puts the holder at x = 150 at once, and the map
        // is destroyed within 0.2 seconds.
        map.GetSpawnPositions();
        Assert.Equal("player spawn", map.playerSpawnPosition[0].name);
        Assert.Equal("weapon spawn", map.weaponsSpawnPosition[0].name);
        Play.Do("click Map TweenHide");
        Assert.Equal(150, Play.Find("tweener").transform.localPosition.x);
        Play.Do("wait 0.2");
        Assert.True(map == null);
    }

    [Fact]
    public void AimTurnsTheHandAndFlipsTheGunPointingLeft()
    {
        Fight();
        AimTarget aim = Play.Find("PlayerHand").GetComponent<AimTarget>();
        // A target to the left flips the gun to a negative local y scale within a second, and
        // reset lets the hand's spin settle near zero.
        aim.setTarget(new Vector3(-1, 0.5f, 0));
        Play.Do("wait 1");
        Assert.True(Play.Find("PlayerGun").transform.localScale.y < 0);
        aim.reset();
        Play.Do("wait 1");
        Assert.Equal(0, aim.rigidbody.angularVelocity.magnitude, 1);
    }

    [Fact]
    public void GlyphKerningAndTrim()
    {
        BMGlyph glyph = new BMGlyph { x = 2, y = 0, width = 10, height = 10 };
        // Setting key 65 twice keeps only the latest amount, and an unknown key reads as 0.
        glyph.SetKerning(65, 3);
        glyph.SetKerning(65, -2);
        Assert.Equal(-2, glyph.GetKerning(65));
        Assert.Equal(0, glyph.GetKerning(0));
        Assert.Equal(2, glyph.kerning.Count);
        // The asserted numbers fit clipping the glyph's box, x 2 to 12 and y 0 to 10, to the
        // rectangle x 5 to 10 and y 0 to 8: x moves to 5 with offsetX 3, the width becomes 10 - 5
        // = 5, and the height becomes 8.
        glyph.Trim(5, 0, 10, 8);
        Assert.Equal(new[] { 5, 5, 3, 8 }, new[] { glyph.x, glyph.width, glyph.offsetX, glyph.height });
    }
}
