/*
 * Each frame enables only the controller's page sprite whose index equals the selected page id; an
 * id outside the array leaves every sprite disabled.
 */
using UnityEngine;

public class UIPageIndicator : MonoBehaviour
{
    void Update()
    {
        int selectedPageId = EventSelectController.Instance.GetSelectedPageId();

        for (int i = 0; i < EventSelectController.Instance.PagesSprite.Length; ++i)
        {
            if (i == selectedPageId)
                EventSelectController.Instance.PagesSprite[i].enabled = true;
            else
                EventSelectController.Instance.PagesSprite[i].enabled = false;
        }
    }
}
