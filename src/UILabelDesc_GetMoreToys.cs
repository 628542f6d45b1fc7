/*
 * When enabled, waits for player prefs to load; then, if GlobalVars offers a toy to buy, it fills
 * the label with two localized phrases around that toy's champion name. Otherwise the label text
 * is left as it was.
 */
using UnityEngine;


public class UILabelDesc_GetMoreToys : MonoBehaviour {

    private UILabel _label;
    private bool bNeedsRefresh = false;

    void Awake()
    {
        _label = gameObject.GetComponent<UILabel>();
    }

    void OnEnable()
    {
        bNeedsRefresh = true;
    }

    void Update()
    {
        if (bNeedsRefresh && GlobalVars.Instance.LoadedPlayerPrefs)
        {
            Refresh();
        }
    }

    void Refresh()
    {
        bNeedsRefresh = false;

        ToyBoxData toy;
        if (GlobalVars.Instance.CanBuyToy(out toy))
        {
            if (toy == null)
            {
                Debug.LogError("this should not happen!");
                return;
            }

            string szDesc1 = LocalizationMgr.Instance.GetTextValue("Energy.GetMoreToys.Desc01");
            //Name
            string szChampion = Const.ChampionNames[(int)toy.champion];
            string szDesc2 = LocalizationMgr.Instance.GetTextValue("Energy.GetMoreToys.Desc02");

            _label.text = szDesc1 + " " + szChampion + " " +szDesc2;
        }
    }

}
