/*
 * Pairs an upgrade part with a bone name string.
 */
using UnityEngine;

public class UpgradePartHelper : MonoBehaviour
{
	public Const.UpgradePart upgradePart;
	public string bone;
}
