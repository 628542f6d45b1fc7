/*
 * Each frame, moves projectedToLine to the point that Math3D.ProjectPointOnLineSegment returns for
 * pointA, pointB and pointInSpace.
 */
using UnityEngine;

public class ProjectToLine : MonoBehaviour
{
	public Transform pointA;
	public Transform pointB;
	
	public Transform pointInSpace;
	public Transform projectedToLine;
	
	void Update () 
	{
		Vector3 pic = pointInSpace.transform.position;
		Vector3 pop = Math3D.ProjectPointOnLineSegment(pointA.transform.position, pointB.transform.position, pic);
		projectedToLine.transform.position = pop;
	}
}
