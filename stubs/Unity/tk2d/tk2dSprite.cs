// Stands in for tk2d's tk2dSprite: a sprite of a sprite collection, switched by name. The
// screen shows its sprite name.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
	[SerializeField]
	string mSpriteName;

	public Color color = Color.white;

	public tk2dSpriteCollectionData Collection;

	public void SetSprite(string spriteName)
	{
		mSpriteName = spriteName;
	}

	public void SetSprite(tk2dSpriteCollectionData collection, string spriteName)
	{
		Collection = collection;
		mSpriteName = spriteName;
	}

	internal override string Describe()
	{
		return "tk2d " + mSpriteName;
	}
}
