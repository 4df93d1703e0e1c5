/*
 * Holds the title definitions and answers title queries for the main character. BeginLoadJson
 * clears the list and runs DownLoadVer on the given MonoBehaviour. That coroutine fetches a
 * version number from the server and compares it with the cached one. A newer version triggers a
 * download of the JSON, which is cached with its version; otherwise the cached JSON is read.
 * MakeTitleDefs parses the text into titleDefList, sorted by ascending priority, and the stored
 * callback fires. The query methods join that list with the character's owned titles in mTitleDic,
 * keyed by title id, and the equipped slots in mUsedTitles, which hold icon numbers with 0 for an
 * empty slot.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using AFEngine;
using LitJson;
using System.IO;

public class TitleDefLoader
{
    /// <summary>
    /// These names serve both as file names in the local cache folder and as the last segment of
    /// the server URLs.
    /// </summary>
    string VerFileName = "titledefver.txt";
    string JsonFileName = "titledef.json";
    public delegate void LoadJsonDone();
    /// <summary>
    /// Set by BeginLoadJson and called after each parse in SetTitleJson and LoadLocalJson, even
    /// when nothing was parsed.
    /// </summary>
    LoadJsonDone loadJsonDone;
    /// <summary>
    /// Runs the download coroutines, since this class is not a MonoBehaviour itself.
    /// </summary>
    MonoBehaviour mono;
    List<TitleDef> titleDefList = new List<TitleDef>();
    /// <summary>
    /// Assigned at the start of DownLoadVer and read by every later cache read and write.
    /// </summary>
    string LocalSavePath;

    public TitleDefLoader() { }

    /// <summary>
    /// 获取所有称号
    /// </summary>
    public List<TitleDef> GetList()
    {
        return titleDefList;
    }

    /// <summary>
    /// 获取称号类型的最高等级
    /// </summary>
    int GetTitleTypeMaxLevel(string type)
    {
        InterMsg.InterGhost ig = Global.mInterClient.mMainCharacter;
        Dictionary<int, object> srcTitleDic = ig.mTitleDic;
        int maxLevel = 0;
        foreach (KeyValuePair<int, object> kv in srcTitleDic)
        {
            int titleID = kv.Key;
            TitleDef titleDef = GetTitleDef(titleID);
            if (titleDef != null && titleDef.type.Equals(type) && titleDef.typeLevel > maxLevel)
            {
                maxLevel = titleDef.typeLevel;
            }
        }
        return maxLevel;
    }

    /// <summary>
    /// Titles of type "无" always pass. Any other title passes only at the owned maximum level of
    /// its type or one level above it. For example, owning levels 1 and 2 gives maxLevel 2, so
    /// levels 2 and 3 are kept and levels 1 and 4 are dropped. Owning none gives maxLevel 0, so
    /// level 1 is the one offered.
    /// </summary>
    List<TitleDef> FilterTitle(List<TitleDef> srcList)
    {
        List<TitleDef> destList = new List<TitleDef>();
        foreach (TitleDef titleDef in srcList)
        {
            if (titleDef.type.Equals("无"))
            {
                destList.Add(titleDef);
            }
            else
            {
                int maxLevel = GetTitleTypeMaxLevel(titleDef.type);
                if (titleDef.typeLevel == maxLevel || titleDef.typeLevel == maxLevel + 1)
                {
                    destList.Add(titleDef);
                }
            }
        }
        return destList;
    }

    /// <summary>
    /// 获取一个已穿戴的相同type的低级称号
    /// </summary>
    public int GetOneSameTypeLowLevelTitle(TitleDef titleDef)
    {
        InterMsg.InterGhost ig = Global.mInterClient.mMainCharacter;
        short[] titleIconIDs = ig.mUsedTitles;
        foreach(short item in titleIconIDs)
        {
            if(item == 0)
            {
                continue;
            }
            TitleDef equipTitleDef = GetTitleDefByIconID(item);
            if(equipTitleDef.type == titleDef.type && equipTitleDef.typeLevel < titleDef.typeLevel)
            {
                return equipTitleDef.id;
            }
        }
        return -1;
    }

    /// <summary>
    /// 获取TitleDef
    /// </summary>
    public TitleDef GetTitleDef(int id)
    {
        for (int i = 0; i < titleDefList.Count; i++)
        {
            TitleDef titleDef = titleDefList[i];
            if (titleDef.id == id)
            {
                return titleDef;
            }
        }
        Debug.Log("客户端Json没有称号ID:" + id);
        return null;
    }

    /// <summary>
    /// Matches an icon number against picName as a decimal string, so icon 105 matches picName
    /// "105". When nothing matches, it returns a fresh TitleDef with id 0 instead of null.
    /// </summary>
    public TitleDef GetTitleDefByIconID(int iconID)
    {
        for (int i = 0; i < titleDefList.Count; i++)
        {
            TitleDef titleDef = titleDefList[i];
            if (titleDef.picName.Equals(iconID.ToString()))
            {
                return titleDef;
            }
        }
        TitleDef nullTitle = new TitleDef();
        nullTitle.id = 0;
        return nullTitle;
    }

    /// <summary>
    /// 获取优先级
    /// </summary>
    public int CheckPriority(int titleID)
    {
        for (int i = 0; i < titleDefList.Count; i++)
        {
            TitleDef titleDef = titleDefList[i];
            if (titleDef.id == titleID)
            {
                return titleDef.priority;
            }
        }
        return 0;
    }

    /// <summary>
    /// 对穿戴的称号排序
    /// </summary>
    public short[] SortUsedTitle(short[] usedTitles)
    {
        List<short> list = new List<short>(usedTitles);
        list.Sort(Compare);
        return list.ToArray();
    }

    /// <summary>
    /// The signs are reversed compared with SortTitleDefList, so the higher priority sorts first.
    /// For example, priorities 3 and 7 give the order 7, 3.
    /// </summary>
    int Compare(short left, short right)
    {
        TitleDef leftDef = GetTitleDefByIconID(left);
        TitleDef rightDef = GetTitleDefByIconID(right);
        if (CheckPriority(leftDef.id) < CheckPriority(rightDef.id))
        {
            return 1;
        }
        else if (CheckPriority(leftDef.id) > CheckPriority(rightDef.id))
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// 拷贝一个列表
    /// </summary>
    public List<TitleDef> CopyListWithJob(int job)
    {
        List<TitleDef> copyList = new List<TitleDef>();
        foreach(var titleDef in titleDefList)
        {
            if(titleDef.job != 0 && titleDef.job != job)
            {
                continue;
            }
            copyList.Add(titleDef);
        }
        return FilterTitle(copyList);
    }

    /// <summary>
    /// 检查能否使用
    /// </summary>
    public bool CheckCanUse(int targetID, short[] usedTitles)
    {
        TitleDef targetDef = GetTitleDef(targetID);
        if (targetDef.type.Equals("无"))
        {
            return true;
        }
        foreach (short item in usedTitles)
        {
            if (item == 0)
            {
                continue;
            }
            TitleDef itemTitleDef = GetTitleDefByIconID(item);
            if (itemTitleDef.type.Equals(targetDef.type))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 检查是否需要提示
    /// </summary>
    public bool CheckNeedShowTip(int targetID, short[] usedTitles)
    {
        TitleDef targetDef = GetTitleDef(targetID);
        if (targetDef == null) return false;
        if (targetDef.type.Equals("无"))
        {
            return true;
        }
        foreach (short item in usedTitles)
        {
            if (item == 0)
            {
                continue;
            }
            TitleDef itemTitleDef = GetTitleDefByIconID(item);
            if (itemTitleDef.type.Equals(targetDef.type) && itemTitleDef.typeLevel > targetDef.typeLevel)
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// 加载本地Json
    /// </summary>
    public void LoadLocalJson()
    {
        TextAsset assetJson = Resources.Load("Title/titledef") as TextAsset;
        MakeTitleDefs(assetJson.ToString(), null);
        if (loadJsonDone != null)
        {
            loadJsonDone();
        }
    }

    /// <summary>
    /// 开始下载json
    /// </summary>
    public void BeginLoadJson(MonoBehaviour mono, LoadJsonDone loadDone)
    {
        this.mono = mono;
        this.loadJsonDone = loadDone;
        titleDefList.Clear();
        mono.StartCoroutine(DownLoadVer());
    }

    /// <summary>
    /// Takes the object-pair shape of a load callback; param is ignored. Text that is not a JSON
    /// array adds nothing. An exception stops the loop and skips the sort, but entries added before
    /// the failure stay in the list.
    /// </summary>
    void MakeTitleDefs(System.Object retVal, System.Object param)
    {
        if (retVal == null)
        {
            return;
        }
        try
        {
            JsonData jd = JsonMapper.ToObject(retVal as string);
            if (jd != null && jd.IsArray)
            {
                for (int i = 0; i < jd.Count; i++)
                {
                    titleDefList.Add(MakeTitleDef(jd[i]));
                }
                titleDefList.Sort(SortTitleDefList);
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + retVal as string);
        }
    }

    /// <summary>
    /// Orders definitions by ascending priority; ties keep no guaranteed order, because List.Sort
    /// is not stable.
    /// </summary>
    int SortTitleDefList(TitleDef left, TitleDef right)
    {
        if (left.priority < right.priority)
        {
            return -1;
        }
        else if (left.priority > right.priority)
        {
            return 1;
        }
        return 0;
    }

    /// <summary>
    /// Every one of these keys is read, and the numeric fields go through int.Parse. A non-numeric
    /// value throws, which ends the whole parse in MakeTitleDefs.
    /// </summary>
    TitleDef MakeTitleDef(JsonData jdTitle)
    {
        TitleDef titleDef = new TitleDef();
        titleDef.id = int.Parse(jdTitle["ID"].ToString());
        titleDef.name = jdTitle["Name"].ToString();
        titleDef.getWay = jdTitle["GetWay"].ToString();
        titleDef.descrption = jdTitle["Description"].ToString();
        titleDef.time = jdTitle["time"].ToString();
        titleDef.picName = jdTitle["picname"].ToString();
        titleDef.job = int.Parse(jdTitle["job"].ToString());
        titleDef.type = jdTitle["type"].ToString();
        titleDef.typeLevel = int.Parse(jdTitle["typeLevel"].ToString());
        titleDef.priority = int.Parse(jdTitle["priority"].ToString());
        return titleDef;
    }

    /// <summary>
    /// Splits on '#', drops empty pieces, and truncates each parsed float toward zero. For example,
    /// "3#4.7##5" becomes [3, 4, 5].
    /// </summary>
    int[] MakeSkillParams(JsonData jd)
    {
        string str = jd.ToString();
        string[] strs = str.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
        int[] vals = new int[strs.Length];
        for (int i = 0; i < strs.Length; i++)
        {
            vals[i] = (int)float.Parse(strs[i]);
        }
        return vals;
    }

    /// <summary>
    /// Parses the text, then reports completion to the caller of BeginLoadJson.
    /// </summary>
    void SetTitleJson(string text)
    {
        MakeTitleDefs(text, null);
        if (loadJsonDone != null)
        {
            loadJsonDone();
        }
    }

    /// <summary>
    /// The version file and the JSON file sit in the same server folder, and the host comes from
    /// Global.GetBestIP.
    /// </summary>
    IEnumerator DownLoadVer()
    {
        LocalSavePath = Global.APP_Path + "/cache1/data/titledef/";
        string url = "http://" + Global.GetBestIP() +
            "/asset/qmsf/data/json/titledef/" + VerFileName;
        WWW www = new WWW(url);
        yield return www;//wait for response
        if (www.error != null)
        {
            // No version to compare: the cached JSON is used.
            Debug.Log(www.error + "\nURL = " + url);
            SetTitleJson(GetLocalJson());
        }
        else
        {
            CheckNetVer(www.text);
        }
    }

    /// <summary>
    /// A strictly greater server version starts the JSON download. An equal or lower version uses
    /// the cache. Because GetLocalVer gives 0 when either cache file is missing, any positive
    /// server version then downloads. Text that is not an integer raises an alert, and the done
    /// callback is not called.
    /// </summary>
    void CheckNetVer(string msg)
    {
        msg = msg.Trim();
        int netVer;
        if (int.TryParse(msg, out netVer))
        {
            int localVer = GetLocalVer();
            if (netVer > localVer)
            {
                // The trimmed version text is held and written to the cache only after the JSON
                // download succeeds.
                byte[] netverbytes = System.Text.Encoding.UTF8.GetBytes(msg);
                mono.StartCoroutine(GetNetJson(netverbytes));
            }
            else
            {
                SetTitleJson(GetLocalJson());
            }
        }
        else
        {
            Global.Alert("服务器异常，请联系管理员！");
        }
    }

    /// <summary>
    /// Needs both cache files to exist, so a version without its JSON counts as version 0. Read or
    /// parse failures also yield 0.
    /// </summary>
    int GetLocalVer()
    {
        int localVer = 0;
        if (File.Exists(LocalSavePath + VerFileName) && File.Exists(LocalSavePath + JsonFileName))
        {
            try
            {
                byte[] verbytes = Global.ReadBytes(LocalSavePath + VerFileName);
                string localvertext = System.Text.Encoding.UTF8.GetString(verbytes);
                int.TryParse(localvertext, out localVer);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }
        return localVer;
    }

    /// <summary>
    /// Returns an empty string when the file is missing or unreadable.
    /// </summary>
    string GetLocalJson()
    {
        string localjsontext = string.Empty;
        if (File.Exists(LocalSavePath + JsonFileName))
        {
            try
            {
                byte[] jsonbytes = Global.ReadBytes(LocalSavePath + JsonFileName);
                localjsontext = System.Text.Encoding.UTF8.GetString(jsonbytes);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }
        return localjsontext;
    }

    IEnumerator GetNetJson(byte[] netverbytes)
    {
        string url = "http://" + Global.GetBestIP() +
            "/asset/qmsf/data/json/titledef/" + JsonFileName;
        WWW www = new WWW(url);
        yield return www;//wait for response
        if (www.error != null)
        {
            // The new JSON did not come: the cached one is used, and its version is kept.
            Debug.Log(www.error + "\nURL = " + url);
            SetTitleJson(GetLocalJson());
        }
        else
        {
            // The version and body are cached before the emptiness check. An empty body is
            // therefore saved under the new version, and in that case the callback is not called.
            SaveNetParam(netverbytes, www.bytes);
            string text = System.Text.Encoding.UTF8.GetString(www.bytes);
            if (!string.IsNullOrEmpty(text))
            {
                SetTitleJson(text);
            }
            else
            {
                Debug.Log("NetJsonIsNullOrEmpty");
            }
        }
    }

    /// <summary>
    /// Writes the version first and then the JSON. Failures are only logged, so the load continues
    /// with the downloaded text either way.
    /// </summary>
    void SaveNetParam(byte[] netverbytes, byte[] netjsonbytes)
    {
        try
        {
            Global.WriteBytes(LocalSavePath + VerFileName, netverbytes);
            Global.WriteBytes(LocalSavePath + JsonFileName, netjsonbytes);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
}
