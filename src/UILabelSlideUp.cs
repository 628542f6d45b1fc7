/*
 * Floating pickup text. The label stays hidden until OverridenPos assigns a world position. On its
 * first LateUpdate it maps that point from the main camera's view into the dialog UI camera's
 * space. Over duration seconds it then moves toward a random target height while fading out.
 */
using UnityEngine;

public class UILabelSlideUp : MonoBehaviour 
{
	UILabel label;
	public float duration = 1.5f;
	float timer;
	float targetY;

	public Vector2 targetYRange = new Vector2(-0.05f, -0.2f);
	bool init = false;
	
	Vector3 _overridenPos = Vector3.zero;
	public Vector3 OverridenPos
	{   get{return _overridenPos;} 
		set
		{
			_overridenPos = value;
			// Assigning the position is what reveals the label that OnEnable hid.
			label.enabled = true;
		}
	}

	void CheckForInvalidPos()
	{
		if(_overridenPos == Vector3.zero)
		{
			Debug.LogError("UILabelSlideUp> pos has not been set yet by Drop class...");
		}
	}

	void Awake()
	{
		label = GetComponent<UILabel>();

		targetY = Random.Range(targetYRange.x, targetYRange.y);
	}
	
	void OnEnable()
	{
		label.enabled = false;
	}
	
	void LateUpdate() 
	{
		if(init == false)
		{
			Camera cuiCam;
			if(DialogController.Instance)
				cuiCam = DialogController.Instance.transform.parent.GetComponentInChildren<Camera>();
			else
				cuiCam = null;

			if(cuiCam)
			{
				Vector3 viewportPos = Camera.main.WorldToViewportPoint(_overridenPos);
				Vector3 newPos = cuiCam.ViewportToWorldPoint(viewportPos);
				newPos = new Vector3(newPos.x, newPos.y, 0);
				transform.position = newPos;
			}

			// If no UI camera is found, the label keeps its own position but still animates.
			init = true;
		}
		if(init == true)
		{
			timer += Time.deltaTime;
			float lerp = timer / duration;
			lerp = Mathf.Clamp01(lerp);
			
			//setting up the pos
			Vector3 pos = transform.position;
			// Each frame the lerp starts from the current y, so the move slows as the label nears
			// targetY. At half the duration, lerp is 0.5: that frame closes half the remaining
			// gap, and alpha is 0.5.
			pos.y = Mathf.Lerp(pos.y,targetY, lerp);
			transform.position = pos;
			
			// setting up the alpha
			Color c = label.color;
			float alpha = Mathf.Lerp(1,0, lerp);
			alpha = Mathf.Clamp01(alpha);
			c.a = alpha ;
			label.color = c;
		}
	}
}
