using UnityEngine;

/// <summary>
/// When placed on a collider can detect clicks, and center the dragged panel containing this object around the control's center.
/// </summary>
public class UICenterOnClickRestricted : MonoBehaviour
{
    public void OnClick()
    {
        // Find the scroll view that contains this object
        UIPanel scrollView = NGUITools.FindInParents<UIPanel>(gameObject);

        // Does nothing unless the panel clips, since only a clipped panel scrolls.
        if (scrollView != null && scrollView.clipping != UIDrawCall.Clipping.None)
        {
            // Figure out the difference between the panel's center and the collider's center in local coordinates
            Transform t = scrollView.cachedTransform;

            // Clip region
            Vector4 cr = scrollView.finalClipRegion;

            Vector3 objectCenterPosInLocalPanelCoord = transform.localPosition;

            Bounds panelBounds = NGUIMath.CalculateRelativeWidgetBounds(t);

            // A box the size of the clip region, centred on this node, is the view as it would be
            // after centring.
            Bounds panelBoundsBeforeMove = new Bounds(objectCenterPosInLocalPanelCoord, new Vector3(cr.z, cr.w));

            // Determine the difference between the edge of the scroll view and the theoretical position of the clicked object
            Vector2 deltaPos = NGUIMath.ConstrainRect(panelBoundsBeforeMove.min, panelBoundsBeforeMove.max, panelBounds.min, panelBounds.max);

            // fix diagonal movement by resetting unnecessary axes
            Vector3 aroundCenterObjectPos = new Vector3(deltaPos.x, deltaPos.y, 0f);
            Vector3 objectCenteredPosAfterNudge = objectCenterPosInLocalPanelCoord + aroundCenterObjectPos;

            // Axes the scroll view cannot move on keep the panel's current position, so the spring
            // moves along the allowed axis only.
            if (!scrollView.GetComponent<UIScrollView>().canMoveHorizontally)
                objectCenteredPosAfterNudge.x = -(scrollView.cachedTransform.localPosition.x);

            if (!scrollView.GetComponent<UIScrollView>().canMoveVertically)
                objectCenteredPosAfterNudge.y = -(scrollView.cachedTransform.localPosition.y);

            // The panel moves opposite to the target position so the node ends up centred; 8 is
            // the spring strength.
            SpringPanel.Begin(scrollView.cachedGameObject, -objectCenteredPosAfterNudge, 8.0f);
        }
    }
}
