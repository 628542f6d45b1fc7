using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

/*
	Script Based from http://unity3d.com/learn/tutorials/modules/beginner/live-training-archive/animators-and-mecanim

	You'll need to change the Animator's controller to whatever name you call yours.
*/

// hot spot animator class
[RequireComponent(typeof(CapsuleMachineHashIDs))]

// CapsuleMachine
// This script controls the capsule machine "vending" display said animation

// this class controls the capsule machine "vending" display said animation
public class CapsuleMachine : MonoBehaviour {

	//the hotspot animator component
	private Animator animator;

	//the idle/spin hash ids component
	private CapsuleMachineHashIDs hash;

	//get a global ray so we don't instantiate one on update
	private Ray ray;

	//get a global raycast hit so we don't instantiate one on update
	private RaycastHit hit;

	//is spinning?
	private bool bIsSpinning;

	//animation speed
	public float animationSpeed = 3f;

	// number of spins of the capsule machine
	public ObscuredInt NumSpins { get { return GlobalVars.Instance.CapsuleMachineNumSpins; } set { GlobalVars.Instance.CapsuleMachineNumSpins = value;} }

	//is currently spinning
	public bool IsSpinning { get { return bIsSpinning; } }

	#region singleton class: CapsuleMachine
	//the instance
	private static CapsuleMachine _instance;

	//get instance
	public static CapsuleMachine Instance { get { return _instance; } }

	//awake
	void Awake() 
	{
		// Awake sets the instance and runs before OnEnable, which calls ResetVars and uses the
		// animator.
		_instance = this;

		//get references
		animator = GetComponent<Animator>();
		hash = GetComponent<CapsuleMachineHashIDs>();
	}
	#endregion

	#region script lifecycle
	//reseting vars such as bIsSpinning to default value false
	private void ResetVars()
	{
		//not spinning!
		bIsSpinning = false;

		//Idle state
		PlayAnimationIdle();
	}

	//on enable
	void OnEnable ()
	{
		//let's resetVars
		ResetVars();
	}

	//mouse is raytraced here
	void Update()
	{
		//make sure animation speed is what we want
		animator.speed = animationSpeed;

		// If the mouse is clicked.
		if(Input.GetButtonDown("Fire1"))
		{
			// Create a Ray from the main camera into the screen at the mouse's position
			ScreenMouseRay();
		}
	}
	#endregion

	#region raytrace methods
	//send ray from main camera
	private void ScreenMouseRay()
	{
		//shoot ray
		ray = Camera.main.ScreenPointToRay(Input.mousePosition);

		//whether it hit something
		if(Physics.Raycast(ray, out hit))
		{
			// Identify a hotspot and play an appropriate animation.
			if(hit.collider.tag == "Vending")
			{
				//spin the attractor
				Spin();
			}
		}
	}
	#endregion

	#region UI
	//spin button clicked
	public void Spin()
	{
		//it's locked! show the openclose again
		if (GlobalVars.Instance.CapsuleMachineLocked)
		{
			//hide item container
			CapsuleController.Instance.HideItemContainerUI();

			//show we are open close (give clue)
			CapsuleController.Instance.ShowOpenClosedPopup();
			
			return;
		}
		
		// While the open/closed popup is visible, spins are ignored until it is dismissed.
		if (CapsuleController.Instance.IsShowingOpenClosePopup)
		{
			return;
		}
		
		//if we are spinning, do not display feedback!
		if (bIsSpinning)
		{
		    return;
		}

		//close text tap
		TextBoxMgr.Instance.DestroyTextBox(Const.TextBoxType.CapsuleMachine);

		//do we have enough coins?
		if (GlobalVars.Instance.GetCurrency(Const.CurrencyType.Coins) >= (int)CapsuleController.Instance.costCoins[NumSpins])
		{
			//we are spinning!
			bIsSpinning = true;
			
			//debit cost of spin
			GlobalVars.Instance.DebitBalance(Const.CurrencyType.Coins, (int)CapsuleController.Instance.costCoins[NumSpins]);
			
			//hide item container
			CapsuleController.Instance.HideItemContainerUI();
			
			//vend the capsule animation
			PlayAnimationSpin();
		}
		else  //not enough coins, show strip
		{
			EnergyBannerListener.Instance.OnNotEnoughCoins();
			
			//don't vend the machine!
			return;
		}    
		
		//increment global number of spins for capsule
		NumSpins++;
		// The global count never resets here, unlike NumSpins, so the fixed early prizes in
		// GetRandomItemType happen only once.
		GlobalVars.Instance.CapsuleMachineNumSpinsGlobal++;
		
		//when number of spins exceed amount, lock the capsule machine 
		if ((NumSpins) >= Const.CapsuleMachineMaxSpins)
		{
			//add notification for reopening capsule machine
			BOTNotifications.AddNotificationCapsuleReopen(Const.CapsuleMachineWaitTime);
			
			//lock capsule machine!
			GlobalVars.Instance.CapsuleMachineLocked = true;
			
			return;
		}  
	}

	//delayed re enable
	IEnumerator DelayedReEnable()
	{
		// Keeps bIsSpinning true for 0.5 seconds after the prize appears, so a quick tap cannot
		// start another spin during the reveal.
		yield return new WaitForSeconds(0.5f);

		//after animation finished, we are NOT spinning anymore, hence feedback is shown!
		bIsSpinning = false;
	}

	//on animation finished (called from the state machine behaviour)
	public void OnSpinFinished()
	{
		//change to reskin itemContainer logic!
		CapsuleController.Instance.ShowItemContainerUI();

		//delayed
		StartCoroutine("DelayedReEnable");
	}
	#endregion

	#region hash id animation methods
	//idle animation
	void PlayAnimationIdle()
	{
		animator.Play(hash.idleState);
	}

	//spin animation
	void PlayAnimationSpin()
	{
		animator.SetBool(hash.spinBool, true);
	}

	//last called per frame, let's deactivate "prevent re enter" mechanism
	void LateUpdate()
	{
		// Clearing the bool every frame after Update turns the spin flag into a one-frame trigger,
		// so the animator does not enter the spin state again.
		animator.SetBool(hash.spinBool, false);
	}
	#endregion
}
