using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a match: places the chosen level's player and bots, slides the map in, counts 3-2-1 with
/// every player frozen, then keeps the clock until the match is won or lost.
/// </summary>
public class GameplayController : MonoBehaviour
{
    public static GameplayController instance;
    public List<Stickman> players = new List<Stickman>();
    public IngameUIController ingameUI;
    public bool tutorial;
    private int count;
    private int gameTime;
    private GAME_MODE mode;
    private MapData map;
    private Stickman player;
    private GameObject freshBot;
    private int downedBots;
    private bool ended;

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// NORMAL and TRYFREE play the chosen level's layout; ENDLESS and the tutorial keep the scene's,
    /// and ENDLESS keeps an unused copy of the bot to send in for each one downed.
    /// </summary>
    void Start()
    {
        GameData data = GameData.instance;
        ingameUI.SetBoosters(data.HealBooster, data.ShieldBooster, data.BuffBooster, data.WeaponBooster);
        mode = GameConfig.instance.SelectingMode;
        MapPrefab mapPrefab = FindObjectOfType<MapPrefab>();
        Stickman[] stickmen = FindObjectsOfType<Stickman>();
        player = System.Array.Find(stickmen, s => s.movement.joystick != null);
        Stickman bot = System.Array.Find(stickmen, s => s != player);
        if (!tutorial && mode == GAME_MODE.ENDLESS)
        {
            freshBot = Instantiate(bot.gameObject, bot.transform.parent);
            freshBot.name = bot.name;
            freshBot.SetActive(false);
        }
        else if (!tutorial)
        {
            map = data.GetMap(GameConfig.instance.SelectingWorld, GameConfig.instance.SelectingLevel);
            mapPrefab.GetSpawnPositions();
            Place(player, mapPrefab.playerSpawnPosition[map.player.positionid], map.player.hp);
            for (int i = 0; i < map.boss.Count; i++)
            {
                Place(i == 0 ? bot : Instantiate(bot, bot.transform.parent), mapPrefab.botSpawnPosition[map.boss[i].positionid], map.boss[i].hp);
            }
        }
        mapPrefab.TweenShow();
    }

    void Place(Stickman stickman, Transform spawn, int hp)
    {
        stickman.transform.position = spawn.position;
        stickman.maxHealth = hp;
        stickman.health = hp;
    }

    public void OnDoneTweenMap()
    {
        StartCount();
        StartGameTime();
    }

    public void StartCount()
    {
        foreach (Stickman s in players)
        {
            s.movement.Freeze();
        }
        count = 3;
        ingameUI.lbCount.text = count + "";
        CancelInvoke("CountDown");
        InvokeRepeating("CountDown", 1, 1);
    }

    void CountDown()
    {
        count--;
        if (count > 0)
        {
            ingameUI.lbCount.text = count + "";
            return;
        }
        CancelInvoke("CountDown");
        ingameUI.lbCount.text = string.Empty;
        foreach (Stickman s in players)
        {
            s.movement.DeFreeze();
        }
    }

    public void StartGameTime()
    {
        CancelInvoke("CountGameTime");
        InvokeRepeating("CountGameTime", 1, 1);
    }

    /// <summary>
    /// A level is lost when its clock reaches the level's time.
    /// </summary>
    void CountGameTime()
    {
        gameTime++;
        ingameUI.lbTime.text = (gameTime / 60).ToString("00") + ":" + (gameTime % 60).ToString("00");
        if (map != null && gameTime >= map.time)
        {
            EndMatch("menu");
        }
    }

    /// <summary>
    /// In endless mode the player's hit that would down it opens the continue panel instead.
    /// </summary>
    public bool ShowContinue(Stickman stickman)
    {
        if (tutorial || mode != GAME_MODE.ENDLESS || stickman != player)
        {
            return false;
        }
        FindObjectOfType<PanelContinueEndless>().ShowPanel(stickman);
        return true;
    }

    /// <summary>
    /// The tutorial ends with its bot, endless mode with the player, and a level is won when every
    /// bot is down (only NORMAL saves its stars and opens the next level) or lost with the player.
    /// </summary>
    public void OnStickmanDown(Stickman stickman)
    {
        if (ended)
        {
            return;
        }
        if (tutorial)
        {
            if (stickman != player)
            {
                GameData.instance.DoneTutorialFirstTime = true;
                EndMatch("gameplay");
            }
        }
        else if (mode == GAME_MODE.ENDLESS)
        {
            if (stickman == player)
            {
                GameData.instance.EndlessBest = Mathf.Max(GameData.instance.EndlessBest, downedBots);
                EndMatch("menu");
                return;
            }
            downedBots++;
            players.Remove(stickman);
            Instantiate(freshBot, freshBot.transform.parent).SetActive(true);
        }
        else if (stickman == player)
        {
            EndMatch("menu");
        }
        else if (players.TrueForAll(s => s == player || !s.isAlive))
        {
            if (mode == GAME_MODE.NORMAL)
            {
                GameData.instance.SaveStar(map.world, map.map, Stars());
                GameData.instance.UnlockNextLevel(map.world, map.map);
            }
            EndMatch("menu");
        }
    }

    /// <summary>
    /// The level's star missions met: sid 0 is the level won, sid 1 won within number seconds and
    /// sid 2 won with the player keeping at least number health.
    /// </summary>
    int Stars()
    {
        int stars = 0;
        foreach (MapMission mission in map.star)
        {
            if (mission.sid == 0 || (mission.sid == 1 && gameTime <= mission.number) || (mission.sid == 2 && player.health >= mission.number))
            {
                stars++;
            }
        }
        return stars;
    }

    void EndMatch(string scene)
    {
        ended = true;
        CancelInvoke("CountGameTime");
        StartCoroutine(LoadAfterPause(scene));
    }

    IEnumerator LoadAfterPause(string scene)
    {
        yield return new WaitForSeconds(2);
        GameConfig.instance.fromGameplay = scene == "menu";
        AutoFade.LoadLevel(scene, 0.5f, 0.5f, Color.clear);
    }
}
