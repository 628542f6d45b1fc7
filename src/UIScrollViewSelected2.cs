/*
 * Watches a scroll view, tracks which item sits nearest the horizontal center, and on every change
 * plays a sound and sends OnSelectionChanged to the registered controller object. On enable it
 * waits a frame and centers the view on the item whose UIToyBox matches the selected champion. The
 * items are the children of the scroll view's single child, cached once in Awake.
 */
using UnityEngine;
using System.Collections;
using CodeStage.AntiCheat.ObscuredTypes;

[RequireComponent(typeof(AudioSource))]
public class UIScrollViewSelected2 : MonoBehaviour {

    UIScrollView scrollView;
    GameObject centeredGO;
    [SerializeField] AudioClip centeredSfx;

    Transform[] _items;
    GameObject _controllerGO;

    AudioSource audioSrc;

    static UIScrollViewSelected2 _instance;

    public GameObject CenteredGO {
        get { return centeredGO; }
    }

    public Transform[] Items {
        get { return _items; }
    }

    public void RegisterControllerGO(GameObject go) {
        _controllerGO = go;
    }

    public static UIScrollViewSelected2 Instance {
        get { return _instance; }
    }

    // Use this for initialization
    void Awake() {
        _instance = this;
        RegisterItems();
        scrollView = GetComponent<UIScrollView>();

        audioSrc = GetComponent<AudioSource>();
    }

    void OnEnable() {
        DelayedCenterOnChampion(GlobalVars.Instance.SelectedTBData.champion);
    }

    void RegisterItems() {
        // Expects exactly one child holding all items; otherwise logs and leaves _items unset.
        if (transform.childCount != 1) {
            Debug.LogError("something went wrong!");
            return;
        }
        Transform child = transform.GetChild(0);
        _items = new Transform[child.childCount];
        for (int i = 0; i < child.childCount; i++) {
            _items[i] = child.GetChild(i);
        }
    }

    void DelayedCenterOnChampion(Const.Champion champion) {
        StartCoroutine(CenterOnChampion(champion));
    }

    IEnumerator CenterOnChampion(Const.Champion champion) {
        // necessary to init table boundings
        yield return new WaitForEndOfFrame();

        Transform defaultT = null;
        for (int i = 0; i < _items.Length; i++) {
            // Every item needs a UIToyBox or this throws.
            if (_items[i].GetComponent<UIToyBox>().champion == champion) {
                defaultT = _items[i]; break;
            }
        }

        if (defaultT == null) {
            Debug.LogError("CenterOnChampion> THIS SHOULD NEVER HAPPEN");
            yield break;
        }

        Transform child = transform.GetChild(0);
        // The container child must carry UICenterOnChild.
        child.GetComponent<UICenterOnChild>().CenterOn(defaultT);
    }

    void LateUpdate() {
        GameObject newCenteredGO = GetCenteredGO();
        // centeredGO starts null, so with items present the first LateUpdate reports a change;
        // _controllerGO must be registered by then.
        if (newCenteredGO != centeredGO) {
            centeredGO = newCenteredGO;
            _controllerGO.SendMessage("OnSelectionChanged");
            PlayCenteredSfx();
        }
    }

    void PlayCenteredSfx() {
        audioSrc.PlayOneShot(centeredSfx);
    }

    GameObject GetCenteredGO() {
        GameObject centeredGO = null;
        float minDist = float.MaxValue;
        for (int i = 0; i < _items.Length; i++) {
            // Compares the absolute x of the scroll view's parent with each item's world x: a
            // parent at -2 and an item at 1.8 give 0.2. Ties keep the earlier item.
            float dist = Mathf.Abs(Mathf.Abs(scrollView.transform.parent.position.x) - _items[i].gameObject.transform.position.x);
            if (dist < minDist) {
                minDist = dist;
                centeredGO = _items[i].gameObject;
            }
        }

        return centeredGO;
    }
}
