/*
 * Runs the versus intro screen. Each time it is enabled, it picks a player and a rival champion,
 * shows their portraits and names with optional background tints, hides the game container and
 * starts the prelude music. ActivateGame later swaps back to the game. A champion id indexes
 * textures, Const.ChampionNames and the SpecialAttackFiller colors directly, so all three must
 * line up.
 */
using UnityEngine;

public class VSMgr : MonoBehaviour
{
	/// <summary>
	/// Holds one portrait per champion id; it must have at least one entry, since ids are drawn
	/// from and wrapped against its length.
	/// </summary>
	public Texture[] textures;
	
	public int currentPlayer = 0;
	public int currentRival = 0;
	
	public GameObject containerGO;
	
	public UITexture _uiTexturePlayer;
	public UITexture _uiTextureRival;
	
	public UILabel _uiLabelPlayer;
	public UILabel _uiLabelRival;
	
	public UITexture _uiTextureBgPlayer;
	public UITexture _uiTextureBgRival;
	
	public bool useChampionColors;
	
	/// <summary>
	/// Optional; without it, OnEnable skips hiding it and ActivateGame does nothing.
	/// </summary>
	public GameObject gameContainerGO;
	
	#region Singleton
	static VSMgr _instance;
	public static VSMgr Instance
	{
		get
		{
			return _instance;
		}
	}
	#endregion
	
	void Awake()
	{
		// Instance points at whichever VSMgr ran Awake last.
		_instance = this;
	}
	
	void OnEnable () 
	{
		int player, rival;
		
		// If we're running within the level
		if(GlobalVars.Instance)
		{
			// Ladder mode
			player = (int)((GlobalVars.Instance) ? GlobalVars.Instance.GetPlayerChampion() : Const.Champion.Samurai);
			// Inside a level, the player's chosen champion faces the first ladder entry.
			rival = (int)((GlobalVars.Instance) ? GlobalVars.Instance.Ladder.GetChampion(0) : Const.Champion.Samurai);
		}
		else
		{
			// Workshop mode
			player = Random.Range(0, textures.Length);
			// The integer Random.Range excludes its max, so both ids fall in 0 to textures.Length
			// - 1 and may be equal.
			rival = Random.Range(0, textures.Length);
		}
	
		ShowPlayer(player);
		ShowRival(rival);
	
		containerGO.SetActive(true);
		
		if(gameContainerGO)
		{
			gameContainerGO.SetActive(false);
		}
		
		if(MusicMgr.Instance) MusicMgr.Instance.ApplyMusicMode(Const.MusicMode.VSPrelude);
	}
	
	void Update()
	{
	}
	
	void ShowPlayer(int championId)
	{
		currentPlayer = championId;
		_uiTexturePlayer.mainTexture = textures[currentPlayer];
		// MakePixelPerfect sizes the widget to the texture first, which gives ConstraintTexture
		// the native size to scale from.
		_uiTexturePlayer.MakePixelPerfect();
		ConstraintTexture(_uiTexturePlayer);
		_uiLabelPlayer.text = Const.ChampionNames[currentPlayer];
		
		if(useChampionColors && SpecialAttackFiller.Instance)
			_uiTextureBgPlayer.color = SpecialAttackFiller.Instance.Colors[championId].color;
	}
	
	void ShowRival(int championId)
	{
		currentRival = championId;
		_uiTextureRival.mainTexture = textures[currentRival];
		_uiTextureRival.MakePixelPerfect();
		ConstraintTexture(_uiTextureRival);
		_uiLabelRival.text = Const.ChampionNames[currentRival];
		
		if(useChampionColors && SpecialAttackFiller.Instance)
			_uiTextureBgRival.color = SpecialAttackFiller.Instance.Colors[championId].color;
	}
	
	/// <summary>
	/// Caps the height at 200 and keeps the aspect ratio. For example, 300 x 400 gives a ratio of
	/// 0.5 and becomes 150 x 200, with the width truncated to an int. Heights of 200 or less are
	/// left unchanged.
	/// </summary>
	void ConstraintTexture(UITexture uiTexture)
	{
		float width = uiTexture.localSize.x;
        float height = uiTexture.localSize.y;
		
		if(height > 200)
		{
			float ratio = 200.0f / height;
			float widthAdapted = ratio * width;
			
			uiTexture.SetDimensions((int)widthAdapted, 200);
		}
	}
	
	/// <summary>
	/// Wraps to 0 past the last texture: with 4 textures, id 3 becomes 0.
	/// </summary>
	void CycleRival()
	{
		currentRival++;
		if(currentRival >= textures.Length)
		{
			currentRival = 0;
		}
		
		ShowRival(currentRival);
	}
	
	void CyclePlayer()
	{
		currentPlayer++;
		if(currentPlayer >= textures.Length)
		{
			currentPlayer = 0;
		}
		
		ShowPlayer(currentPlayer);
	}
	
	/// <summary>
	/// Swaps the containers and calls Game.Instance.ResetVars only when gameContainerGO is
	/// assigned.
	/// </summary>
	public void ActivateGame()
	{
		if(gameContainerGO)
		{
			containerGO.SetActive(false);
			gameContainerGO.SetActive(true);
			
			Game.Instance.ResetVars();
		}
	}
}
