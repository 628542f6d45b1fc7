/*
 * Flashes a shield mesh: ShowFx starts a brightness of 2 and/or an outline alpha of 0.5, each with
 * a target of 0, and Update eases them down with unscaled time. The renderer stays enabled while a
 * value is above 0.1 and is disabled once the fade ends.
 */
using UnityEngine;

public class ShieldController : MonoBehaviour 
{
	public Light shieldLight;
	public MeshRenderer meshRenderer;
	private float _brightness;
	private float _targetBrightness;
	private float _alpha;
	private float _targetAlpha;
	public bool useBrightness;
	public bool useOutline;
	public float speedFactor = 10f;
	private bool HideOnAwake = true;

	void Awake()
	{
		if(HideOnAwake) HideFx();
	}

	void Update () 
	{
		UpdateShaderParams();
	}

	public void ShowFx()
	{
		if(useBrightness)
		{
			_targetBrightness = 0f;
			_brightness = 2f;
			meshRenderer.material.SetFloat("_Brightness", _brightness);
		}

		if(useOutline)
		{
			_targetAlpha = 0f;
			_alpha = 0.5f;
			SetAlpha(_alpha);
		}
	}

	public void HideFx()
	{
		if(useBrightness)
		{
			_targetBrightness = 0f;
			_brightness = 0f;
			meshRenderer.material.SetFloat("_Brightness", _brightness);
		}

		if(useOutline)
		{
			_targetAlpha = 0f;
			// With value and target both zero, Update makes no further changes, so the renderer's
			// enabled state stays as it was.
			_alpha = 0f;
			SetAlpha(_alpha);
		}
	}
	
	void UpdateShaderParams()
	{
		if(useBrightness)
		{
			//UpdateBrightness

			if(_brightness != _targetBrightness)
			{
				if(_brightness > 0.1f)
				{
					// With speedFactor 10 and a 0.02 s frame each step closes 20%: 2, 1.6, 1.28
					// and so on. Lerp never reaches 0, so the 0.1 cut-off ends the flash.
					_brightness = Mathf.Lerp(_brightness, _targetBrightness, Time.unscaledDeltaTime * speedFactor);
					meshRenderer.material.SetFloat("_Brightness", _brightness);
					if(!meshRenderer.enabled)meshRenderer.enabled = true;
				}else
				{
					if(meshRenderer.enabled)meshRenderer.enabled = false;
				}
			}
		}

		if(useOutline)
		{
			//update alpha

			if(_alpha != _targetAlpha)
			{
				if(_alpha > 0.1f)
				{
					_alpha = Mathf.Lerp(_alpha, _targetAlpha, Time.unscaledDeltaTime * speedFactor);
					SetAlpha(_alpha);
					if(!meshRenderer.enabled)meshRenderer.enabled = true;
				}else if(!useBrightness || _brightness <= 0.1f)
				{
					if(meshRenderer.enabled)meshRenderer.enabled = false;
				}
			}
		}
	}

	void SetAlpha(float alpha)
	{
		// Reading material gives this renderer its own material instance; alpha is written to both
		// the main and the outline colour.
		Color col = meshRenderer.material.GetColor("_Color");
		col.a = alpha;
		meshRenderer.material.SetColor("_Color", col);

		col = meshRenderer.material.GetColor("_OutlineColor");
		col.a = alpha;
		meshRenderer.material.SetColor("_OutlineColor", col);
	}
}
