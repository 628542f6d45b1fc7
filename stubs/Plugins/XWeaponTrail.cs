// Stand-in for the Xft weapon trail renderer (Xft): keeps whether the trail is on.
using UnityEngine;

namespace Xft
{
	public class XWeaponTrail : MonoBehaviour
	{
		bool activated;

		public bool Activated { get { return activated; } }

		public void Init(GameObject owner)
		{
			activated = false;
		}

		public void Activate()
		{
			activated = true;
		}

		public void Deactivate()
		{
			activated = false;
		}
	}
}
