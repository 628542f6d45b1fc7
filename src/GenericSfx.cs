/*
 * Pairs a sound-effect type with the clip that plays for it.
 */
using UnityEngine;

[System.Serializable]
public struct GenericSfx
{
    public Const.SfxType sfxType;
    public AudioClip audioClip;    
}
