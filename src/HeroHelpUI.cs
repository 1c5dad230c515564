using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lends a locked hero for the next game after a watched video.
/// </summary>
public class HeroHelpUI : MonoBehaviour
{
    public GameObject panel;

    public void callsuccesshelpheroes()
    {
        List<int> locks = GameData.instance.HeroLocks;
        if (locks.Count > 0)
        {
            GameConfig.instance.TryFreeHero = locks[Random.Range(0, locks.Count)];
        }
        panel.SetActive(false);
    }
}
