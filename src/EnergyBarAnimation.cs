/*
 * Plays one energy bar's animations by pulsing Animator bools that LateUpdate clears each frame,
 * and it shows or hides the bar's sprite. The id places the bar in EnergyBarsController's lookups.
 */
using UnityEngine;

[RequireComponent (typeof (EnergyBarHashIDs))]
public class EnergyBarAnimation : MonoBehaviour
{
	public int id;

	private UISprite _sprite;
	public UISprite Sprite {get { return _sprite; } }
	
	private Animator animator;
	private EnergyBarHashIDs hash;

	void Awake()
	{
		animator = GetComponent<Animator>();
		hash = GetComponent<EnergyBarHashIDs>();
		_sprite = GetComponent<UISprite>();
	}
	
	public void PlayIdleAnim(){
		animator.SetBool(hash.barResetBool, true);
		_sprite.enabled = true;
	}

	public void PlayFallDownAnim(){
		animator.SetBool(hash.barFallDownBool, true);
		_sprite.enabled = true;
	}

	public void RemoveBar(){
		_sprite.enabled = false;
	}


	// Reset all callback helper booleans
	void LateUpdate()
	{
		// Clearing after every frame makes each Play call a one-frame pulse that the Animator
		// picks up once.
		animator.SetBool(hash.barResetBool, false);
		animator.SetBool(hash.barFallDownBool, false);
	}
}
