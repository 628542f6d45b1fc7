/*
 * Spawns one HUD floating text at a time. Show picks the prefab registered for the requested type,
 * parents it under the HUD panel and tracks it, and drops further calls while any tracked object
 * remains. LateUpdate prunes destroyed entries, so a new text can appear once the last one is
 * gone.
 */
using System.Collections.Generic;
using UnityEngine;


public class FloatingTextMgr : MonoBehaviour
{
    /* MEMBER VARIABLES ******************************************************/

    #region MEMBER STATIC VARIABLES    
    static FloatingTextMgr _instance;

    public static FloatingTextMgr Instance { get { return _instance; } }
    #endregion //MEMBER STATIC VARIABLES

    #region MEMBER VARIABLES    
    public List<FloatingTextInfo> floatingTextInfos;
    #endregion //MEMBER VARIABLES

    List<GameObject> ftGOList = new List<GameObject>();

    #region MAIN LOOP FUNCTIONS

    void Awake()
    {
        // The most recently awakened instance becomes the shared one.
        _instance = this;
    }
    #endregion //MAIN LOOP FUNCTIONS
    
    public void Show(Const.HudFloatingTextType type)
    {
        if (GlobalVars.Instance == null || !GlobalVars.Instance.OnGame() || Game.Instance.IsGameOver)
            return;

        if (ftGOList.Count > 0)
            return;

        FloatingTextInfo info = floatingTextInfos.Find(delegate (FloatingTextInfo i) { return i.floatingTextType == type; });

        GameObject floatingTextGO = Instantiate(info.floatingTextPrefab) as GameObject;
        floatingTextGO.transform.parent = HudListener.Instance.hudPanelGO.transform;
        // Reparenting keeps the world scale, so local scale is reset to one relative to the HUD
        // panel.
        floatingTextGO.transform.localScale = Vector3.one;

        ftGOList.Add(floatingTextGO);
    }

    void LateUpdate()
    {
        CheckDestroyed();
    }

    void CheckDestroyed()
    {
        int count = 0;
        for (int i = 0; i < ftGOList.Count; ++i)
        {
            if (ftGOList[i] == null)
            {
                // count always equals i here, so this removes the first destroyed entry and the
                // loop then stops, giving at most one removal per frame.
                ftGOList.RemoveAt(count);
                break;
            }
            count++;
        } 
    }

    public void ForceDestroyAll()
    {
        for (int i = 0; i < ftGOList.Count; ++i)
        {
            if (ftGOList[i] != null)
            {
                Destroy(ftGOList[i]);
            }
        }
        ftGOList.Clear();
    }
}
