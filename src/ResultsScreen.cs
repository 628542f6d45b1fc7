using UnityEngine;

/// <summary>
/// The fight results panel, under which sit the UILabelStat rows. HudListener.ShowResults activates
/// it (waking it) before Game calls UpdateResults.
/// </summary>
public class ResultsScreen : MonoBehaviour
{
	private static ResultsScreen _instance;
	public static ResultsScreen Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
	}

	/// <summary>
	/// Refreshes every shown row, the Total rows last: Total sums the other rows, credits the coins and
	/// posts the scores, so it runs once per result, after the rows it sums.
	/// </summary>
	public void UpdateResults()
	{
		UILabelStat[] stats = GetComponentsInChildren<UILabelStat>();
		for (int i = 0; i < stats.Length; i++)
		{
			if (stats[i].statType != Const.ResultsStatType.Total)
			{
				stats[i].ManualUpdate();
			}
		}
		for (int i = 0; i < stats.Length; i++)
		{
			if (stats[i].statType == Const.ResultsStatType.Total)
			{
				stats[i].ManualUpdate();
			}
		}
	}
}
