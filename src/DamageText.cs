/*
 * Fades a floating damage label and places it once over a tracked bone: the bone's world point,
 * raised by boneOffset, goes through the main camera's viewport into the UI camera's world space.
 * The label color and effect color fade toward fully transparent copies over the TimedDestroy
 * timer's length.
 */
using UnityEngine;


[ExecuteInEditMode]
public class DamageText : MonoBehaviour
{
    public Transform bone;

    Vector3 boneOffset = new Vector3(0f, 0.5f, 0f);
    UILabel _uiLabel;
    Camera _uiCamera;
    bool init;
    float t;

    Color startColor;
    Color endColor;

    Color startColorEffect;
    Color endColorEffect;

    void Awake()
    {
        _uiLabel = GetComponent<UILabel>();
        startColor = _uiLabel.color;
        endColor = startColor;
        endColor.a = 0f;

        startColorEffect = _uiLabel.effectColor;
        endColorEffect = startColorEffect;
        endColorEffect.a = 0f;

        t = 0f;
    }

    void Update()
    {
        // The UI camera is searched first up the parent chain, then through the parent's
        // hierarchy, and the search repeats each frame until one is found.
        if (_uiCamera == null)
        {
            _uiCamera = GetComponentInParent<Camera>();
            if (_uiCamera == null)
            {
                _uiCamera = transform.parent.GetComponentInChildren<Camera>();
                if (_uiCamera == null)
                {
                    Debug.LogError("cannot find uiCamera");
                }
            }
        }

        if (!init && _uiCamera != null && bone != null)
        {
            Vector3 bonePos = bone.transform.position;
            Vector3 viewPortPos = Camera.main.WorldToViewportPoint(bonePos + boneOffset);
            Vector3 uiWorldPos = _uiCamera.ViewportToWorldPoint(viewPortPos);
            uiWorldPos = new Vector3(uiWorldPos.x, uiWorldPos.y, 0f);
            transform.position = uiWorldPos;
            init = true;
        }

        // t reaches 1 after Timer seconds: with a Timer of 2 it gains about 0.008 per frame at 60
        // fps, and Color.Lerp clamps values past 1 to full transparency.
        t += Time.deltaTime / GetComponent<TimedDestroy>().Timer;

        // lerp colors
        _uiLabel.color = Color.Lerp(startColor, endColor, t);
        _uiLabel.effectColor = Color.Lerp(startColorEffect, endColorEffect, t);
    }

    public void SetText(string txt)
    {
        _uiLabel.text = txt;
    }

}
