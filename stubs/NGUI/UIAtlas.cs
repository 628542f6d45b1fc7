// Stand-in for NGUI's UIAtlas: the sprite sheet a UISprite refers to (drawing data is not kept).
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
