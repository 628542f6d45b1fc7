/*
 * Each frame, places res along the unit normal of the plane through a, b and pivot, scaled by
 * dist, and draws the vectors used as editor debug lines.
 */
using UnityEngine;

public class CrossProduct : MonoBehaviour
{
	public Transform a;
	public Transform b;
	public Transform pivot;
	public Transform res;
	
	public float dist  = 2;
	
	void Update () 
	{
		res.transform.position = GetNormal(a.transform.position, b.transform.position, pivot.transform.position) * dist;
	}
	
	/// <summary>
	/// Crosses (b - pivot) with (a - pivot), so swapping a and b flips the normal. The result is a
	/// direction only, and Update scales it from the world origin rather than from pivot.
	/// </summary>
	Vector3 GetNormal(Vector3 a, Vector3 b, Vector3 pivot)
	{
		Vector3 A = (b - pivot);
		Vector3 B = (a - pivot);
		Vector3 C = Vector3.Cross(A, B).normalized;
		Debug.DrawLine(pivot, pivot + A, Color.red);
		Debug.DrawLine(pivot, pivot + B, Color.blue);
		Debug.DrawLine(pivot, C * dist, Color.green);
		return C;
	}
}
