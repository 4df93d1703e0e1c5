/*
 * Binds NGUI sprites to atlases that are resolved when the object wakes rather than stored in the
 * prefab. The Replace context command scans this object and its children, including inactive ones.
 * For each sprite whose atlas name matches one of the configured names, it clears the atlas and
 * records the sprite in the matching list. Awake later loads each named atlas prefab from
 * Resources and assigns it to every sprite in that list, and gives the item list Global.ItemAtlas.
 * The Recover command reassigns the atlas references kept in the inspector and empties the lists,
 * undoing Replace.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonAtlas : MonoBehaviour {

    public string atlasName;
    public string path;
    public string atlasName2;
    public string path2;
    public string atlasName3;
    public string path3;
    public bool isItemAtlas;

    public List<UISprite> sprites = new List<UISprite>();
    public List<UISprite> sprites2 = new List<UISprite>();
    public List<UISprite> sprites3 = new List<UISprite>();
    public List<UISprite> itemSprites = new List<UISprite>();

    public UIAtlas uiAtlasForRecover;
    public UIAtlas uiAtlasForRecover2;
    public UIAtlas uiAtlasForRecover3;
    public UIAtlas itemAtlasForRecover;

    /// <summary>
    /// Each group runs only when its atlas name is set, so an unused slot leaves its list
    /// untouched. Null entries, such as sprites destroyed since Replace, are skipped.
    /// </summary>
    void Awake()
    {
        if (!string.IsNullOrEmpty(atlasName))
        {
            UIAtlas uiAtlas = LoadAtlas(atlasName, path);
            for (int i = 0; i < sprites.Count; i++)
            {
                if (sprites[i] != null)
                {
                    sprites[i].atlas = uiAtlas;
                }
            }
        }
        if (!string.IsNullOrEmpty(atlasName2))
        {
            UIAtlas uiAtlas = LoadAtlas(atlasName2, path2);
            for (int i = 0; i < sprites2.Count; i++)
            {
                if (sprites2[i] != null)
                {
                    sprites2[i].atlas = uiAtlas;
                }
            }
        }
        if (!string.IsNullOrEmpty(atlasName3))
        {
            UIAtlas uiAtlas = LoadAtlas(atlasName3, path3);
            for (int i = 0; i < sprites3.Count; i++)
            {
                if (sprites3[i] != null)
                {
                    sprites3[i].atlas = uiAtlas;
                }
            }
        }
        // The item group uses the atlas already held by Global instead of loading one from
        // Resources.
        if (isItemAtlas)
        {
            UIAtlas itemAtlas = Global.ItemAtlas;
            for (int i = 0; i < itemSprites.Count; i++)
            {
                if (itemSprites[i] != null)
                {
                    itemSprites[i].atlas = itemAtlas;
                }
            }
        }
    }

    /// <summary>
    /// The Resources path is the folder joined to the name with '/'. For example, path "UI/Atlas"
    /// and name "Main" load "UI/Atlas/Main" as a GameObject.
    /// </summary>
    UIAtlas LoadAtlas(string atlasName, string path)
    {
        GameObject prefab = Resources.Load(path + "/" + atlasName, typeof(GameObject)) as GameObject;
        return prefab.GetComponent<UIAtlas>();
    }

    /// <summary>
    /// Clears the atlas of each sprite whose atlas name equals desName and adds that sprite to
    /// desSpriteList once. Sprites without an atlas are skipped. The Contains check keeps a
    /// repeated Replace from adding duplicates.
    /// </summary>
    void ReplaceAtlas(UISprite[] spirteArray, List<UISprite> desSpriteList, string desName)
    {
        if (spirteArray != null)
        {
            for (int i = 0; i < spirteArray.Length; i++)
            {
                if (spirteArray[i].atlas == null || spirteArray[i].atlas.name == null)
                {
                    continue;
                }
                if (spirteArray[i].atlas.name == desName)
                {
                    spirteArray[i].atlas = null;
                    if (!desSpriteList.Contains(spirteArray[i]))
                    {
                        desSpriteList.Add(spirteArray[i]);
                    }
                }
            }
        }
    }

    [ContextMenu("Replace")]
    void Replace()
    {
        UISprite ownSprite = GetComponent<UISprite>();
        List<UISprite> list = new List<UISprite>();
        // Passing true includes inactive children, so sprites in hidden sub-panels are also
        // stripped. The object's own UISprite is added separately after this call.
        GetComponentsInChildren(true, list);
        if (ownSprite != null)
            list.Add(ownSprite);
        // Each call gets its own array copy of the same sprite set. A sprite moved into the first
        // list has its atlas cleared, so later names no longer match it.
        ReplaceAtlas(list.ToArray(), sprites, atlasName);
        ReplaceAtlas(list.ToArray(), sprites2, atlasName2);
        ReplaceAtlas(list.ToArray(), sprites3, atlasName3);
        if (isItemAtlas)
        {
            // The item group matches the fixed atlas name "ItemAtlas" rather than a configured
            // field.
            ReplaceAtlas(list.ToArray(), itemSprites, "ItemAtlas");
        }
    }

    [ContextMenu("Recover")]
    void Recover()
    {
        if (uiAtlasForRecover != null)
        {
            for (int i = 0; i < sprites.Count; i++)
            {
                if (sprites[i] != null)
                {
                    sprites[i].atlas = uiAtlasForRecover;
                }
            }
            sprites.Clear();
        }
        if (uiAtlasForRecover2 != null)
        {
            for (int i = 0; i < sprites2.Count; i++)
            {
                if (sprites2[i] != null)
                {
                    sprites2[i].atlas = uiAtlasForRecover2;
                }
            }
            sprites2.Clear();
        }
        if (uiAtlasForRecover3 != null)
        {
            for (int i = 0; i < sprites3.Count; i++)
            {
                if (sprites3[i] != null)
                {
                    sprites3[i].atlas = uiAtlasForRecover3;
                }
            }
            sprites3.Clear();
        }
        if (itemAtlasForRecover != null)
        {
            for (int i = 0; i < itemSprites.Count; i++)
            {
                if (itemSprites[i] != null)
                {
                    itemSprites[i].atlas = itemAtlasForRecover;
                }
            }
            itemSprites.Clear();
        }
    }
}
