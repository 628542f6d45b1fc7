/*
 * Circle marker whose scale ping-pongs between the two circleMarkerScale bounds while active,
 * faster as rounds progress. When deactivated, it snaps to the pie drawer's tapped value.
 */
using UnityEngine;

public class UIPieMarkerScaler : UIPieMarkerBase
{
    float lastFrameValue;
    PieCircleScaler _circleScaler;
	public Vector2 speedRange = new Vector2(1.2f, 2.0f);
    public Vector2 circleMarkerScale = new Vector2(0.35f, 1.0f);

    public PieCircleScaler CircleScaler
    {
        get
        {
            if (_circleScaler == null)
            {
                _circleScaler = GetComponent<PieCircleScaler>();
            }
            return _circleScaler;
        }
    }

    void Awake()
    {
        pieDrawer = GetComponentInParent<PieDrawerBase>();
    }

    public override void SetAtRandom()
    {
        // A random start time offsets the wave, and applying it at once places the marker before
        // its first frame.
        _timer = Random.Range(0.0f, 1.0f);
        UpdateMarker();

        base.SetAtRandom();
    }

    void Update()
    {
        if (Game.Instance.paused)
        {
            return;
        }

        if (bActive && Time.timeScale > float.Epsilon)
        {
            bOverrideMarker = true;
            UpdateMarker();
        }

        if (!bActive && bOverrideMarker)
        {
            bOverrideMarker = false;
            CircleScaler.Scale = pieDrawer.TappedValue;
        }
    }

    void UpdateMarker()
    {
        _timer += Time.unscaledDeltaTime;
        float waveSpeed = Mathf.Lerp(speedRange.x, speedRange.y, GlobalVars.Instance.GetRoundsProgress());
        // PingPong over real time. For example, a timer of 0.75 s at speed 2 gives 1.5, which
        // folds back to 0.5, so with the default bounds the scale is 0.675.
        float markerAnimT = Mathf.PingPong(_timer * waveSpeed, 1.0f);
        CircleScaler.Scale = Mathf.Lerp(circleMarkerScale.x, circleMarkerScale.y, markerAnimT);
    }
}
