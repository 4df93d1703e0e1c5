/*
 * Loads a character's layered look (cloth, weapon, hat and wing) onto the given GameObjects from
 * numeric IDs. Cloth, weapon and hat textures are fetched through Global.netload, which calls back
 * with the downloaded bytes and the target GameObject. The callbacks decode the bytes onto that
 * object's UITexture. The weapon callback also moves the weapon to a position chosen by job and
 * gender. The wing goes through the separate draw helper, so draw must be assigned before
 * LoadInner runs, because neither constructor sets it.
 */
using UnityEngine;

public class InnerResource
{
    public int clothID;
    public int hatID;
    public int weaponID;
    public int jobID;
    public int genderID;
    public int wingID;

    /// <summary>
    /// Not set by either constructor; LoadInner dereferences it unconditionally.
    /// </summary>
    public DrawMount draw;

    /// <summary>
    /// wingID is not a parameter here, so it stays 0 unless set separately.
    /// </summary>
    public InnerResource(int cloth,int hat,int weapon,int job,int gender)
    {
        clothID = cloth;
        hatID = hat;
        weaponID = weapon;
        jobID = job;
        genderID = gender;
    }

    public InnerResource()
    {
    }

    public void LoadInner(GameObject cloth, GameObject weapon, GameObject hat, GameObject wing)
    {
        SetCloth(cloth);
        SetWeapon(weapon);
        // A hat ID of 0 skips the hat request, so the hat object keeps whatever texture it already
        // had.
        if (hatID != 0)
        {
            Global.netload.LoadData(CharacterShow.ConstructInnerPath(hatID), TextureLoadDone, hat);
        }
        draw.StartDraw("in/" + wingID, wing.GetComponent<tk2dSprite>(), wingID, new Vector3(0, -110, 0), false);
    }

    public void SetCloth(GameObject cloth)
    {
        string path = ConstructClothPath(clothID,genderID);
        Global.netload.LoadData(path, TextureLoadDone, cloth);
    }

    /// <summary>
    /// Shared by the cloth and hat requests. param is the GameObject handed to LoadData, and a null
    /// buffer leaves the target untouched.
    /// </summary>
    private void TextureLoadDone(object retValue, object param)
    {
        byte[] downBuffer = (byte[])retValue;
        GameObject gameObject = (GameObject)param;
        if (downBuffer != null && gameObject != null)
        {
            Texture2D tex = Global.byte2texture(downBuffer);
            if (gameObject == null)
            {
                return;
            }
            UITexture uitex = gameObject.GetComponent<UITexture>();
            uitex.mainTexture = tex;
            uitex.MakePixelPerfect();
        }
    }

    public string ConstructClothPath()
    {
        return ConstructClothPath(clothID, genderID);
    }

    /// <summary>
    /// An ID of 0 means no cloth item, so a gender-based default texture is used instead of the
    /// item path.
    /// </summary>
    public string ConstructClothPath(int innerid,int gender)
    {
        if(innerid != 0)
        {
            return CharacterShow.ConstructInnerPath(innerid);
        }
        else
        {
            return defaultInnerPath(gender);
        }
    }

    /// <summary>
    /// Only gender 200 gets nan.png; every other value, including unknown ones, gets nv.png.
    /// </summary>
    public static string defaultInnerPath(int gender)
    {
        string innerpath = "commonTex/nan.png";
        if (gender != 200)
        {
            innerpath = "commonTex/nv.png";
        }

        return innerpath;
    }

    public string ConstructWeaponPath()
    {
        return ConstructWeaponPath(weaponID);
    }

    /// <summary>
    /// Unlike the cloth path there is no zero check, so weapon ID 0 is passed straight to
    /// ConstructInnerPath.
    /// </summary>
    public string ConstructWeaponPath(int weaponID)
    {
        return CharacterShow.ConstructInnerPath(weaponID);
    }

    public void SetWeapon(GameObject weapon)
    {
        string path = ConstructWeaponPath(weaponID);
        Global.netload.LoadData(path, WeaponLoadDone, weapon);
    }

    private void WeaponLoadDone(object retValue, object param)
    {
        byte[] downBuffer = (byte[])retValue;
        GameObject gameObject = (GameObject)param;
        if (downBuffer != null)
        {
            Texture2D tex = Global.byte2texture(downBuffer);
            if (gameObject == null)
            {
                return;
            }
            UITexture uitex = gameObject.GetComponent<UITexture>();
            uitex.mainTexture = tex;
            uitex.MakePixelPerfect();
            AdjustWeaponSize(gameObject);
        }
    }

    public void AdjustWeaponSize(GameObject weapon)
    {
        AdjustWeaponSize(weapon, jobID,genderID);
    }

    /// <summary>
    /// The offset is the sum of a per-case vector and the fixed half vector. For example, gender
    /// 201 with job 101 gives (-250+204.2, -56-155.8, -4) = (-45.8, -211.8, -4). Gender 201 uses
    /// the first table and any other gender uses the second. Jobs other than 100, 101 and 102 leave
    /// localPosition unchanged.
    /// </summary>
    public static void AdjustWeaponSize(GameObject weapon, int job,int gender)
    {
        Vector3 half = new Vector3(204.2f, -155.8f, 0);
        if (gender == 201)
        {
            switch (job)
            {
                case 100:
                    weapon.transform.localPosition = new Vector3(-279, -56, -4) + half;
                    break;
                case 101:
                    weapon.transform.localPosition = new Vector3(-250, -56, -4) + half;
                    break;
                case 102:
                    weapon.transform.localPosition = new Vector3(-288, -64, -4) + half;
                    break;
            }
        }
        else
        {
            switch (job)
            {
                case 100:
                    weapon.transform.localPosition = new Vector3(-322, -97, -4) + half;
                    break;
                case 101:
                    weapon.transform.localPosition = new Vector3(-264, -59, -4) + half;
                    break;
                case 102:
                    weapon.transform.localPosition = new Vector3(-306, -91, -4) + half;
                    break;
            }
        }
    }
}
