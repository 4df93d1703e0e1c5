// Stands in for NGUI's UIAtlas: the sprite sheet a UISprite names its picture in; held by name,
// with the names of the sprites it holds (the pictures themselves are blank).
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();
}
