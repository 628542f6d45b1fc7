/*
 * Needle that spins around the pie while active, faster as rounds progress. When deactivated, it
 * snaps to the angle the pie drawer reports as tapped.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIPieMarkerRotator : UIPieMarkerBase
{
	/// <summary>
	/// Degrees per second at zero and at full progress. Both are negative, so the sign chosen in
	/// SetAtRandom decides which way the needle turns.
	/// </summary>
	public Vector2 speedRange = new Vector2(-500, -690);

    float rotationDir = 1;

    void Awake()
    {
        pieDrawer = GetComponentInParent<PieDrawerBase>();
    }

    public override void SetAtRandom()
	{
		Vector3 euler = Vector3.zero;
		euler.z = Random.Range(0.0f, 360.0f);
		Quaternion quat = transform.rotation;
		quat.eulerAngles = euler;
		transform.rotation = quat;

        int dirChance = Random.Range(0, 2);
        if (dirChance == 0)
        {
            rotationDir = -1.0f;
        }
        else
        {
            rotationDir = 1.0f;
        }

        base.SetAtRandom();
    }
	
	void Update()
    {

        if (Game.Instance && Game.Instance.paused)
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
            Vector3 euler = Vector3.zero;
            euler.z = pieDrawer.TappedValue;
            Quaternion quat = transform.rotation;
            quat.eulerAngles = euler;
            transform.rotation = quat;
        }
	}

    void UpdateMarker()
    {
        ObscuredFloat progress = GlobalVars.Instance ? GlobalVars.Instance.GetRoundsProgress() : (ObscuredFloat)0.0f;
        ObscuredFloat rotationSpeed = Mathf.Lerp(rotationDir * speedRange.x, rotationDir * speedRange.y, progress);

        // Dividing by timeScale cancels slow motion and gives real-time speed. For example, at
        // -500 with rotationDir 1, a 0.01 s real frame turns the needle by -5 degrees.
        transform.Rotate(Vector3.forward, rotationSpeed * Time.deltaTime / Time.timeScale);
    }
}
