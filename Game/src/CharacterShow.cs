/*
 * Builds a character's look from layered UI textures (cloth, weapon, hat) and an animated wing
 * sprite, for either the local player or another player's ghost. LoadSelf and LoadCharacter2 walk
 * an item table and map slot positions to image IDs in a fresh InnerResource, then request the
 * cloth and weapon images. The download callbacks set each texture and move that layer's state to
 * done. The wing is only noted during the walk; drawWing requests its anim and steps its frames
 * from FixedUpdate. startLoad gates the LoadCharacter overloads until LoadDone hides the spinner.
 */
using UnityEngine;
using System;
using InterMsg;
using InterSource;
/**
 * 用于处理玩家形象展示的功能
 */
public class CharacterShow : MonoBehaviour
{

    /// <summary>
    /// Spinner object: shown when a load starts, turned in FixedUpdate while active, and hidden by
    /// LoadDone or SetEmptyCharater.
    /// </summary>
    public GameObject loading;
    /// <summary>
    /// Cloth, weapon and hat are filled through their UITexture; the wing is drawn through its
    /// tk2dSprite.
    /// </summary>
    public GameObject cloth;
    public GameObject weapon;
    public GameObject hat;
    public GameObject wing;

    /// <summary>
    /// Time built up since the spinner last turned; reset to 0 on each turn.
    /// </summary>
    private float loadingTime;

    public InterGhost player;

    /// <summary>
    /// True from the start of a load until LoadDone; both LoadCharacter overloads return early
    /// while it is set.
    /// </summary>
    private bool startLoad;

    /// <summary>
    /// Load state per layer: -1 not requested, 0 loading, 1 done; the spinner stays up while any
    /// layer is 0.
    /// </summary>
    private int WeaponInfo = -1;
    private int ClothInfo = -1;
    private int WingInfo = -1;

    /// <summary>
    /// Total time the wing has been drawing; it only grows while LoadWing is true.
    /// </summary>
    private float Sp_time ;//时间
	/// <summary>
	/// Time at which the next wing frame is due; drawWing draws while it is behind Sp_time, e.g.
	/// Sp_time 0.25 from mTick 0 draws at 0, 0.11 and 0.22, leaving mTick at 0.33.
	/// </summary>
	private float mTick;
	/// <summary>
	/// The wing advances one frame every 0.11 seconds of accumulated time.
	/// </summary>
	private float mGap = 0.11f;//帧间隔

    /// <summary>
    /// Set when a wing item is found; cleared at the start of each load, and drawWing does nothing
    /// while it is false.
    /// </summary>
    private bool LoadWing;
    /// <summary>
    /// Asks drawWing to request the wing anim on its next frame step.
    /// </summary>
    private bool ReLoadWing;
    /// <summary>
    /// Kept across loads and never reset, so a look with the same wing icon reuses WingAnim without
    /// requesting it again.
    /// </summary>
    private int WingIconID = 0;
    private DisplayAnim WingAnim;
    /// <summary>
    /// Name of the next sprite frame, cycling 0 to 3.
    /// </summary>
    private int WingFrame = 0;

    /// <summary>
    /// Ghost from the last LoadCharacter2; WeaponLoadDone reads its job and gender when loadself is
    /// false.
    /// </summary>
    InterGhost interGhost;
    /// <summary>
    /// IDs built by the latest load; LoadCharacter(InnerResource) can also replace it.
    /// </summary>
    InnerResource inner;
    /// <summary>
    /// Chooses where WeaponLoadDone gets job and gender: the fields below when true, interGhost
    /// when false.
    /// </summary>
    bool loadself;
    /// <summary>
    /// Job and gender are only written by LoadSelf.
    /// </summary>
    int job;
    int gender;

    void Start()
    {
        // The click handler is empty, so a click does nothing.
        UIEventListener.Get(gameObject).onClick = OnCharacterClick;
    }
  
    /// <summary>
    /// Inside FixedUpdate, Unity's Time.deltaTime returns the fixed step, so with a step of 0.02
    /// seconds the spinner turns on every call.
    /// </summary>
    void FixedUpdate()
    {
        if (loading.activeSelf)
        {
            // Turns the spinner 8 degrees each time at least 0.02 seconds have built up.
            loadingTime += Time.deltaTime;
            if (loadingTime >= 0.02f)
            {
                loadingTime = 0;
                loading.transform.Rotate(new Vector3(0, 0, -8));
            }
        }
        // The wing steps on every call, whether or not the spinner is shown.
        drawWing();
    }
    /// <summary>
    /// 形象点击
    /// </summary>
    /// <param name="obj"></param>
    void OnCharacterClick(GameObject obj)
    {
    }

    /// <summary>
    /// Returns the name for an InterGhost and null for anything else, null included.
    /// </summary>
    string GetName(object player)
    {
        InterGhost interGhost = player as InterGhost;
        if (interGhost != null)
        {
            return interGhost.mName;
        }
        return null;
    }

    /// <summary>
    /// Same equip lookup as LoadCharacter2 but reads the local player's items; the two should be
    /// kept in step.
    /// </summary>
    public void LoadSelf()
    {
        // Unlike the LoadCharacter overloads, this does not check startLoad before starting.
        startLoad = true;
        // States go back to -1 so a layer not requested this time cannot hold the spinner.
        WeaponInfo = -1;
        ClothInfo = -1;
        WingInfo = -1;
        // The last look's weapon and wing go; a weapon or wing read below brings its own (the wing
        // case sets its scale again).
        weapon.GetComponent<UITexture>().mainTexture = null;
        LoadWing = false;
        wing.transform.localScale = Vector3.zero;
        loading.SetActive(true);

        // Priority per part: a fashion slot beats plain gear, and a wardrobe item set after the
        // loop beats both.
        bool clothSet = false;
        bool weaponSet = false;
        bool fashionClothSet = false;
        bool fashionWeaponSet = false;
        bool wardrobeWeaponSet = false;
        int wardrobeWeaponInner = 0;
        bool wardrobeClothSet = false;
        bool wardrobeHatSet = false;
        int wardrobeClothInner = 0;
        int wardrobeHatInner = 0;

        // A new object means IDs from the last look do not carry over; wingID is only set when the
        // wing icon changes, so with the same wing it stays 0.
        inner = new InnerResource();
        inner.genderID = Global.mInterClient.mMainCharacter.mGender;
        inner.jobID = Global.mInterClient.mMainCharacter.mJob;
        job = inner.jobID;
        gender = inner.genderID;
        // Makes WeaponLoadDone use the job and gender saved just above.
        loadself = true;

        lock(Global.mInterClient.mMainCharacter.mItems)
        {
            foreach(object item in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                InterItem it = (InterItem) item;
                switch(it.mPosition)
                {
                    // Wardrobe entries keep the raw type ID and are turned into image IDs after
                    // the loop; type ID 0 is skipped.
                    case -100004:
                        if(it.mTypeID != 0)
                        {
                            wardrobeHatInner = it.mTypeID;
                            wardrobeHatSet = true;
                        }
                        break;
                    case -100002:
                        if(it.mTypeID != 0)
                        {
                            wardrobeClothInner = it.mTypeID;
                            wardrobeClothSet = true;
                        }
                        break;
                    case -100000:
                        if(it.mTypeID != 0)
                        {
                            wardrobeWeaponInner = it.mTypeID;
                            wardrobeWeaponSet = true;
                        }
                        break;
                    case -86:
                        // A fashion item in that slot marks its part as set, so the plain gear at
                        // -6 or -4 is not used for it.
                        SetInnerParam(it.mTypeID, ref fashionClothSet, out inner.clothID);
                        break;
                    case -84:
                        SetInnerParam(it.mTypeID, ref fashionWeaponSet, out inner.weaponID);
                        break;
                    case -6:
                        // Items come from an unordered table, so plain gear is only skipped if the
                        // fashion item was found first.
                        if(!fashionClothSet)
                        {
                            SetInnerParam(it.mTypeID, ref clothSet, out inner.clothID);
                        }
                        break;
                    case -4:
                        if(!fashionWeaponSet)
                        {
                            SetInnerParam(it.mTypeID, ref weaponSet, out inner.weaponID);
                        }
                        break;
                    // Items at -8 are read but add nothing to the look.
                    case -8:
                        break;
                    case -62:
                        LoadWing = true;

                        // The wing anim is reloaded only when its icon ID changes; an unknown type
                        // ID here throws.
                        if (WingIconID != Global.mInterClient.mItemDesp2[it.mTypeID].mIconID)
                        {
                            ReLoadWing = true;
                            WingInfo = 0;
                            WingIconID = Global.mInterClient.mItemDesp2[it.mTypeID].mIconID;

                            inner.wingID = WingIconID;
                        }
                        // Scale is set on every wing found, even when the icon is unchanged,
                        // because the load start set it to zero; e.g. icon 310004 gives 130 by
                        // 130.
                        switch (WingIconID)
                        {
                            case 310001:
                            case 310002:
                                wing.transform.localScale = new Vector3(140, 140, 1);
                                break;
                            case 310003:
                            case 310004:
                            case 310005:
                            case 310006:
                                wing.transform.localScale = new Vector3(130, 130, 1);
                                break;
                            default:
                                wing.transform.localScale = new Vector3(120, 120, 1);
                                break;
                        }
                        break;
                }
            }
        }

        // A wardrobe weapon only replaces the weapon when some weapon slot was filled.
        if(fashionWeaponSet || weaponSet)
        {
            // A wardrobe weapon with no weapon worn leaves weaponID at 0, so no weapon image is
            // requested.
            if(wardrobeWeaponSet)
            {
                SetInnerParam(wardrobeWeaponInner, ref wardrobeWeaponSet, out inner.weaponID);
            }
        }
        // A wardrobe cloth replaces the cloth even when no cloth slot was filled.
        if(wardrobeClothSet)
        {
            SetInnerParam(wardrobeClothInner, ref wardrobeClothSet, out inner.clothID);
        }
        if(wardrobeHatSet)
        {
            // The hat is written into clothID, so when both are worn the hat image replaces the
            // wardrobe cloth.
            SetInnerParam(wardrobeHatInner, ref wardrobeHatSet, out inner.clothID);
        }

        // ConstructClothPath never returns null (ID 0 gives the gender's default body image), so
        // the cloth layer is always requested and ClothInfo goes to 0.
        LoadCloth(inner.ConstructClothPath());
        // Weapon ID 0 means there is no weapon, and the weapon layer is left at -1 so it does not
        // block the spinner.
        if(inner.weaponID != 0)
        {
            LoadWeapon(inner.ConstructWeaponPath());
        }
    }

    /// <summary>
    /// A null ghost is ignored and startLoad is left unset.
    /// </summary>
    public void LoadCharacter(InterGhost interGhost)
    {
        // A request is ignored while another load is running, until LoadDone clears startLoad.
        if(startLoad)
        {
            return;
        }
        if(interGhost == null)
        {
            return;
        }
        LoadCharacter2(interGhost, null);
    }

    /**
     * 加载角色形象,如果角色形象正在加载中，则新的加载请求无效
     */
    public void LoadCharacter(string playerName, uint targetID)
    {
        if(startLoad)
        {
            return;
        }
        // A null lookup result ends in LoadCharacter2 without changing anything.
        InterGhost player = OtherAttribute.GetPlayer(targetID);
        LoadCharacter2(player, null);
    }

    /// <summary>
    /// Only hides the spinner; startLoad and the layer states keep their values.
    /// </summary>
    public void SetEmptyCharater()
    {
        loading.SetActive(false);
    }

    /// <summary>
    /// Turns an item type ID into an image ID through the item description table and marks the
    /// caller's flag as set.
    /// </summary>
    private void SetInnerParam(int typeid,  ref bool sign,out int innerid )
    {
        innerid = GetInnerID(typeid);
        sign = true;
    }

    /**
     * 通过InnerID加载玩家形象
     */
    public void LoadCharacter(InnerResource inner)
    {
        // Only stores the IDs; nothing is loaded and the spinner is not touched.
        this.inner = inner;
    }

    /// <summary>
    /// Reads the ghost's mInfoItems and its own gender and job; the job and gender fields used by
    /// LoadSelf are not written here.
    /// </summary>
    private void LoadCharacter2(InterGhost player, Action charLoadCompleted)
    {
        if (player == null)
        {
            return;
        }
        // Saved before any weapon request so the weapon callback can read this ghost's job and
        // gender.
        interGhost = player;
        loadself = false;
        startLoad = true;
        WeaponInfo = -1;
        ClothInfo = -1;
        WingInfo = -1;
        weapon.GetComponent<UITexture>().mainTexture = null;
        LoadWing = false;
        wing.transform.localScale = Vector3.zero;
        loading.SetActive(true);

        bool clothSet = false;
        bool weaponSet = false;
        bool fashionClothSet = false;
        bool fashionWeaponSet = false;

        bool wardrobeWeaponSet = false;
        int wardrobeWeaponInner = 0;
        bool wardrobeClothSet = false;
        bool wardrobeHatSet = false;
        int wardrobeClothInner = 0;
        int wardrobeHatInner = 0;

        inner = new InnerResource();
        inner.genderID = interGhost.mGhostGender;
        inner.jobID = interGhost.mGhostJob;

        // Locks the item description table, not the player's item table that is being walked.
        lock (Global.mInterClient.mItemDesp2)
        {
            foreach (object item in player.mInfoItems.Values)
            {
                InterItem it = (InterItem)item;
                switch (it.mPosition)
                {
                    case -100004:
                        //模板ID为0，说明没穿时装
                        if (it.mTypeID != 0)
                        {
                            wardrobeHatInner = it.mTypeID;
                            wardrobeHatSet = true;
                        }
                        break;
                    case -100002:
                        if (it.mTypeID != 0)
                        {
                            wardrobeClothInner = it.mTypeID;
                            wardrobeClothSet = true;
                        }
                        break;
                    case -100000:
                        if (it.mTypeID != 0)
                        {
                            wardrobeWeaponInner = it.mTypeID;
                            wardrobeWeaponSet = true;
                        }
                        break;
                    case -86:
                        SetInnerParam(it.mTypeID, ref fashionClothSet, out inner.clothID);
                        break;
                    case -84:
                        SetInnerParam(it.mTypeID, ref fashionWeaponSet, out inner.weaponID);
                        break;
                    //裸装部分>
                    case -6:
                        if (!fashionClothSet)
                        {
                            SetInnerParam(it.mTypeID, ref clothSet, out inner.clothID);
                        }
                        break;
                    case -4:
                        if (!fashionWeaponSet)
                        {
                            SetInnerParam(it.mTypeID, ref weaponSet, out inner.weaponID);
                        }
                        break;
                    case -8:
                        break;
                    case -62:
                        LoadWing = true;

                        if (WingIconID != Global.mInterClient.mItemDesp2[it.mTypeID].mIconID)
                        {
                            ReLoadWing = true;
                            WingInfo = 0;
                            WingIconID = Global.mInterClient.mItemDesp2[it.mTypeID].mIconID;

                            inner.wingID = WingIconID;
                        }
                        switch (WingIconID)
                        {
                            case 310001:
                            case 310002:
                                wing.transform.localScale = new Vector3(140, 140, 1);
                                break;
                            case 310003:
                            case 310004:
                            case 310005:
                            case 310006:
                                wing.transform.localScale = new Vector3(130, 130, 1);
                                break;
                            default:
                                wing.transform.localScale = new Vector3(120, 120, 1);
                                break;
                        }
                        break;
                }
            }
        }

        if (fashionWeaponSet || weaponSet)
        {
            if (wardrobeWeaponSet)
            {
                SetInnerParam(wardrobeWeaponInner, ref wardrobeWeaponSet, out inner.weaponID);
            }
        }
        if (wardrobeClothSet)
        {
            SetInnerParam(wardrobeClothInner, ref wardrobeClothSet, out inner.clothID);
        }
        if (wardrobeHatSet)
        {
            SetInnerParam(wardrobeHatInner, ref wardrobeHatSet, out inner.clothID);
        }

        LoadCloth(inner.ConstructClothPath());
        if (inner.weaponID != 0)
        {
            LoadWeapon(inner.ConstructWeaponPath());
        }
    }

    /**
     * 判断各部分形象是否加载好
     */
    private bool HadLoad()
    {
        // True only when both cloth and weapon have a texture; hat and wing are not checked.
        bool result = true;
        result &= cloth.GetComponent<UITexture>().mainTexture != null;
        result &= weapon.GetComponent<UITexture>().mainTexture != null;
        return result;
    }

    public void LoadInner(InnerResource inn)
    {
        // LoadDone runs right after the loads are requested, so the spinner is hidden and
        // startLoad cleared before any image arrives.
        loading.SetActive(true);
        inn.LoadInner(cloth, weapon, hat, wing);
        LoadDone();
    }

    public int GetInnerID(int typeid)
    {
		// Maps an item type ID to the image ID stored in its description entry.
		return Global.mInterClient.mItemDesp2 [typeid].mInnerID;
    }

    public static string ConstructInnerPath(int innerid)
    {
        // e.g. ID 5001 gives "data/in/5001.png".
        return "data/in/" + innerid + ".png";
    }

    private void drawWing()
    {
        if (!LoadWing)
        {
            return;
        }

        Sp_time += Time.deltaTime;
        // Catches up frame by frame when more than one 0.11 second gap has passed since the last
        // update.
        while (mTick < Sp_time)
        {
            // Runs once per icon change, inside the first frame step after it.
            if (ReLoadWing)
            {
				// The anim is requested here in the update loop, not when the wing item is read.
				string path = "in/" + WingIconID;
                ReLoadWing = false;
                // The anim path has no "data/" prefix or ".png", e.g. icon 310003 gives
                // "in/310003".
                WingAnim = DisplayMap.mAnimLoader.LoadAnim(path, false, false);

                switch (WingIconID)
                {
                    case 310001:
                    case 310002:
                        wing.transform.localScale = new Vector3(140, 140, 1);
                        break;
                    case 310003:
                    case 310004:
                    case 310005:
                    case 310006:
                        wing.transform.localScale = new Vector3(130, 130, 1);
                        break;
                    default:
                        wing.transform.localScale = new Vector3(120, 120, 1);
                        break;
                }
                // Icons not listed keep the wing's current position.
                switch (WingIconID)
                {
                    case 310001:
                    case 310002:
                    case 310003:
                    case 310004:
                        wing.transform.localPosition = new Vector3(-4, -92, 0);
                        break;

                    case 310005:
                        wing.transform.localPosition = new Vector3(0, -73, 0);
                        break;
                    case 310006:
                    case 310007:
                        wing.transform.localPosition = new Vector3(0, -94, 0);
                        break;
                    case 310008:
                        wing.transform.localPosition = new Vector3(8, -133, 0);
                        break;
                    case 310009:
                        wing.transform.localPosition = new Vector3(-11, -146, 0);
                        break;
                    case 310010:
                    case 310011:
                        wing.transform.localPosition = new Vector3(5, -127, 0);
                        break;
                    case 310012:
                        wing.transform.localPosition = new Vector3(8, -107, 0);
                        break;
                }
            }
            // With no anim yet the frame time still advances, so steps do not pile up while
            // waiting.
            if (WingAnim != null)
            {
                // The collection can be null until the anim has loaded; then no frame is drawn and
                // WingInfo stays 0.
                tk2dSpriteCollectionData collection = WingAnim.GetGameObject();
                tk2dSprite wingSprite = wing.GetComponent<tk2dSprite>();
                if (collection != null)
                {
                    // A collection that differs from the sprite's current one means the new wing
                    // has just arrived, so the wing counts as loaded.
                    if (wingSprite.Collection != collection)
                    {
                        WingInfo = 1;
                        CloseLoadingIfDone();
                    }

                    // Frames are chosen by name, using the frame number as the sprite name.
                    wingSprite.SetSprite(collection, WingFrame.ToString());

                    WingFrame += 1;
                    // Wing frames are named 0 to 3 and loop.
                    if (WingFrame > 3)
                    {
                        WingFrame = 0;
                    }
                }
            }
            mTick += mGap;
        }
    }


    /// <summary>
    /// The hat has no state value, so a hat load never holds or releases the spinner through the
    /// layer check.
    /// </summary>
    private void LoadHat(object hat)
    {
        string path = hat as string;
        if (path == null)
        {
            return;
        }
        SetHat(path);
    }

    /// <summary>
    /// A null path leaves the weapon state at -1, so the spinner does not wait for it.
    /// </summary>
    private void LoadWeapon(string path)
    {
        if (path == null)
        {
            return;
        }
        // Set to 0 before the request so the callback's move to 1 is what releases the spinner.
        WeaponInfo = 0;
        SetWeapon(path);
    }

    private void LoadCloth(string path)
    {
        if (path == null)
        {
            return;
        }
        ClothInfo = 0;
        SetCloth(path);
    }

    private void SetWeapon(string path)
    {
        // No param is passed, so the callback works on the weapon field.
        Global.netload.LoadData(path, WeaponLoadDone, null);
    }

    private void WeaponLoadDone(object retValue, object param)
    {
        byte[] downBuffer = (byte[])retValue;
        // A null buffer (a failed download) shows no new weapon but still ends the layer's load,
        // so the spinner closes.
        if (downBuffer != null)
        {
            Texture2D tex = Global.byte2texture(downBuffer);
            UITexture uitex =weapon.GetComponent<UITexture>();
            uitex.mainTexture = tex;
            // MakePixelPerfect sizes the widget to the texture before AdjustWeaponSize places it
            // by job and gender.
            uitex.MakePixelPerfect();
            // A LoadSelf call uses the saved job and gender; otherwise the ghost's values are
            // used.
            if (loadself)
            {
                InnerResource.AdjustWeaponSize(weapon, job, gender);
            }
            else
            {
                InnerResource.AdjustWeaponSize(weapon, interGhost.mGhostJob, interGhost.mGhostGender);
            }
            weapon.SetActive(true);
        }
        // Marks the layer done on success and on failure, so a failed download does not leave the
        // spinner up.
        WeaponInfo = 1;
        CloseLoadingIfDone();
    }

    private void SetCloth(string path)
    {
        Global.netload.LoadData(path, ClothLoadDone, null);
    }

    /// <summary>
    /// Same pattern as WeaponLoadDone, without any position adjustment.
    /// </summary>
    private void ClothLoadDone(object retValue, object param)
    {
        byte[] downBuffer = (byte[])retValue;
        if (downBuffer != null)
        {
            Texture2D tex = Global.byte2texture(downBuffer);
            UITexture uitex = cloth.GetComponent<UITexture>();
            uitex.mainTexture = tex;
            uitex.MakePixelPerfect();
            cloth.SetActive(true);
        }
        // A failed cloth download still marks the layer done and keeps the previous cloth texture.
        ClothInfo = 1;
        CloseLoadingIfDone();
    }

    private void SetHat(string path)
    {
        Global.netload.LoadData(path, HatLoadDone, null);
    }

    /// <summary>
    /// Only a successful download checks for completion; a failed hat load changes nothing.
    /// </summary>
    private void HatLoadDone(object retValue, object param)
    {
        byte[] downBuffer = (byte[])retValue;
        if (downBuffer != null)
        {
            Texture2D tex = Global.byte2texture(downBuffer);
            UITexture uitex = hat.GetComponent<UITexture>();
            uitex.mainTexture = tex;
            uitex.MakePixelPerfect();
            CloseLoadingIfDone();
        }
    }

    private void CloseLoadingIfDone()
    {
        // Example: WeaponInfo -1, ClothInfo 1, WingInfo 0 keeps the spinner; once the wing reaches
        // 1 it closes.
        bool isdone = true;

        // Layers still at -1 were never requested and do not hold the spinner.
        if (WeaponInfo == 0 || ClothInfo == 0 || WingInfo == 0)
        {
            isdone = false;
        }
        if (isdone)
        {
            LoadDone();
        }
    }

    private void LoadDone()
    {


        // Clearing startLoad lets the next LoadCharacter request through.
        startLoad = false;
        loading.SetActive(false);
        // All four layer objects are shown, including any whose image never arrived.
        cloth.SetActive(true);
        weapon.SetActive(true);
        hat.SetActive(true);
        wing.SetActive(true);
    }


}
