// Stand-in for the Xft weapon trail renderer (Xft): the game switches the trail on and off; nothing is drawn.
using UnityEngine;

namespace Xft
{
	public class XWeaponTrail : MonoBehaviour
	{
		public void Init(GameObject owner) { }

		public void Activate() { }

		public void Deactivate() { }
	}
}
