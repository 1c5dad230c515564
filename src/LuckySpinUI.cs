using UnityEngine;

/// <summary>
/// The lucky spin: a watched video spins once for a random prize of coins.
/// </summary>
public class LuckySpinUI : MonoBehaviour
{
    public int[] prizes;
    public UILabel lbPrize;

    public void callsuccessspinwithvideo()
    {
        int prize = prizes[Random.Range(0, prizes.Length)];
        GameData.instance.Coin += prize;
        lbPrize.text = "+" + prize;
        GameMusicPlayer.instance.PlayCoinSound();
    }
}
