/*
 * Base for the timing drawers. Subclasses draw their zones, hit-test a marker and report how many
 * size variations they hold. The base picks the current variation from the player's good or
 * perfect hit count. It caps the variation count by progression, gives a shrink factor by
 * difficulty, and holds back the first draw until saved prefs are loaded.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public abstract class PieDrawerBase : MonoBehaviour
{
	public abstract void UpdatePieTextures();

	public abstract Const.PieTimingState GetPieTimingState(Transform t);

	public abstract ObscuredInt GetNumVariations();

	private bool bNeedsRefresh = false;
	public bool testCurrentIdInEditor;
	public Const.Difficulty testDifInEditor;

	public int overrideCurrentId;

	private float _tappedValue;
	// the scale on which the angle or position on the pie should be projected
	public float TappedValue { get { return _tappedValue; } set { _tappedValue = value; } }

	public ObscuredInt CapNumVariations(ObscuredInt numVariations)
	{
		if (GlobalVars.Instance)
		{
			// Before round 2 at most 3 variations are used, before round 4 at most 4, and before
			// round 10 at most 5. From round 10 on there is no cap.
			if (GlobalVars.Instance.ProgressionReachedRound < 2)
				numVariations = Mathf.Clamp((int)numVariations, 0, 3);
			else if (GlobalVars.Instance.ProgressionReachedRound < 4)
				numVariations = Mathf.Clamp((int)numVariations, 0, 4);
			else if (GlobalVars.Instance.ProgressionReachedRound < 10)
				numVariations = Mathf.Clamp((int)numVariations, 0, 5);
		}

		return numVariations;
	}

	// Shrink play area's factor
	public ObscuredFloat GetDifficultyShrinkFactor()
	{
		ObscuredFloat factor = 1f;

		// Difficulties not listed here keep the factor of 1.
		switch (GlobalVars.Instance.Difficulty)
		{
			case Const.Difficulty.SureWin:
			case Const.Difficulty.Easy:
				break;

			case Const.Difficulty.Medium:
			case Const.Difficulty.SureLose:
				factor = 0.9f;
				break;

			case Const.Difficulty.Hard:
				factor = 0.8f;
				break;

			case Const.Difficulty.Extreme:
				factor = 0.7f;
				break;
		}

		return factor;
	}

	// Cannot exceed num variations size
	protected int CurrentId
	{
		get
		{
			ObscuredInt pieAreaId = 0;
			if (TimingMechanicMgr.Instance)
			{
				pieAreaId = TimingMechanicMgr.Instance.NumGoodOrPerfectHits;
			}

			ObscuredInt rankReachedId = 0;
			// Past round 6, except in the circle and bar timing rounds, the easiest variation 0 is
			// skipped.
			if (GlobalVars.Instance && GlobalVars.Instance.ReachedRoundId >= 6 && GlobalVars.Instance.ProgressionReachedRound != (int)Const.ProgressionRound_Timing_Circles && GlobalVars.Instance.ProgressionReachedRound != (int)Const.ProgressionRound_Timing_Bar )
				rankReachedId = 1;

			// For example, 7 hits with 5 variations gives id 4, and 0 hits with the minimum raised
			// to 1 gives id 1.
			pieAreaId = Mathf.Clamp((int)pieAreaId, (int)rankReachedId, (int)GetNumVariations() - 1);

			// The editor override replaces the clamped id, so it can point past the array.
			if (testCurrentIdInEditor)
				pieAreaId = overrideCurrentId;

			return pieAreaId;
		}
	}

	private void OnEnable()
	{
		bNeedsRefresh = true;
	}

	private void Update()
	{
		if (Game.Instance && Game.Instance.paused)
			return;

		// Sizes depend on GlobalVars difficulty and progression, so the draw waits until prefs are
		// loaded. The flag stays set and the check repeats each frame until then.
		if (bNeedsRefresh && GlobalVars.Instance && GlobalVars.Instance.LoadedPlayerPrefs)
		{
			Refresh();
		}

		// In editor test mode the drawer redraws every frame, so changes to the override show at
		// once.
		if (testCurrentIdInEditor)
		{
			UpdatePieTextures();
		}
	}

	void Refresh()
	{
		bNeedsRefresh = false;
		UpdatePieTextures();
	}
}
