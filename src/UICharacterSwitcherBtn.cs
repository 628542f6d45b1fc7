/*
 * Shows one champion's card and highlights it when that champion is the player's. It enables the
 * button only when a switch to it is allowed, and fills a life bar. Refresh sets all of these and
 * is called again by UICharacterSwitcher after the champion changes.
 */
using UnityEngine;

public class UICharacterSwitcherBtn : MonoBehaviour
{
	public Const.Champion champion;
	public int switcherId;
	[SerializeField] private UITexture cardTexture;
	[SerializeField] private Color CurrentPlayerColor = Color.white;
	[SerializeField] private Color OtherPlayerColor = Color.black;
	[SerializeField] private UIProgressBar lifeBar;
	[SerializeField] private UISprite bg;
	[SerializeField] private UISprite bgBottom;
	private UIButton _uiButton;

	private void Awake()
	{
		_uiButton = GetComponent<UIButton>();
	}

	private bool QueuedSwitch()
	{
		// True only while the avatar switcher game is active in the hierarchy and holds a queued
		// switch.
		if (AvatarSwitcherGame.Instance &&
			AvatarSwitcherGame.Instance.gameObject.activeInHierarchy &&
			AvatarSwitcherGame.Instance.queuedSwitchPlayer)
			return true;
		return false;
	}

	public void Refresh()
	{
		if (!GlobalVars.Instance)
			return;

		cardTexture.mainTexture = GlobalVars.Instance.GetTBDataByChampion(champion).cardTexture;
		// Highlight whoever the player is
		var pickedChampion = false;

		Const.Champion playerChampion;
		// The player champion comes from three sources in turn. A queued switch wins, then the
		// live game's player while the game is active, then the stored player choice.
		if (QueuedSwitch())
			playerChampion = AvatarSwitcherGame.Instance.queuedChampionPlayer;
		else
			playerChampion = Game.Instance && Game.Instance.Player && Game.Instance.gameObject.activeInHierarchy ?
				Game.Instance.Player.champion : GlobalVars.Instance.GetPlayerChampion();

		pickedChampion = playerChampion == champion;

		bg.color = pickedChampion ? CurrentPlayerColor : OtherPlayerColor;
		bgBottom.color = pickedChampion ? CurrentPlayerColor : OtherPlayerColor;

		var canSwitchIn = true;
		// While we're versing, can only switch using this button if its time has not passed,
		// OR if we're queuing that character switch
		if (GlobalVars.Instance.OnGame())
			if ((QueuedSwitch() && champion != AvatarSwitcherGame.Instance.queuedChampionPlayer) ||
		    	(Game.Instance && Game.Instance.countdownTimer >= Const.FightTime))
				canSwitchIn = false;

		_uiButton.isEnabled = canSwitchIn;
		RefreshLifeBar();
	}

	private void RefreshLifeBar()
	{
		var value = 1f;

		var championLife = GlobalVars.Instance.GetLifeBar(champion);
		// Life is shown as a fraction of Const.FightersLife. For example, 50 out of 100 fills half
		// the bar.
		value = championLife / Const.FightersLife;

		// Out of game and switcher #0, aka the player
		if (!GlobalVars.Instance.OnGame() && switcherId == 0)
			value = 1;

		lifeBar.value = value;
	}
}
