/// <summary>
/// The opponents of one round of the ladder, in fight order.
/// </summary>
[System.Serializable]
public class RoundOpponents
{
	public OpponentInfo[] opponentInfoArray;
}
