/*
 * Gives a stickman a timed second chance. ShowPanel freezes every player in GameplayController,
 * cancels its game-time counting and starts a ten-second countdown that FixedUpdate shows on the
 * label. On timeout or ForceHide, the players are unfrozen and the stickman takes 999 damage
 * before the panel closes. Paying 500 coins or completing a rewarded ad heals the stickman instead
 * and restarts the count.
 */
using UnityEngine;

public class PanelContinueEndless : MonoBehaviour {

	public GameObject panel;
	private float openTime;
	private float totalTime = 10;
	public UILabel lbTime;
	private int RespawnPrice = 500;
	Stickman s;
	private bool showing;
	private bool watchingVideo;

	void FixedUpdate () {
		if(showing == false)
		{
			return;
		}
		if(watchingVideo == true)
		{
			return;
		}

		float delta = Time.time - openTime;

		// The cast truncates: after 3.4 s this gives (int)6.6 = 6, shown as "00:06", and the
		// timeout fires once more than 9 s have passed.
		int t = (int)(totalTime - delta);
		if(t <= 0)
		{
			foreach(Stickman a in GameplayController.instance.players)
			{
				a.movement.DeFreeze();
			}
			s.TakeDamage(null,999, s.listStickmanPart[0]);
			HidePanel(false);
			lbTime.text = "00:00";
		}
		else {
			lbTime.text = "00:" + t.ToString("00");
		}
	}
	public void ShowPanel(Stickman s)
	{
		watchingVideo = false;
		showing = true;
		panel.SetActive(true);
		openTime = Time.time;
		this.s = s;

		foreach(Stickman a in GameplayController.instance.players)
		{
			a.movement.Freeze();
		}
		GameplayController.instance.CancelInvoke("CountGameTime");
	}
	public void ForceHide()
	{
		foreach(Stickman a in GameplayController.instance.players)
		{
			a.movement.DeFreeze();
		}

		s.TakeDamage(null,999, s.listStickmanPart[0]);
		HidePanel(false);
		lbTime.text = "00:00";
	}
	public void HidePanel(bool count)
	{
		showing = false;
		panel.SetActive(false);

		if(count == true)
			GameplayController.instance.StartCount();
		
		GameplayController.instance.StartGameTime();
	}
	void Respawn()
	{
		s.Heal();
		HidePanel(true);
	}
	public void RespawnWithCoin()
	{
		// With too few coins nothing happens, and the countdown keeps running.
		if(GameData.instance.Coin >= RespawnPrice)
		{
			GameData.instance.Coin -= RespawnPrice;
			Respawn();
		}
	}
	public void RespawnWithVideo()
	{
		UnityEngine.Events.UnityEvent onSuccessEvent = new UnityEngine.Events.UnityEvent();
		onSuccessEvent.AddListener(callsucessrespawnvideo);
		ShowAdmob.Instance.ShowAd(onSuccessEvent);
	}
	public void callsucessrespawnvideo()
	{
		watchingVideo = true;
		Respawn();
	}
}
