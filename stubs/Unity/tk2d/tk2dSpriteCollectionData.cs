// Stands in for tk2d's tk2dSpriteCollectionData: a collection of named sprites on one sheet.
// Only the sheet is kept; a sprite is asked for by name.
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public Texture2D texture;
}
