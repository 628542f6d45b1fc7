/*
 * Sets a transform and every descendant, depth first, to the layer with the given name.
 */
using UnityEngine;

public static class Utils
{
    public static void ChangeLayersRecursively(Transform trans, string name)
    {
        trans.gameObject.layer = LayerMask.NameToLayer(name);
        foreach (Transform child in trans)
        {
            ChangeLayersRecursively(child, name);
        }
    }
}
