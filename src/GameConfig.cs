/*
 * Holds device-wide settings and shop state in PlayerPrefs behind properties, so every read and
 * write goes straight to storage and not to fields. One instance survives scene loads, and later
 * copies destroy themselves. The DoneLoad methods are callbacks that receive server strings, store
 * them through these same properties and then refresh the shop UI. Hero prices from the server are
 * parsed into HeroPriceDictionary, which GameData reads when it builds hero data. The daily
 * discount draws its hero IDs from GameData's bundled shop data.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameConfig : MonoBehaviour
{
    private static GameConfig mInstance;
    /// <summary>
    /// Returns the registered instance; before Awake has run, it searches the scene on every call
    /// and does not store the result.
    /// </summary>
    public static GameConfig instance
    {
        get
        {
            if (mInstance == null)
            {
                return FindObjectOfType<GameConfig>();
            }
            else
            {
                return mInstance;
            }
        }
    }



    public int UsingWeapon
    {
        get
        {
            return PlayerPrefs.GetInt("UsingWeapon" , 4);
        }
        set
        {
            PlayerPrefs.SetInt("UsingWeapon", value);
        }
    }

    public int UsingHero
    {
        get
        {
            return PlayerPrefs.GetInt("UsingHero", -1);
        }
        set
        {
            PlayerPrefs.SetInt("UsingHero", value);
        }
    }

    public float Sound {
        get {
            return PlayerPrefs.GetFloat ("Sound", 1);
        }
        set {
            PlayerPrefs.SetFloat ("Sound", value);
        }
    }

    /// <summary>
    /// Kept in memory only, unlike the saved settings around it.
    /// </summary>
    public float SoundMultiplier {
        get;
        set;
    }

    /// <summary>
    /// Cached on the first Music write, so the scene search repeats only until a player is found.
    /// </summary>
    GameMusicPlayer musicplayer;
    public float Music {
        get {
            return PlayerPrefs.GetFloat ("Music", 1);
        }
        set {
            PlayerPrefs.SetFloat ("Music", value);
            if (musicplayer == null) {
                musicplayer = FindObjectOfType<GameMusicPlayer> ();
            }
            if (musicplayer != null) {
                musicplayer.ChangeVolume (value);
            }
        }
    }

    public bool Particles
    {
        get
        {
            return PlayerPrefs.GetInt("Particles", 1) == 1;
        }

        set
        {
            PlayerPrefs.SetInt("Particles", value ? 1 : 0);
        }
    }

    public int Control
    {
        get
        {
			return PlayerPrefs.GetInt ("Control", 1);
        }

        set
        {
            PlayerPrefs.SetInt("Control", value);
        }
    }

    /// <summary>
    /// GameData.UnlockNextLevel writes this pair only when the newly unlocked level is further
    /// ahead.
    /// </summary>
    public int CurrentHighestWorld{
        get{
            return PlayerPrefs.GetInt ("CurrentHighestWorld", 0);
        }
        set{
            PlayerPrefs.SetInt ("CurrentHighestWorld", value);
        }
    }
    public int CurrentHighestLevel{
        get{
            return PlayerPrefs.GetInt ("CurrentHighestLevel", 0);
        }
        set{
            PlayerPrefs.SetInt ("CurrentHighestLevel", value);
        }
    }

    public const string HEROES_PREF_KEY = "heroes";

    public int SelectingWorld;

    public int SelectingLevel;


    public bool fromGameplay;

    public GAME_MODE SelectingMode;

    public int TryFreeHero;

    public int TryFreeMap;

    #region Discount timer data
    /// <summary>
    /// Stored as day:month:year text. The getter splits on ':' and rebuilds a date with no time
    /// part, so comparing it against a midnight date compares whole days.
    /// </summary>
    public static System.DateTime DiscountDay {
        get {
            string[] valsDay = PlayerPrefs.GetString ("DiscountDay", "18:12:1995").Split (':');
            int iDay = int.Parse (valsDay [0]);
            int iMonth = int.Parse (valsDay [1]);
            int iYear = int.Parse (valsDay [2]);
            return new System.DateTime (iYear, iMonth, iDay);
        }
        set {
            string stringDay = value.Day + ":" + value.Month + ":" + value.Year;
            PlayerPrefs.SetString ("DiscountDay", stringDay);
        }
    }

    public static string DiscountValues{
        get{
            return PlayerPrefs.GetString ("DiscountValues", string.Empty);
        }
        set{
            PlayerPrefs.SetString ("DiscountValues", value);
        }
    }

    public static string DiscountIDs{
        get{
            return PlayerPrefs.GetString ("DiscountIDs", string.Empty);
        }
        set{
            PlayerPrefs.SetString ("DiscountIDs", value);
        }
    }

    #endregion

    #region for get coin inap from server
    /// <summary>
    /// Format will be:
    /// coin-price-status
    /// </summary>
    /// <value>The inapp data.</value>
    public string InappData{
        get{
            return 	PlayerPrefs.GetString (
                "InappPrice", 
                "3500-0.99-0:15000-3.99-200:40000-9.99-500:150000-29.99-1000:350000-59.99-2000"
            );
        }
        set{
            PlayerPrefs.SetString ("InappPrice", value);
        }
    }

    public int BestSellerID{
        get{
            return PlayerPrefs.GetInt ("BestSellerID", -1);
        }
        set{
            PlayerPrefs.SetInt ("BestSellerID", value);
        }
    }

    public int MostPopularID{
        get{
            return PlayerPrefs.GetInt ("MostPopularID", -1);
        }
        set{
            PlayerPrefs.SetInt ("MostPopularID", value);
        }
    }
    #endregion


    #region for get hero price from server
    /// <summary>
    /// Maps hero ID to server price. It stays empty until DoneLoadHeroFromAPI runs, and
    /// GameData.GetHeroData prefers these values over the bundled price.
    /// </summary>
    public Dictionary<int , float> HeroPriceDictionary = new Dictionary<int, float>();

    /// <summary>
    /// Expects ':'-separated 'id-price' pairs, e.g. "3-1.99:5-2.99" gives {3: 1.99, 5: 2.99}. The
    /// raw text is saved first and the dictionary is then rebuilt from scratch; a repeated ID makes
    /// Dictionary.Add throw partway through.
    /// </summary>
    string HeroPriceData{
        set{
            PlayerPrefs.SetString ("HeroPrice", value);

            HeroPriceDictionary.Clear ();
            string[] IDandValues = value.Split (':');
            foreach (string sub in IDandValues) {
                int ID = int.Parse (sub.Split ('-') [0]);
                float price = float.Parse (sub.Split ('-') [1], System.Globalization.CultureInfo.InvariantCulture);
                Debug.Log (ID + ":" + price);
                HeroPriceDictionary.Add (ID, price);
            }
            
        }
    }

    #endregion
    void Awake()
    {
        if (mInstance == null)
        {
            mInstance = this;
            DontDestroyOnLoad(gameObject);            
        }
        else
        {
            Destroy(gameObject);
        }
    }

    void Start()
    {
    }

    #region load from URL

    /// <summary>
    /// Runs the discount roll at most once per calendar day. Only when today is after the saved day
    /// are the values saved and new hero IDs drawn. The heroes UI is refreshed either way.
    /// </summary>
    public void DoneLoadDiscountFromAPI(string result){
        string[] values = result.Split (':');
        System.DateTime today = new System.DateTime (System.DateTime.Now.Year
            , System.DateTime.Now.Month, System.DateTime.Now.Day);
        System.DateTime saveDay = DiscountDay;
        if (today > saveDay) {

            DiscountDay = today;

            DiscountValues = result;

            //RandomDiscountID
            List<int> availableID = new List<int> ();
            // Only heroes with an in-app price above zero can be discounted.
            foreach (KeyValuePair<string, SimpleJSON.JSONNode> key in GameData.instance.shopHeroData) {
                SimpleJSON.JSONNode node = key;
                if (node ["inapp"].AsFloat > 0) {
                    availableID.Add (node ["id"].AsInt);
                }
            }
            // Draws one distinct hero per discount value, because each pick is removed from the
            // list; "20:30" yields two different IDs such as "4:6". Random.Range excludes its
            // upper bound, so the index stays inside the list.
            string[] strID = new string[values.Length];
            for (int i = 0; i < strID.Length; i++) {
                int id = availableID [Random.Range (0, availableID.Count)];
                strID [i] = id + string.Empty;
                availableID.Remove (id);
            }
            DiscountIDs = string.Join (":", strID);
        }
        ShopAllUI.instance.heroesUI.InitShow ();
    }

    public void DoneLoadInappCoinFromAPI(string inappData){
        Debug.Log ("inappData = " + inappData);
        InappData = inappData;
        // The value is saved even when no shop UI exists yet; only the rebind is skipped.
        if (ShopAllUI.instance != null) {
            ShopAllUI.instance.coinUI.RebindAllInappItems (inappData.Split (':'));
        }
    }

    public void DoneLoadHeroFromAPI(string heroData){
        Debug.Log ("heroData = " + heroData);
        HeroPriceData = heroData;
    }

    /// <summary>
    /// -1 means no best seller; any other value is used directly as an index into the coin UI
    /// items.
    /// </summary>
    public void DoneLoadBestSeller(int value){
        BestSellerID = value;
        if (value != -1) {
            ShopAllUI.instance.coinUI.items [value].SetBestSeller ();
        }
    }

    /// <summary>
    /// Same rule as the best seller: -1 means none, anything else indexes the coin items.
    /// </summary>
    public void DoneLoadMostPopular(int value){
        MostPopularID = value;
        if (value != -1) {
            ShopAllUI.instance.coinUI.items [value].SetMostPopular ();
        }
    }
    #endregion
}
