using UnityEngine;

/// <summary>
/// An object on the map: its id, kind (500 NPC, 501 player, 502 monster, 503 item, 504 pet,
/// 505 and 507 collectables, 999 the hero), its cell and pixel position, the name over it, its
/// sprites and the colour marks of its states. A cell is 48 pixels wide and 32 high.
/// </summary>
public class DisplayPixesObject : MonoBehaviour
{
	public const int CELL_WIDTH = 48;
	public const int CELL_HEIGHT = 32;

	public uint mParam;
	public uint mID;
	public string mName = string.Empty;
	public int mObjectType;
	public int mTeXiao;

	public int mLogicPositionX;
	public int mLogicPositionY;
	public int mPixelPositionX;
	public int mPixelPositionY;

	public UILabel mTextName;
	public bool mTextNameShow;

	public tk2dSprite ParalysisStat;
	public tk2dSprite Clothing_sprite;
	public tk2dSprite Weapon_sprite;
	public tk2dSprite Wing_sprite;
	public tk2dSprite Mount_sprite;

	public bool HideObj;
	public bool mSetectMount;

	public bool mAlphaColor;
	public bool mGreenColor;
	public bool mBlueColor;
	public bool mGrayColor;
	public bool mPetrifaction;
	public bool mMofadun;
	public bool mJinZhongZhao;
	public bool mKuangBao;

	protected DisplayLayer mOwner;

	public void set_owner(DisplayLayer owner)
	{
		mOwner = owner;
	}

	/// <summary>
	/// Places the object on a cell; lower objects are drawn in front.
	/// </summary>
	public virtual void set_position(int x, int y)
	{
		mLogicPositionX = x;
		mLogicPositionY = y;
		SetPixelPosition(x * CELL_WIDTH, y * CELL_HEIGHT);
	}

	protected void SetPixelPosition(int px, int py)
	{
		mPixelPositionX = px;
		mPixelPositionY = py;
		transform.localPosition = new Vector3(px, -py, -py / 100f);
	}

	/// <summary>
	/// The name over the object in an RGB colour (0xRRGGBB), with a shadow when asked.
	/// </summary>
	public void SetName(string name, int rgbColor, bool shadow)
	{
		if (mTextName == null)
		{
			mTextName = NewLabel("Name", new Vector3(0, 110, -1));
		}
		mTextName.text = name;
		mTextName.color = ColorOf(rgbColor);
		mTextName.effectStyle = shadow ? UILabel.Effect.Shadow : UILabel.Effect.None;
		mTextName.gameObject.SetActive(mTextNameShow || DisplayMap.mShowPlayerName);
	}

	public static Color ColorOf(int rgb)
	{
		return new Color(((rgb >> 16) & 0xFF) / 255f, ((rgb >> 8) & 0xFF) / 255f, (rgb & 0xFF) / 255f);
	}

	protected UILabel NewLabel(string name, Vector3 position)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		go.transform.localPosition = position;
		go.transform.localScale = Vector3.one;
		return go.AddComponent<UILabel>();
	}

	protected tk2dSprite NewSprite(string name, float z)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(0, 0, z);
		go.transform.localScale = Vector3.one;
		return go.AddComponent<tk2dSprite>();
	}

	/// <summary>
	/// The tint the state marks give the sprites: stone green, petrified or gray gray, blue, and
	/// half transparent when hidden; the magic shield tints blue as well.
	/// </summary>
	public Color StateColor()
	{
		Color color = Color.white;
		if (mGreenColor)
		{
			color = Color.green;
		}
		else if (mGrayColor || mPetrifaction)
		{
			color = Color.grey;
		}
		else if (mBlueColor || mMofadun)
		{
			color = new Color(0.6f, 0.6f, 1f);
		}
		if (mAlphaColor)
		{
			color.a = 0.5f;
		}
		return color;
	}

	protected virtual void Update()
	{
		Color color = StateColor();
		if (Clothing_sprite != null)
		{
			Clothing_sprite.color = color;
		}
		if (Weapon_sprite != null)
		{
			Weapon_sprite.color = color;
		}
	}
}
