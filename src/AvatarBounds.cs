/*
 * Each frame, rebuilds an axis-aligned world box that encloses this object's transform and every
 * Renderer found beneath it in Awake, and exposes that box and the transform position through
 * read-only properties. Update walks the array cached in Awake, so renderers added later are not
 * included. The corner and drawing helpers turn a box into eight corners and twelve debug lines.
 */
using System;
using UnityEngine;

public class AvatarBounds : MonoBehaviour
{
    private UnityEngine.Object[] renderers;
    private Vector3 center;
    private Bounds goBounds;

    private Vector3 topFrontLeft;
    private Vector3 topFrontRight;
    private Vector3 topBackLeft;
    private Vector3 topBackRight;
    
    private Vector3 bottomFrontLeft;
    private Vector3 bottomFrontRight;
    private Vector3 bottomBackLeft;
    private Vector3 bottomBackRight;

    public bool showDebugBox = true;
    
    public Vector3 Center
    {
        get { return center; }
    }

    public Bounds GOBounds
    {
        get { return goBounds; }
    }
    

    private void Awake()
    {
        renderers = GetComponentsInChildren(typeof(Renderer));
    }

    private Bounds UpdateBounds()
    {
        center = transform.position;
        // The seed box is centred on the position with size equal to localScale, so the result
        // always contains it even with no renderers: scale (2,2,2) at the origin spans (-1,-1,-1)
        // to (1,1,1).
        goBounds = new Bounds(transform.position, transform.localScale);

        
   
        for (int i = 0; i < renderers.Length; i++)
        {
            // The cast holds because Awake asked only for Renderer components; Encapsulate grows
            // the box to cover each renderer's world bounds.
            goBounds.Encapsulate((renderers[i] as Renderer).bounds);
        }
        
        return goBounds;
    }

    private void Update()
    {
        UpdateBounds();
    }

    // Use this for initialization
    private void Start()
    {
    }

    private void UpdateCorners(Bounds bounds)
    {
        // Top is +y, front is +z and right is +x from the centre: centre (0,0,0) with extents
        // (1,2,3) gives topFrontLeft (-1,2,3) and bottomBackRight (1,-2,-3).
        topFrontRight = bounds.center + bounds.extents;
        topFrontLeft = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1, 1, 1));
        topBackRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(1, 1, -1));
        topBackLeft = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1, 1, -1));

        bottomFrontRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(1, -1, 1));
        bottomFrontLeft = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1, -1, 1));
        bottomBackRight = bounds.center + Vector3.Scale(bounds.extents, new Vector3(1, -1, -1));
        bottomBackLeft = bounds.center + Vector3.Scale(bounds.extents, new Vector3(-1, -1, -1));
    }
    private void DrawBox(Bounds bounds)
    {
        UpdateCorners(bounds);

        // Twelve edges: four along x, four along z and four along y, each drawn in white for a
        // single frame.
        Debug.DrawLine(topFrontLeft, topFrontRight);
        Debug.DrawLine(bottomFrontLeft, bottomFrontRight);
        Debug.DrawLine(topBackLeft, topBackRight);
        Debug.DrawLine(bottomBackLeft, bottomBackRight);

        Debug.DrawLine(topFrontLeft, topBackLeft);
        Debug.DrawLine(topFrontRight, topBackRight);
        Debug.DrawLine(bottomFrontLeft, bottomBackLeft);
        Debug.DrawLine(bottomFrontRight, bottomBackRight);

        Debug.DrawLine(topFrontLeft, bottomFrontLeft);
        Debug.DrawLine(topFrontRight, bottomFrontRight);
        Debug.DrawLine(topBackLeft, bottomBackLeft);
        Debug.DrawLine(topBackRight, bottomBackRight);
    }

    private void DrawCenter(Vector3 center)
    {
        // Two red lines of length 2 along x and y through the point; the parameter hides the
        // center field.
        Debug.DrawLine(center - Vector3.right, center + Vector3.right, Color.red);
        Debug.DrawLine(center - Vector3.up, center + Vector3.up, Color.red);
    }
}
