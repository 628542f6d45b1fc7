/*
 * Marks a page object with an Inspector-set integer page number.
 */
using UnityEngine;

public class UIEventSelectPage : MonoBehaviour
{
    #region MEMBER VARIABLES

    public int pageId;
    #endregion //MEMBER VARIABLES
}
