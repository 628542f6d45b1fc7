// Stand-in for Unity's Rigidbody and ForceMode (UnityEngine): the velocity kept as a value (unit mass), no simulation.
namespace UnityEngine
{
	public enum ForceMode { Impulse, VelocityChange }

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }

		public void AddTorque(Vector3 torque, ForceMode mode) { }
	}
}
