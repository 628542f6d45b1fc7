/*
 * Turns the animator state paths and parameter names that fighters use into integer hashes once,
 * in Awake, and keeps them in public fields so other components can pass ints to the Animator
 * instead of strings. Until this component's Awake has run, every field reads zero.
 */
using UnityEngine;

public class FighterHashIDs : MonoBehaviour 
{
	public int idleState;
	public int fallBackState;
	public int deathState;
	public int moveForwardState;
	public int tauntState;
	public int specialAttackBTState;
	public int comboAttackBTState;
	
	public int deathBool;
	public int hitBool;
	public int fallBackBool;
	public int moveForwardBool;
	public int moveForwardToIdleBool;
	public int slideOutBool;
	public int slideInBool;
	public int winnerBool;
	public int looserBool;
	public int tauntBool;
	public int specialAttackBool;
	public int comboAttackBool;
	public int fillerActionBool;
	public int fillerReactionBool;
	
	public int tauntTypeFloat;
	public int specialAttackTypeFloat;
	public int comboAttackTypeFloat;
	public int fillerActionTypeFloat;
	public int fillerReactionTypeFloat;
	
	void Awake () 
    {
		// State hashes are built from a full path of layer or sub state machine plus state name,
		// so they only match a full-path state hash; renaming a layer, sub state machine or state
		// in the controller silently stops the comparison from matching.
		idleState = Animator.StringToHash("Base Layer.idle");
		fallBackState = Animator.StringToHash("Base Layer.fallBack");
		deathState = Animator.StringToHash("Base Layer.death");
		moveForwardState = Animator.StringToHash("Base Layer.moveForward");
		// These three states live inside sub state machines rather than on Base Layer, so their
		// path starts with the sub state machine's name.
		tauntState = Animator.StringToHash("SMTaunt.TauntBT");
		specialAttackBTState = Animator.StringToHash("SMSpecialAttack.SpecialAttackBT");
		comboAttackBTState = Animator.StringToHash("SMComboAttack.ComboAttackBT");
		
		// Parameter hashes use the bare parameter name, which must match the controller's
		// parameter exactly, including case, or the hash refers to no parameter.
		deathBool = Animator.StringToHash("Death");
		hitBool = Animator.StringToHash("Hit");
		fallBackBool = Animator.StringToHash("FallBack");
		moveForwardBool = Animator.StringToHash("MoveForward");
		moveForwardToIdleBool = Animator.StringToHash("MoveForwardToIdle");
		slideOutBool = Animator.StringToHash("SlideOut");
		slideInBool = Animator.StringToHash("SlideIn");
		winnerBool = Animator.StringToHash("Winner");
		looserBool = Animator.StringToHash("Looser");
		tauntBool = Animator.StringToHash("Taunt");
		specialAttackBool = Animator.StringToHash("SpecialAttack");
		comboAttackBool = Animator.StringToHash("ComboAttack");
		fillerActionBool = Animator.StringToHash("FillerAction");
		fillerReactionBool = Animator.StringToHash("FillerReaction");

		tauntTypeFloat = Animator.StringToHash("TauntType");
		specialAttackTypeFloat = Animator.StringToHash("SpecialAttackType");
		comboAttackTypeFloat = Animator.StringToHash("ComboAttackType");
		fillerActionTypeFloat = Animator.StringToHash("FillerActionType");
		fillerReactionTypeFloat = Animator.StringToHash("FillerReactionType");
	}
}
