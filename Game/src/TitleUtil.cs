/*
 * Static helpers that read the main character's owned-title dictionary, plus an image loader
 * shared by the tip pop-up and the equipped strip. The loader fetches "data/ch/<name>.png" and
 * puts the result on the given UITexture. It activates that texture only when decoding succeeds.
 */
using UnityEngine;
using InterMsg;
using System.Collections.Generic;
using AFEngine;

public class TitleUtil
{
    /// <summary>
    /// An unowned title counts as not equipped. For an owned one, the answer comes from
    /// Global.CheckBinary on its "state" value.
    /// </summary>
    public static bool CheckUsed(TitleDef titleDef)
    {
        bool isUsed = false;
        Dictionary<int, object> titleDic = Global.mInterClient.mMainCharacter.mTitleDic;
        if (titleDic.ContainsKey(titleDef.id))
        {
            Dictionary<System.Object, System.Object> detail = (Dictionary<System.Object, System.Object>)titleDic[titleDef.id];
            int state = (int)detail["state"];
            isUsed = Global.CheckBinary(state, 1);
        }
        return isUsed;
    }

    public static bool CheckHas(TitleDef titleDef)
    {
        Dictionary<int, object> titleDic = Global.mInterClient.mMainCharacter.mTitleDic;
        return titleDic.ContainsKey(titleDef.id);
    }

    /// <summary>
    /// 加载贴图
    /// </summary>
    public static void LoadOneTitleTexture(string fileName, UITexture texture)
    {
        string URL = "data/ch/" + fileName + ".png";
        // The target UITexture travels as the callback parameter, so many loads can run at once
        // for different slots.
        Global.netload.LoadData(URL, LoadOneTitleTextureDone, texture, false);
    }

    static void LoadOneTitleTextureDone(System.Object retValue, System.Object param)
    {
        byte[] bytes = (byte[])retValue;
        UITexture texture = (UITexture)param;
        // Returns quietly when the load failed or the target was destroyed meanwhile, so a hidden
        // slot stays hidden.
        if (bytes == null || texture == null)
        {
            return;
        }
        Texture2D t2d = Global.byte2texture(bytes);
        if (t2d != null)
        {
            texture.mainTexture = t2d;
            texture.gameObject.SetActive(true);
            texture.MakePixelPerfect();
        }
    }
}
