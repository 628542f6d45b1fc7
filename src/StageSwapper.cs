/*
 * Keeps three sections chained in a ring. Start places section 1 at section 0's pivot and section
 * 2 at section 1's pivot. On each physics step, once the player is more than sectionWidth from the
 * current section, that section moves to the pivot of the section before it in the ring, which is
 * the last in the chain. Then current advances. The indices assume exactly three sections.
 */
using UnityEngine;

public class StageSwapper : MonoBehaviour
{
    #region vars

    [SerializeField]
    private Section[] sections;
    [SerializeField]
    private float sectionWidth = 114;

    private int currentSection;

    #endregion

    #region main loop

    void Start()
    {
        SnapSections();
    }

    void FixedUpdate()
    {
        SwapSections();
    }

    #endregion

    #region private methods

    private void SnapSections()
    {
        sections[1].transform.position = sections[0].pivot.transform.position;
        sections[2].transform.position = sections[1].pivot.transform.position;
    }

    private void SwapSections()
    {
        // Abs makes the distance count in either direction.
        if (Mathf.Abs(MGRunner.Instance.Player.transform.position.x - sections[currentSection].transform.position.x) > sectionWidth)
        {
            int newSectionI = currentSection - 1;
            // For example, when current is 0, section 0 moves to section 2's pivot and current
            // becomes 1.
            if (newSectionI < 0) newSectionI = 2;

            sections[currentSection].transform.position = sections[newSectionI].pivot.transform.position;

            currentSection = (currentSection + 1) % 3;
        }
    }

    #endregion
}
