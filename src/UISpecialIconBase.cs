/*
 * Caches this object's UITexture in Awake and exposes it through Texture.
 */
using UnityEngine;

public class UISpecialIconBase : MonoBehaviour {
    UITexture _texture;
    public UITexture Texture {
        get { return _texture;}
    }

    void Awake() {
        _texture = GetComponent<UITexture>();
    }
}
