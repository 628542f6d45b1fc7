/*
 * Stores a pie timing state that starts as Miss on Awake and is overwritten by SetStage;
 * TimingState exposes it read-only.
 */
using UnityEngine;


	public class PieButtonStage : MonoBehaviour
	{
		public Const.PieTimingState TimingState { get { return _timingState; } }

		private Const.PieTimingState _timingState;

		// Use this for initialization
		private void Awake()
		{
			_timingState = Const.PieTimingState.Miss;
		}

		public void SetStage(Const.PieTimingState timingState)
		{
			_timingState = timingState;
		}
	}
