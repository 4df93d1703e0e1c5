using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 挂有UIButton的widget上面增加一层光效
/// </summary>
public class ButtonEffect : MonoBehaviour {
	
	/// <summary>
	/// 需要加按钮光效的widget
	/// </summary>
    public UIWidget spriteTarget;
	
	/// <summary>
	/// 光效偏离Widget的位置
	/// </summary>
	public Vector3 offset = new Vector3(0, 8, 0);
	
	/// <summary>
	/// Created on the first OnEnable with a target; later ones show it again.
	/// </summary>
	private GameObject effectObj;			//button但光效动画
	
	private UIAtlas mAtlas = null;	//光效图集
	
	/// <summary>
	/// Remembered separately so SetActive before OnEnable still applies once the effect is created.
	/// </summary>
	private bool selfActive = true;	//是否启用，用以隐藏和显示光效动画
	
	public enum ButtonColor
	{
		GREEN,	// 绿色
		RED		// 红色
	}
	
	private Dictionary<ButtonColor,string> colorDic = new Dictionary<ButtonColor, string>{
		{ButtonColor.GREEN, "lvan"},
		{ButtonColor.RED,	"hongan"}
	};
	
	void Awake()
	{
		mAtlas= Resources.Load("ButtonEffectAtlas/ButtonEffect",typeof(UIAtlas)) as UIAtlas;
	}
	
	void OnEnable()
	{
		if(spriteTarget)
		{
			if(!effectObj)
				effectObj = AddButtonEffect(spriteTarget);
			effectObj.SetActive(selfActive);
		}
	}
	
	/// <summary>
	/// 按钮光效启用或隐藏
	/// </summary>
	/// <param name='active'>
	/// 是否启用状态
	/// </param>
	public void SetActive(bool active)
	{	
		selfActive = active;
		if(effectObj)
		{
			effectObj.SetActive(selfActive);
		}
	}

	public void ChangeColor(ButtonColor buttonColor)
	{
		// effectObj is only set after OnEnable with a target, so calling this earlier has nothing to
		// animate.
		if(!effectObj || !colorDic.ContainsKey(buttonColor))
		{
			return;
		}
		var afFrameAnimation = effectObj.GetComponent<AFFrameAnimation>();
		// Frames 0 to 7 at 0.125 s each give a one-second loop, matching the defaults set in
		// NewAFFrameAnimation.
		afFrameAnimation.ChangeAnimation(colorDic[buttonColor], 0, 7, 0.125f);
	}
	
	#region 创建ButtonEffect
	GameObject AddButtonEffect(UIWidget widget)
	{
		GameObject newObj = NewGameObject(widget);
		AddAFFrameAnimation(newObj,widget);
		return newObj;
	}
	
	GameObject NewGameObject(UIWidget widget)
	{
		GameObject go = new GameObject()
		{
			transform = {
				parent = widget.transform,
				localScale = Vector3.one,
				localPosition = offset
			},
			name = "ButtonEffect",
			layer = widget.gameObject.layer
		};
		return go;
	}
	
	void AddAFFrameAnimation(GameObject obj,UIWidget widget)
	{
		UISprite spr = NewSprite(obj,widget);
		NewAFFrameAnimation(obj,spr);
	}
	
	UISprite NewSprite(GameObject obj,UIWidget widget)
	{
		UISprite spr = obj.GetComponent<UISprite>();
		
		if(!spr)
		{
			spr = obj.AddComponent<UISprite>();
		}
		
		if(!mAtlas)
		{
			// Covers the case where this runs before Awake has loaded the atlas.
			Awake();
		}
		
		spr.atlas = mAtlas;
	
		// Glow is 3% wider and 56% taller than the widget, e.g. 100x40 becomes 103x62 after
		// truncation.
		spr.SetDimensions((int)(widget.width * 1.03f),(int)(widget.height * 1.56f));
		// One depth above the widget so the glow draws over it.
		spr.depth = widget.depth + 1;
		return spr;
	}
	
	void NewAFFrameAnimation(GameObject obj,UISprite spr)
	{
		AFFrameAnimation afa = obj.AddComponent<AFFrameAnimation>();
		afa.spriteList = new List<UISprite>();
		afa.spriteList.Add(spr);
		afa.prefix = "lvan";
		afa.suffixBegin = 0;
		afa.suffixEnd = 7;
		afa.updateTime = 0.125f;
	}
	#endregion
}
