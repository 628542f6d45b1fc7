/*
 * Adds torque to the Rigidbody on every physics step as a direct change in angular velocity,
 * ignoring mass. The spin keeps growing until the Rigidbody's limits stop it.
 */
using UnityEngine;

public class Rotator : MonoBehaviour
{
    #region vars

    public Vector3 torque = new Vector3();
    private Rigidbody myRigidbody;

    #endregion


    void Awake()
    {
        myRigidbody = GetComponent<Rigidbody>();
    }

	void FixedUpdate()
	{
        myRigidbody.AddTorque(torque, ForceMode.VelocityChange);
	}
}
