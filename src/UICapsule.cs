using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent(typeof(UICapsuleHashIDs))]
public class UICapsule : MonoBehaviour
{
	Animator animator;

	public Material material;
	public float speed = 1f;

	void Awake()
	{
		animator = GetComponent<Animator>();
	}

	void OnEnable()// when starting up the animation
	{
		animator.speed = speed;

		// With no CapsuleController, the material keeps whatever colour it already had.
		if (CapsuleController.Instance) {

			// a random colour 
			int randomId = Random.Range(0, CapsuleController.Instance.randomColors.Length);
			material.color = CapsuleController.Instance.randomColors[randomId];
		}
		
	}
    //show the ui from the animation
    public void ShowUICapsule() {
		CapsuleController.Instance.ShowCapsuleUIGO();        
    }
    //hide the ui from the animation
    public void HideUICapsule() {
        CapsuleController.Instance.HideCapsuleUIGO();
    }
}
