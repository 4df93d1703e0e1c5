// Stands in for NGUI's UITexture: a widget showing one texture, or else its material's main
// texture. The screen shows the texture's name.
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField]
	Texture mTexture;
	[SerializeField]
	Material mMaterial;

	public Texture mainTexture
	{
		get { return mTexture != null || mMaterial == null ? mTexture : mMaterial.mainTexture; }
		set { mTexture = value; }
	}

	public Material material
	{
		get { return mMaterial; }
		set { mMaterial = value; }
	}

	/// <summary>Takes the texture's own size as well.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mTexture != null)
			SetDimensions(mTexture.width, mTexture.height);
	}

	internal override string Describe()
	{
		return mainTexture == null ? null : "texture " + mainTexture.name;
	}
}
