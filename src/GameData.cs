/*
 * Keeps the player's saved progress in PlayerPrefs and serves level and shop data parsed from
 * bundled JSON. Unlocked heroes, worlds, prefabs and level stars are each stored as a '-'-joined
 * string. Each getter parses a fresh list, so callers must change that copy and assign it back
 * through the setter for the change to persist. Awake loads MapData and ShopData once and picks a
 * language pack, and GetMap turns one level's JSON into a MapData. Unlock and star methods merge
 * new results into the saved lists keeping the best value, and daily mission counters raise
 * OnDailyGoalDone when a mission's stage changes.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
public class GameData : MonoBehaviour
{
    /// <summary>
    /// Holds the level count of each world, filled from mapData in LoadGameData so GetWorldMapCount
    /// can answer without touching the JSON.
    /// </summary>
    List<int> worldmapcount;
    /// <summary>
    /// Matched against the integer value of DAILY_MISSION by the daily mission methods below.
    /// </summary>
    public List<DailyMissionItemData> dailymissions;
    private static GameData mInstance;

    public bool unlockAll;

    /// <summary>
    /// Stores the scene lookup the first time, so later calls skip the search.
    /// </summary>
    public static GameData instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<GameData>();
            }
            return mInstance;
        }
    }

    JSONArray mapData
    {
        get;
        set;
    }

    JSONArray shopData
    {
        get;
        set;
    }

    /// <summary>
    /// Raised with the new total after every Coin write, including writes that leave the total
    /// unchanged.
    /// </summary>
    public event System.Action <int> OnChangeCoin;

    public int Coin
    {
        get
        {
            return PlayerPrefs.GetInt("Coin", 0);
        }

        set
        {
            PlayerPrefs.SetInt("Coin", value);
            if (OnChangeCoin != null) {
                OnChangeCoin (value);
            }
        }
    }
    /// <summary>
    /// Each booster starts at 1 when nothing is saved, and each setter clamps negative values to 0,
    /// so spending past zero stores 0.
    /// </summary>
    public int HealBooster{
        get{
            return PlayerPrefs.GetInt ("HealBooster", 1);
        }
        set{
            int v = value;
            if (v < 0)
                v = 0;
            PlayerPrefs.SetInt("HealBooster", v);
        }
    }
    public int ShieldBooster{
        get{
            return PlayerPrefs.GetInt ("ShieldBooster", 1);
        }
        set{
            int v = value;
            if (v < 0)
                v = 0;
            PlayerPrefs.SetInt("ShieldBooster", v);
        }
    }
    public int BuffBooster{
        get{
            return PlayerPrefs.GetInt ("BuffBooster", 1);
        }
        set{
            int v = value;
            if (v < 0)
                v = 0;
            PlayerPrefs.SetInt("BuffBooster", v);
        }
    }
    public int WeaponBooster{
        get{
            return PlayerPrefs.GetInt ("WeaponBooster", 1);
        }
        set{
            int v = value;
            if (v < 0)
                v = 0;
            PlayerPrefs.SetInt("WeaponBooster", v);
        }
    }

    /// <summary>
    /// Each saved hero is its ToString text, joined with '-', so the split assumes that text
    /// contains no '-'. Empty pieces are skipped, so an empty save gives an empty list. The private
    /// setter means changes go through UnlockHero and UpgradedHero.
    /// </summary>
    public List<HeroData> HeroUnlocks
    {
        get
        {
            List<HeroData> l = new List<HeroData>();
            string[] values = PlayerPrefs.GetString("HeroUnlocks", string.Empty).Split('-');
            foreach (string value in values)
            {
                if (!string.IsNullOrEmpty(value))
                {
                    l.Add(new HeroData(value));
                }
            }
            return l;
        }

        private set
        {
            string[] values = new string[value.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = value[i].ToString();
            }
            PlayerPrefs.SetString("HeroUnlocks", string.Join("-", values));
        }
    }

    /// <summary>
    /// Derived, not stored: the IDs 0 through 7 that are missing from HeroUnlocks, e.g. unlocked 0
    /// and 3 give 1, 2, 4, 5, 6, 7.
    /// </summary>
    public List<int> HeroLocks
    {
        get
        {
            List<HeroData> unlocked = HeroUnlocks;
            List<int> unlockedIDs = new List<int>();
            for (int i = 0; i < unlocked.Count; i++)
            {
                unlockedIDs.Add(unlocked[i].id);
            }
            List<int> l = new List<int>();
            for (int id = 0; id < 8; id++)
            {
                if (!unlockedIDs.Contains(id))
                {
                    l.Add(id);
                }
            }
            return l;
        }

        private set
        {
        }
    }

    /// <summary>
    /// With nothing saved, the default text yields a single entry. Unlike HeroUnlocks, empty pieces
    /// are not filtered out.
    /// </summary>
    public List<UnlockWorldData> WorldUnlocks
    {
        get
        {
            List<UnlockWorldData> l = new List<UnlockWorldData>();
            string[] values = PlayerPrefs.GetString("WorldUnlocks", "0:0").Split('-');
            foreach (string value in values)
            {
                l.Add(new UnlockWorldData(value));
            }
            return l;
        }

        private set
        {
            string[] values = new string[value.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = value[i].ToString();
            }
            PlayerPrefs.SetString("WorldUnlocks", string.Join("-", values));
        }
    }

    /// <summary>
    /// Defaults to a list holding 0; every piece goes through int.Parse.
    /// </summary>
    public List<int> PrefabUnlocks
    {
        get
        {
            List<int> l = new List<int>();
            string[] values = PlayerPrefs.GetString("PrefabUnlocks", "0").Split('-');
            foreach (string value in values)
            {
                l.Add(int.Parse(value));
            }
            return l;
        }

        set
        {
            string[] values = new string[value.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = value[i] + string.Empty;
            }
            PlayerPrefs.SetString("PrefabUnlocks", string.Join("-", values));
        }
    }

    /// <summary>
    /// Each piece is one LevelStar's text; with nothing saved, the default yields one entry.
    /// </summary>
    public List<LevelStar> LevelStars
    {
        get
        {
            List<LevelStar> l = new List<LevelStar>();
            string[] values = PlayerPrefs.GetString("LevelStars", "0:0:0").Split('-');
            foreach (string value in values)
            {
                l.Add(new LevelStar(value));
            }
            return l;
        }

        private set
        {
            string[] values = new string[value.Count];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = value[i].ToString();
            }
            PlayerPrefs.SetString("LevelStars", string.Join("-", values));
        }
    }


    public int EndlessBest
    {
        get
        {
            return PlayerPrefs.GetInt("EndlessBest", 0);
        }

        set
        {
            PlayerPrefs.SetInt("EndlessBest", value);
        }
    }

    /// <summary>
    /// Setting a negative value also un-fades the coin display in the shop before the value is
    /// saved.
    /// </summary>
    public int Tutorial {
        get {
            return PlayerPrefs.GetInt ("GameTutorial", 0);
        }
        set {
            if (value < 0) {
                ShopAllUI.instance.coinUI.UnFadeCoin ();
            }
            PlayerPrefs.SetInt ("GameTutorial", value);
        }
    }

    public float LastTimeFreeSpin {
        get {
            return PlayerPrefs.GetFloat ("LastTimeFreeSpin", 0);
        }
        set {
            PlayerPrefs.SetFloat ("LastTimeFreeSpin", value);
        }
    }

    /// <summary>
    /// Static, so the loaded pack is shared by every GameData and outlives a destroyed duplicate.
    /// </summary>
    static JSONNode mUsingLanguage;

    /// <summary>
    /// Loads a pack on first use if none is loaded yet; the device-language mapping matches the one
    /// in Awake.
    /// </summary>
    public JSONNode usingLanguage {
        get {
            if (mUsingLanguage == null) {
                if (Language == -1) {
                    SystemLanguage lang = Application.systemLanguage;
                    switch (lang) {
                    case SystemLanguage.Russian:
                        Language = 1;
                        break;
                    case SystemLanguage.Vietnamese:
                        Language = 2;
                        break;
                    default:
                        Language = 0;
                        break;
                    }
                }
                if (Language == -1) {
                    Language = 0;
                }
                LoadNewLangPack (Language);
            }
            return mUsingLanguage;
        }
    }

    public string CurrentDailyBonus{
        get{
            return PlayerPrefs.GetString ("DailyBonus", "18:12:1995:0");
        }
        set{
            PlayerPrefs.SetString ("DailyBonus", value);
        }
    }

    public string doubleIAPFirstTime{
        set{
            PlayerPrefs.SetString ("firstTimeIAP", value);
        }
        get{
            return PlayerPrefs.GetString ("firstTimeIAP", "1:1:1:1:1");
        }
    }
    #region DailyMission data
    /// <summary>
    /// Uses the same day:month:year text format as GameConfig.DiscountDay, under its own key.
    /// </summary>
    public System.DateTime DailyMissionDay {
        get {
            string[] valsDay = PlayerPrefs.GetString ("DailyGoalDay", "18:12:1995").Split (':');
            int iDay = int.Parse (valsDay [0]);
            int iMonth = int.Parse (valsDay [1]);
            int iYear = int.Parse (valsDay [2]);
            return new System.DateTime (iYear, iMonth, iDay);
        }
        set {
            string stringDay = value.Day + ":" + value.Month + ":" + value.Year;
            PlayerPrefs.SetString ("DailyGoalDay", stringDay);
        }
    }

    #endregion
    /// <summary>
    /// Saving a language reloads the pack and then pushes it to the shop, booster and heroes UIs,
    /// so ShopAllUI.instance must exist when this is set.
    /// </summary>
    public int Language {
        get {
            return PlayerPrefs.GetInt ("Language", -1);
        }
        set {
            PlayerPrefs.SetInt ("Language", value);
            LoadNewLangPack (Language);
            ShopAllUI.instance.SetLanguage ();
            ShopAllUI.instance.boosterUI.SetLanguage ();
            ShopAllUI.instance.heroesUI.ChangeLanguage ();
        }
    }

    public bool DoneTutorialFirstTime {
        get {
            return PlayerPrefs.GetInt ("TutorialFirstTime", 0) == 1;
        }
        set {
            PlayerPrefs.SetInt ("TutorialFirstTime", value ? 1 : 0);
        }
    }

    public string[] LanguageList;
    public string[] ControlList;

    /// <summary>
    /// Only the first instance loads data and persists across scenes; duplicates are destroyed
    /// before doing any work. LastTimeFreeSpin is reset to 0 on every launch.
    /// </summary>
    void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);
            LoadGameData();
            LastTimeFreeSpin = 0;
            // Device language maps Russian to 1, Vietnamese to 2 and anything else to 0, matching
            // the index order LoadNewLangPack expects.
            if (Language == -1) {
                SystemLanguage lang = Application.systemLanguage;
                switch (lang) {
                case SystemLanguage.Russian:
                    Language = 1;
                    break;
                case SystemLanguage.Vietnamese:
                    Language = 2;
                    break;
                default:
                    Language = 0;
                    break;
                }
            }
            if (Language == -1) {
                Language = 0;
            }
            LoadNewLangPack (Language);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Reads both bundled files through Resources.Load. MapData is an array of worlds, each an
    /// array of level nodes; ShopData is an object holding worlds, boosters and heroes arrays.
    /// </summary>
    void LoadGameData()
    {
        TextAsset ta = Resources.Load("MapData", typeof(TextAsset)) as TextAsset;
        string data = ta.text;
        if (!string.IsNullOrEmpty(data))
        {
            mapData = JSON.Parse(data) as JSONArray;
        }
        // Caches each world's level count, e.g. worlds with 10 and 12 levels give [10, 12].
        worldmapcount = new List<int>();
        for (int i = 0; i < mapData.Count;i++) {
            worldmapcount.Add (mapData[i].Count);
        }

        ta = Resources.Load("ShopData", typeof(TextAsset)) as TextAsset;
        data = ta.text;
        if (!string.IsNullOrEmpty(data))
        {
            JSONNode node = JSON.Parse(data);
            worldShopData = node["worlds"].AsArray;
            shopBoosterData = node["boosters"].AsArray;
            shopHeroData = node["heroes"].AsArray;
        }
    }

    public JSONNode worldShopData;
    public JSONNode shopBoosterData;
    public JSONNode shopHeroData;

    /// <summary>
    /// langid indexes the resource names in order, so 0 is English, 1 Russian and 2 Vietnamese. The
    /// current pack is kept if the file text is empty.
    /// </summary>
    public void LoadNewLangPack(int langid)
    {
        string[] langKey = new string[] { "langEnglish", "langRussian", "langVietnamese" };
        TextAsset ta = Resources.Load(langKey[langid], typeof(TextAsset)) as TextAsset;
        string data = ta.text;
        if (!string.IsNullOrEmpty(data))
        {
            mUsingLanguage = JSON.Parse(data);
        }
    }

    /// <summary>
    /// Linear search by id through the bundled worlds; when none matches, a fixed fallback number
    /// is returned in place of a price.
    /// </summary>
    public int GetWorldPrice(int id)
    {
        foreach (KeyValuePair<string, JSONNode> key in worldShopData)
        {
            JSONNode node = key;
            if (node["id"].AsInt == id)
            {
                return node["price"].AsInt;
            }
        }

        return 18121995;
    }

    /// <summary>
    /// Same lookup over the booster list, with the same fallback when no id matches.
    /// </summary>
    public int GetBoosterPrice(int id)
    {
        foreach (KeyValuePair<string, JSONNode> key in shopBoosterData)
        {
            JSONNode node = key;
            if (node["id"].AsInt == id)
            {
                return node["price"].AsInt;
            }
        }

        return 18121995;
    }

    /// <summary>
    /// A map index equal to the level count is clamped to the last level, while anything past that
    /// returns null. With 10 levels, map 10 loads level 9 and map 11 gives null. Only the first
    /// entry of players is read.
    /// </summary>
    public MapData GetMap(int world , int map)
    {
        if (world >= mapData.Count)
            return null;
        JSONArray datas = mapData[world].AsArray;
        if (map > datas.Count)
            return null;
        if (map >= datas.Count)
        {
            map = datas.Count - 1;
        }
        JSONNode node = datas [map];
        if (node != null)
        {
            List<int> prefabs = new List<int>();
            // prefab holds '-'-separated integers, e.g. "2-5-7" gives [2, 5, 7].
            string[] prefabString = node["prefab"].Value.Split('-');
            foreach (string prefab in prefabString)
            {
                prefabs.Add(int.Parse(prefab));
            }
            int missiontime = node["time"].AsInt;
            JSONArray goals = node["star"].AsArray;
            List<MapMission> missioncontents = new List<MapMission>();
            foreach (KeyValuePair<string, JSONNode> key in goals)
            {
                JSONNode subnode = key;
                MapMission mission = new MapMission(subnode["sid"].AsInt, subnode["number"].AsInt);
                missioncontents.Add(mission);
            }

            JSONNode playerdata = node["players"].AsArray[0];
            MapPlayer player = new MapPlayer(HexToColor(playerdata["color"].Value), playerdata["costume"].AsInt, playerdata["weapon"].AsInt, playerdata["positionid"].AsInt, playerdata["hp"].AsInt);

            List<MapBot> bots = new List<MapBot>();
            foreach (KeyValuePair<string, JSONNode> key in node["boss"].AsArray)
            {
                JSONNode subnode = key;
                // A status of 1 gives true for the bot's first argument; any other value gives
                // false.
                MapBot bot = new MapBot(subnode["status"].AsInt == 1
                    , subnode["order"].AsInt
                    , HexToColor (subnode["color"].Value)
                    , subnode["costume"].AsInt
                    , subnode["weapon"].AsInt
                    , subnode["positionid"].AsInt
                    , subnode["hp"].AsInt
                    , subnode["difficult"].AsInt
                    , subnode["money"].AsInt);
                bots.Add(bot);
            }


            JSONArray weaponsArray = node["weapons"].AsArray;
            List<MapWeapon> weapons = new List<MapWeapon>();
            foreach (KeyValuePair<string, JSONNode> key in weaponsArray)
            {
                JSONNode subnode = key;
                MapWeapon weapon = new MapWeapon(subnode["wid"].AsInt, subnode["positionid"].AsInt);
                weapons.Add(weapon);
            }
            return new MapData(world, map, missiontime, missioncontents, bots, weapons, prefabs , player);
        }
        return null;
    }

    /// <summary>
    /// Returns 0 for worlds outside the cache, unlike GetLevelCount, which indexes mapData
    /// directly.
    /// </summary>
    public int GetWorldMapCount(int world)
    {
        if (world >= worldmapcount.Count || world < 0) {
            return 0;
        }
        return worldmapcount [world];
    }

    public int GetWorldCount()
    {
        return mapData.Count;
    }

    public int GetLevelCount(int id)
    {
        return mapData[id].Count;
    }

    /// <summary>
    /// Reads the first six characters as RRGGBB hex pairs at full opacity, e.g. "FF8000" gives
    /// (255, 128, 0, 255). No leading '#' is expected.
    /// </summary>
    private Color HexToColor(string hex)
    {
        byte r = byte.Parse(hex.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
        byte g = byte.Parse(hex.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
        byte b = byte.Parse(hex.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);
        return new Color32(r, g, b, 255);
    }

    /// <summary>
    /// unlockAll makes every unlock check return true.
    /// </summary>
    public bool CheckHasWorld(int id)
    {
        if (unlockAll) {
            return true;
        }
        foreach (UnlockWorldData data in WorldUnlocks)
        {
            if (data.world == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The first saved entry for the world decides: levels up to and including its stored level
    /// count as unlocked.
    /// </summary>
    public bool CheckHasLevel(int world, int level)
    {
        if (unlockAll) {
            return true;
        }
        foreach (UnlockWorldData data in WorldUnlocks)
        {
            if (data.world == world)
            {
                return level <= data.level;
            }
        }
        return false;
    }

    /// <summary>
    /// Saves the level after the given one. GameConfig's highest pair advances only when the new
    /// level is further ahead, comparing world first and then level: from highest (1, 3), (1, 4)
    /// updates it and (0, 9) does not.
    /// </summary>
    public void UnlockNextLevel(int world, int level)
    {
        UnlockWorldData newData = GetNextLevelInfo(world, level);
        SaveNewWorldUnlock(newData.world, newData.level);
        if (newData.world > GameConfig.instance.CurrentHighestWorld ||
            (newData.world == GameConfig.instance.CurrentHighestWorld &&
            newData.level > GameConfig.instance.CurrentHighestLevel)) {
            GameConfig.instance.CurrentHighestWorld = newData.world;
            GameConfig.instance.CurrentHighestLevel = newData.level;
        }
    }

    public bool CheckNextLevelUnlocked(int world, int level)
    {
        if (unlockAll) {
            return true;
        }
        UnlockWorldData newData = GetNextLevelInfo(world, level);
        return CheckHasLevel(newData.world, newData.level);
    }

    /// <summary>
    /// Steps forward one level and rolls into level 0 of the next world; on the last level of the
    /// last world it stays put. With 10 levels in world 0 and another world after it, (0, 9) gives
    /// (1, 0); if world 0 were the last, it gives (0, 9).
    /// </summary>
    public UnlockWorldData GetNextLevelInfo(int world,int level)
    {
        level++;
        if (level >= GetLevelCount(world))
        {
            if (world < GetWorldCount() - 1)
            {
                world++;
                level = 0;
            }
            else
            {
                level--;
            }                
        }
        return new UnlockWorldData(world, level);
    }

    /// <summary>
    /// Merges into the saved list, keeping the higher level per world, and writes the whole list
    /// back. A world with no entry gets a new one.
    /// </summary>
    public void SaveNewWorldUnlock(int world, int level)
    {
        bool isExist = false;
        List<UnlockWorldData> l = WorldUnlocks;
        foreach (UnlockWorldData data in l)
        {
            if (data.world == world)
            {
                isExist = true;
                if (level > data.level)
                {
                    data.level = level;
                }
                break;
            }
        }

        if (!isExist)
        {
            l.Add(new UnlockWorldData(world, level));
        }
        WorldUnlocks = l;
    }

    /// <summary>
    /// Skips IDs already present, so this never adds a duplicate.
    /// </summary>
    public void AddPrefabUnlock(int prefabID)
    {
        if (!PrefabUnlocks.Contains(prefabID))
        {
            List<int> l = PrefabUnlocks;
            l.Add(prefabID);
            PrefabUnlocks = l;
        }
    }

    public int GetLevelStar(int world, int level)
    {
        foreach (LevelStar star in LevelStars)
        {
            if (star.world == world && star.level == level)
            {
                return star.star;
            }
        }

        return 0;
    }

    /// <summary>
    /// Sums saved stars over every level of the world, with unplayed levels counting 0. Each
    /// GetLevelStar call reparses the saved stars.
    /// </summary>
    public int GetWorldStar(int world)
    {
        int numLevels = GetLevelCount(world);
		int star = 0;
		for (int i = 0; i < numLevels; i++) {
			star += GetLevelStar (world, i);
		}
		return star;
    }

    /// <summary>
    /// Keeps the best result, so a lower star count never overwrites a higher one. Every matching
    /// entry is raised, not just the first.
    /// </summary>
    public void SaveStar(int world, int level, int star)
    {
        bool isExist = false;
        List<LevelStar> l = LevelStars;
        for (int i = 0; i < l.Count;i++ )
        {
            if (l[i].world == world && l[i].level == level)
            {
                isExist = true;
                if (l[i].star < star)
                {
                    l[i].star = star;
                }
            }
        }
        if (!isExist)
        {
            l.Add(new LevelStar(world, level, star));
        }
        LevelStars = l;
    }

    /// <summary>
    /// Returns the saved health or damage upgrade level, or 0 when the hero is not unlocked.
    /// </summary>
    public int GetHeroLevel(int id, bool health)
    {
        foreach (HeroData data in HeroUnlocks)
        {
            if (data.id == id)
            {
                if (health)
                {
                    return data.healthLevel;
                }
                else
                {
                    return data.damageLevel;
                }
            }
        }
        return 0;
    }

    public bool HasHero(int id)
    {
        foreach (HeroData data in HeroUnlocks)
        {
            if (data.id == id)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Builds a hero's stats from the bundled shop data, and a price in
    /// GameConfig.HeroPriceDictionary replaces the bundled in-app price. health and maxhealth are
    /// integer-divided by 10, so 125 becomes 12. Returns null for an unknown id.
    /// </summary>
    public HeroData GetHeroData(int id)
    {
        foreach (KeyValuePair<string, JSONNode> key in shopHeroData)
        {
            JSONNode node = key;
            if (node["id"].AsInt == id)
            {
                float inapp = node ["inapp"].AsFloat;
                float p;
                if (GameConfig.instance.HeroPriceDictionary.TryGetValue (id, out p)) {
                    inapp = p;
                }
                return new HeroData (id, node ["coin"].AsInt, inapp, node ["video"].AsInt
                    , node ["healthupgrade"].AsInt, node ["healthupgradeinc"].AsInt
                    , node ["damageupgrade"].AsInt, node ["damageupgradeinc"].AsInt, node ["health"].AsInt / 10, node ["maxhealth"].AsInt / 10, node ["damage"].AsInt, node ["maxdamage"].AsInt);
            }
        }
        return null;
    }

    /// <summary>
    /// Adds the hero once, using the HeroData constructor that takes only an id.
    /// </summary>
    public void UnlockHero(int id)
    {
        if (!HasHero(id))
        {
            List<HeroData> l = HeroUnlocks;
            l.Add(new HeroData(id));
            HeroUnlocks = l;
        }
    }

    /// <summary>
    /// The list from HeroUnlocks is a fresh parse, so the raised level persists only because the
    /// list is assigned back afterwards. Heroes that are not unlocked are ignored.
    /// </summary>
    public void UpgradedHero(int id, bool upHealth)
    {
        if (HasHero(id))
        {
            List<HeroData> l = HeroUnlocks;
            foreach (HeroData data in l)
            {
                if (data.id == id)
                {
                    if (upHealth)
                    {
						data.healthLevel++;
                    }
                    else
                    {                        
						data.damageLevel++;
                    }
                    break;
                }
            }

            HeroUnlocks = l;
        }
    }

    /// <summary>
    /// Returns false when no mission has this id.
    /// </summary>
    public bool CheckDailyGoalPrize(int id)
    {
        foreach (DailyMissionItemData data in dailymissions)
        {
            if (data.id == id)
            {
                return data.CanCollect();
            }
        }
        return false;
    }
    #region DailyMission

    public void ResetDailyGoals()
    {
        foreach (DailyMissionItemData data in dailymissions)
        {
            data.ResetData();
        }
    }

    public DailyMissionItemData GetDailyGoalData(int id)
    {
        foreach (DailyMissionItemData data in dailymissions)
        {
            if (data.id == id)
            {
                return data;
            }
        }
        return null;
    }

    /// <summary>
    /// Adds amount to a counter saved under the mission type's name. When the matching item's
    /// getStage differs before and after the addition, OnDailyGoalDone fires and the loop stops.
    /// </summary>
    public void AddDailyMission(DAILY_MISSION goalType, int amount)
    {
        foreach (DailyMissionItemData data in dailymissions)
        {
            if (data.id == (int)goalType)
            {
                int stage = data.getStage ();
                PlayerPrefs.SetInt(goalType.ToString(), PlayerPrefs.GetInt(goalType.ToString(), 0) + amount);
                int newStage = data.getStage ();
                if (stage != newStage)
                {
                    if (OnDailyGoalDone != null) {
                        OnDailyGoalDone (data);
                    }
                    break;
                }
            }
            
        }
    }

    public event System.Action<DailyMissionItemData> OnDailyGoalDone;

    /// <summary>
    /// Returns true as soon as any daily mission can be collected.
    /// </summary>
    public bool CheckHasGoalDone()
    {
        foreach (DailyMissionItemData data in dailymissions)
        {
            if (data.CanCollect()) {
                return true;
            }
        }
        return false;
    }
    #endregion
}
