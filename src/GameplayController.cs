using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs a match: slides the map in, counts 3-2-1 with every player frozen, then keeps the clock.
/// </summary>
public class GameplayController : MonoBehaviour
{
    public static GameplayController instance;
    public List<Stickman> players = new List<Stickman>();
    public IngameUIController ingameUI;
    private int count;
    private int gameTime;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        GameData data = GameData.instance;
        ingameUI.SetBoosters(data.HealBooster, data.ShieldBooster, data.BuffBooster, data.WeaponBooster);
        FindObjectOfType<MapPrefab>().TweenShow();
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

    void CountGameTime()
    {
        gameTime++;
        ingameUI.lbTime.text = (gameTime / 60).ToString("00") + ":" + (gameTime % 60).ToString("00");
    }
}
