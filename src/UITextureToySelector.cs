/*
 * Each frame shows the texture whose index equals the selected toy box's ToyFamily value.
 */
using UnityEngine;
using System;

public class UITextureToySelector : MonoBehaviour {

    UITexture texture;
    /// <summary>
    /// Sized one below the number of ToyFamily values.
    /// </summary>
    [SerializeField]
    Texture[] selector = new Texture[Enum.GetValues(typeof(Const.ToyFamily)).Length-1];

    void Awake() {
        texture = GetComponent<UITexture>();
    }

    void Update() {
        texture.mainTexture = selector[(int)GlobalVars.Instance.SelectedTBData.toyFamily];
    }
}
