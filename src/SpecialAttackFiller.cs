/*
 * Builds the special attack list at Awake by cloning one prefab per SpecialAttackInfo. Each clone
 * gets a UISpecialData with its champion and type, plus icons, localized title and description, a
 * price, and click handlers routed to SpecialAttackListener. On enable, the work waits to the end
 * of the frame. It then shows buy buttons only on the player's champion rows and clicks that
 * champion's first row to center the list on it. Update recolors the rows when the player's
 * champion changes or isDirty is raised, which the timer does every UPDATE_PERIOD seconds.
 * OnSelect records the chosen row for that recolor, and GetPowerUpInfo finds infos by champion and
 * type.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SpecialAttackFiller : MonoBehaviour
{

    #region Members

    /// <summary>
    /// Source table: FillInItems builds one list item per entry, and GetPowerUpInfo returns the
    /// first entry that matches both champion and special type.
    /// </summary>
    [SerializeField]
    private SpecialAttackInfo[] _saInfos;

    /// <summary>
    /// GetIconColor indexes this by (int)champion, so it needs one entry per champion in enum
    /// order; a champion value past the end throws IndexOutOfRangeException.
    /// </summary>
    [SerializeField] public SpecialAttackColors[] Colors;
    /// <summary>
    /// Cloned once per info entry. FillInItems uses each child lookup directly, so the prefab needs
    /// UISpecialIconBase, UISpecialIconSpecific with a UITexture, UISpecialTitle and UISpecialDesc
    /// with UILabelLocalized, UISpecialPrice, UISpecialBg and UISpecialButtonBuy.
    /// </summary>
    [SerializeField] UnityEngine.Object itemPrefab;
    public Texture2D iconBase;

    /// <summary>
    /// Tints applied by UpdateSelected: rows of other champions get DisabledColor, the player's
    /// champion rows get EnabledColor, and the selected row gets SelectedColor.
    /// </summary>
    [SerializeField] private Color EnabledColor = Color.white;
    [SerializeField] private Color DisabledColor = new Color(0.5f, 0.5f, 0.5f, 1);
    [SerializeField] private Color SelectedColor = Color.yellow;

    /// <summary>
    /// Filled in the same order as _saInfos, so entry i belongs to the item built from _saInfos[i].
    /// </summary>
    private List<UISpecialData> dataList = new List<UISpecialData>();

    /// <summary>
    /// Compared with the player's champion every frame; any difference triggers a recolor.
    /// </summary>
    private Const.Champion _selectedChampion = Const.Champion.Viking;
    private UISpecialData _selectedData;

    /// <summary>
    /// isDirty starts true so the first Update recolors the rows. While forceUpdate is set, the
    /// timer in Update raises isDirty every UPDATE_PERIOD seconds.
    /// </summary>
    private bool isDirty = true;
    private bool forceUpdate = true;
    private Const.Champion lastChampion;
    
    private static float UPDATE_PERIOD = 0.3f;
    private float updateTimer;
    
    /// <summary>
    /// Set in Awake; before that, the Instance getter logs an error and returns null.
    /// </summary>
    private static SpecialAttackFiller _instance;

    #endregion

    #region Properties

    public SpecialAttackInfo[] SAInfos
    {
        get { return _saInfos; }
    }

    public List<UISpecialData> DataList
    {
        get { return dataList; }
    }

    public static SpecialAttackFiller Instance
    {
        get
        {
            if (_instance == null)
            {
                Debug.LogError("could not find SpecialAttackListener, THIS SHOULD NOT HAPPEN!");
            }
            return _instance;
        }
    }

    #endregion
    #region Methods

    // Use this for initialization
    void Awake()
    {
        // FillInItems runs here in Awake, so dataList is filled before the OnEnable coroutine
        // searches it.
        _instance = this;
        FillInItems();
    }

    void OnEnable()
    {
        CenterOnSelectedToySpecialAttacks();
        // Set to 0.1 s instead of the full 0.3 s period, so the timer in Update raises isDirty
        // soon after the list is enabled again.
        updateTimer = 0.1f;
    }

    public void CenterOnSelectedToySpecialAttacks()
    {
        StartCoroutine(CenterOnSelectedToySpecialAttacksCoroutine());
    }

    private void ActivateSelectedToyBuyButtons()
    {
        Const.Champion champion = GlobalVars.Instance.GetPlayerChampion();
        for (int i = 0; i < dataList.Count; i++)
        {
            bool isSelectedToy = dataList[i].champion == champion;
            // Includes inactive children and takes the first buy button found, so each item needs
            // at least one; only rows of the player's champion show it.
            dataList[i].GetComponentsInChildren<UISpecialButtonBuy>(true)[0].gameObject.SetActive(isSelectedToy);
        }
    }

    private IEnumerator CenterOnSelectedToySpecialAttacksCoroutine()
    {
        // Defers the work until the end of the current frame, after this frame's Update calls.
        yield return new WaitForEndOfFrame();
        
        ActivateSelectedToyBuyButtons();
        // Finds the first row of the player's champion; if there is none, it logs and stops
        // without changing the view.
        UISpecialData udata = dataList.Find(a => a.champion == GlobalVars.Instance.GetPlayerChampion());
        if (udata == null)
        {
            Debug.LogError("could not find UISpecialData for " + GlobalVars.Instance.GetPlayerChampion());
            yield break;
        }
        UICenterOnClick[] centerOnClicks = udata.GetComponentsInChildren<UICenterOnClick>(true);

        // Takes the first UICenterOnClick that has a UISpecialBg below it, activates its
        // grandparent object and sends it OnClick to center the list there; the break limits this
        // to one click.
        for (int i = 0; i < centerOnClicks.Length; i++)
        {
            if (centerOnClicks[i].GetComponentsInChildren<UISpecialBg>(true).Length==0)
            {
                continue;
            }
                
            centerOnClicks[i].transform.parent.parent.gameObject.SetActive(true);
            centerOnClicks[i].SendMessage("OnClick");
            break;
        }
        
    }

    public void OnSelect(SpecialAttackInfo saInfo)
    {
        // Stores the row that matches both champion and type, or null when none matches. The
        // highlight changes only at the next recolor, which the periodic isDirty brings within
        // UPDATE_PERIOD.
        _selectedData = dataList.Find(i => i.champion == saInfo.champion && i.specialType == saInfo.specialType);
    }

    void UpdateSelected()
    {
        //disable all icons
        for (int i = 0; i < dataList.Count; i++)
        {
            // GetComponentInChildren without includeInactive skips inactive backgrounds, so those
            // keep their current tint.
            UISpecialBg sp = dataList[i].GetComponentInChildren<UISpecialBg>();
            if (sp)
            {
                sp.Texture.color = DisabledColor;
            }
        }
        // This second pass replaces the gray on the player's champion rows. _selectedData is
        // compared by reference, so at most one row gets SelectedColor.
        List<UISpecialData> list = dataList.FindAll(i => i.champion == GlobalVars.Instance.GetPlayerChampion());
        for (int i = 0; i < list.Count; i++)
        {
            UISpecialBg sp = list[i].GetComponentInChildren<UISpecialBg>();
            if (sp)
            {
                sp.Texture.color = (list[i] == _selectedData) ? SelectedColor : EnabledColor;
            }
        }
    }


    void Update()
    {
        if (_selectedChampion != GlobalVars.Instance.GetPlayerChampion() || isDirty)
        {
            isDirty = false;
            _selectedChampion = GlobalVars.Instance.GetPlayerChampion();
            UpdateSelected();
        }
        // The timer only raises isDirty, so the periodic recolor runs in the check above on the
        // frame after the timer expires.
        if (forceUpdate)
        {
            // With UPDATE_PERIOD 0.3 at 60 fps, about 18 frames pass between forced recolors.
            updateTimer -= Time.deltaTime;
            if (updateTimer <= 0)
            {
                updateTimer = UPDATE_PERIOD;

                isDirty = true;
            }
        }
    }

    public Color GetIconColor(Const.Champion champion)
    {
        // Casts the enum value to an index; for example, a champion with value 2 reads Colors[2].
        return Colors[(int) champion].color;
    }

    private void FillInItems()
    {
        for (int i = 0; i < _saInfos.Length; i++)
        {
            GameObject item = Instantiate(itemPrefab) as GameObject;
            UISpecialData data = item.AddComponent<UISpecialData>();
            data.champion = _saInfos[i].champion;
            data.specialType = _saInfos[i].specialType;
            dataList.Add(data);

            item.transform.parent = transform;
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;

            // Names clones by a two-digit index; for example, prefab "Item" with i = 3 gives
            // "Item03".
            item.name = itemPrefab.name + i.ToString("00");

            //icons
            item.GetComponentInChildren<UISpecialIconBase>().Texture.color = GetIconColor(_saInfos[i].champion);
            // Sets the specific icon's texture, and MakePixelPerfect then sizes its UITexture to
            // that texture.
            item.GetComponentInChildren<UISpecialIconSpecific>().Texture.mainTexture = _saInfos[i].texture;
            item.GetComponentInChildren<UISpecialIconSpecific>().GetComponent<UITexture>().MakePixelPerfect();

            UISpecialTitle titleLabel = item.GetComponentInChildren<UISpecialTitle>();
            titleLabel.GetComponent<UILabelLocalized>().Key = _saInfos[i].titleKey;
            UISpecialDesc descLabel = item.GetComponentInChildren<UISpecialDesc>();
            descLabel.GetComponent<UILabelLocalized>().Key = _saInfos[i].descKey;
            
            // Coins take precedence over diamonds; when both are zero, the price label keeps the
            // prefab's text.
            if (_saInfos[i].priceCoins > 0)
            {
                item.GetComponentInChildren<UISpecialPrice>().Label.text = GlobalVars.Instance.GetFormattedNumber(_saInfos[i].priceCoins); 
            }
            else
            if (_saInfos[i].priceDiamonds > 0)
            {
                item.GetComponentInChildren<UISpecialPrice>().Label.text = GlobalVars.Instance.GetFormattedNumber(_saInfos[i].priceDiamonds);
            }

            // Handlers are bound to SpecialAttackListener.Instance, which has to be available when
            // this Awake runs: the background selects and the buy button buys.
            UIEventListener.Get(item.GetComponentInChildren<UISpecialBg>().gameObject).onClick +=
                SpecialAttackListener.Instance.OnSelectSpecialAttack;

            UIEventListener.Get(item.GetComponentInChildren<UISpecialButtonBuy>().gameObject).onClick +=
                SpecialAttackListener.Instance.OnBuySpecialAttack;
            
        }
    }

    public Texture GetEquippedIconTexture(Const.SpecialType specialType)
    {
        Const.Champion champion = GlobalVars.Instance.GetPlayerChampion();
        // Uses the player's current champion; if the pair is missing, the result comes from
        // whatever GetPowerUpInfo falls back to.
        return GetPowerUpInfo(champion, specialType).texture;
    }
    
    /// <summary>
    /// Holds the last match. A failed lookup logs and returns it unchanged, or the field's default
    /// value before any match.
    /// </summary>
    private SpecialAttackInfo infoCache;
    public SpecialAttackInfo GetPowerUpInfo(Const.Champion champion, Const.SpecialType specialType)
    {
        bool found = false;
        for (int i = 0; i < _saInfos.Length; i++)
        {
            if (_saInfos[i].champion == champion && _saInfos[i].specialType == specialType)
            {
                infoCache = _saInfos[i];
                found = true;
                break;
            }
        }
        if (!found)
        {
            Debug.LogError("could not find SpecialAttackInfo " + specialType + " for " + champion);
        }
        return infoCache;
    }
    #endregion
}
