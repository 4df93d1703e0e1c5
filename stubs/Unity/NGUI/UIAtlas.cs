// Stands in for NGUI's UIAtlas: the sprite sheet a UISprite names its picture in; held by name.
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
}
