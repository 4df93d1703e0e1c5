/*
 * Replaces a named texture on NGUI UITexture widgets with a runtime material made from a main
 * texture and a separate alpha mask. The Replace context menu scans this object and its children,
 * records each UITexture whose main texture has the name in name, and blanks it. Recover puts
 * texForRecover back on the recorded widgets. At Awake every recorded widget gets one shared
 * material whose _MainTex and _Mask come from path/name and path/name_Alpha.
 */
using UnityEngine;
using System.Collections.Generic;

public class CommonTexture : MonoBehaviour
{
    public string name;
    public string path;
    public Texture texForRecover;
    public List<UITexture> textures = new List<UITexture>();


    public void Awake()
    {
        Material m = LoadMat();
        if (m != null)
        {
            for (int i = 0; i < textures.Count; i++)
                if (textures[i] != null)
                    textures[i].material = m;
        }
    }

    private Texture LoadTex()
    {
        return Global.TextAssetToTexture(path + "/" + name);
    }

    private Texture LoadTexAlpha()
    {
        return Global.TextAssetToTexture(path + "/" + name + "_Alpha");
    }


    private Material LoadMat()
    {
        Shader s = Resources.Load("Shader/Unlit - Transparent Masked", typeof(Shader)) as Shader;
        Material mat = new Material(s);
        mat.SetTexture("_MainTex", LoadTex());
        mat.SetTexture("_Mask", LoadTexAlpha());
        return mat;
    }







    private void ReplaceTexs(UITexture[] uiTextures)
    {
        if (uiTextures != null)
        {
            for (int i = 0; i < uiTextures.Length; i++)
            {
                // Matching is by texture object name only, and a widget already recorded is not
                // added twice but is still blanked.
                if (uiTextures[i].mainTexture != null && uiTextures[i].mainTexture.name == name)
                {
                    if (!textures.Contains(uiTextures[i]))
                        textures.Add(uiTextures[i]);
                    uiTextures[i].mainTexture = null;

                }
            }
        }
    }


    [ContextMenu("Replace")]
    void Replace()
    {
        Debug.Log("Excuate");
        UITexture tex = GetComponent<UITexture>();
        List<UITexture> childTexs = new List<UITexture>();
        GetComponentsInChildren<UITexture>(true, childTexs);
        if (tex != null)
            childTexs.Add(tex);
        Debug.Log("child tex:" + childTexs);
        ReplaceTexs(childTexs.ToArray());

    }

    [ContextMenu("Recover")]
    void Recover()
    {
        // Without a recovery texture nothing is restored and the list is kept, so the recorded
        // widgets still get the material at the next Awake.
        if (texForRecover != null)
        {
            for (int i = 0; i < textures.Count; i++)
                if (textures[i] != null)
                    textures[i].mainTexture = texForRecover;
            textures.Clear();
        }

    }
}
