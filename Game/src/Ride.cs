/*
 * Toggles the player between riding and dismounting through a two-sprite button whose alpha
 * cross-fades to show the state. The state is stored per character name in PlayerPrefs and
 * mirrored into DisplayMap.mTarget.mMountClose. A map with mNotmount equal to 1 blocks the toggle,
 * and a three-second cooldown follows each accepted switch.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Ride : MonoBehaviour
{
    public UISprite mMountLaunchedButtonBG;
    public UISprite mMountLaunchedButtonBG2;
    bool mMountLaunchedCD;

    void Start()
    {
        int launchedStatus = PlayerPrefs.GetInt("LaunchedMountStatus_" + Global.mInterClient.mMainCharacter.mName);
        // A stored 0, which is also what GetInt returns when the key is missing, or a no-mount map
        // shows the first sprite at full alpha.
        if (launchedStatus == 0 || Global.mInterClient.mMap.mNotmount == 1)
        {
            mMountLaunchedButtonBG.alpha = 1f;
            mMountLaunchedButtonBG2.alpha = 0;
        }
        else
        {
            mMountLaunchedButtonBG.alpha = 0f;
            mMountLaunchedButtonBG2.alpha = 1f;
        }
    }

    public void ChangeMountStatus()
    {
        if (Global.mInterClient.mMap.mNotmount == 1)
        {
            Global.Alert("该地图无法骑乘坐骑！");
            return;
        }

        if (mMountLaunchedCD)
        {
            Global.Alert("坐骑技能冷却中,请稍后...");
            return;
        }

        // mMountClose picks the fade direction: true fades the first sprite out ("xiama"), and
        // false fades it back in ("qicheng"). The fade starts only when the button fully shows the
        // expected sprite.
        if (DisplayMap.mTarget.mMountClose)
        {
            if (mMountLaunchedButtonBG.alpha >= 1f)
            {
                mMountLaunchedCD = true;
                StartCoroutine(LaunchedMountHander("xiama"));
                StartCoroutine(LaunchedMountCD());
            }
        }
        else
        {
            if (mMountLaunchedButtonBG2.alpha >= 1f)
            {
                mMountLaunchedCD = true;
                StartCoroutine(LaunchedMountHander("qicheng"));
                StartCoroutine(LaunchedMountCD());
            }
        }

        // The stored flag and mMountClose are flipped on every press that passes both checks, even
        // when no fade started because the button was not at full alpha.
        int launchedStatus = PlayerPrefs.GetInt("LaunchedMountStatus_" + Global.mInterClient.mMainCharacter.mName);
        if (launchedStatus == 0)
        {
            DisplayMap.mTarget.mMountClose = false;
            PlayerPrefs.SetInt("LaunchedMountStatus_" + Global.mInterClient.mMainCharacter.mName, 1);
        }
        else
        {
            DisplayMap.mTarget.mMountClose = true;
            PlayerPrefs.SetInt("LaunchedMountStatus_" + Global.mInterClient.mMainCharacter.mName, 0);
        }
    }

    /// <summary>
    /// Each frame moves both sprites' alpha by 0.08 in opposite directions until one end is
    /// reached, then clamps them to exactly 0 and 1. A full fade takes about 13 frames.
    /// </summary>
    IEnumerator LaunchedMountHander(string spriteName)
    {
        bool _handing = true;
        bool alphaUp = (spriteName == "xiama") ? false : true;

        while (_handing)
        {
            if (!alphaUp)
            {
                mMountLaunchedButtonBG.alpha -= 0.08f;
                mMountLaunchedButtonBG2.alpha += 0.08f;
                if (mMountLaunchedButtonBG.alpha <= 0f)
                {
                    mMountLaunchedButtonBG.alpha = 0f;
                    mMountLaunchedButtonBG2.alpha = 1f;
                    _handing = false;
                }
            }
            else
            {
                mMountLaunchedButtonBG.alpha += 0.08f;
                mMountLaunchedButtonBG2.alpha -= 0.08f;
                if (mMountLaunchedButtonBG.alpha >= 1f)
                {
                    mMountLaunchedButtonBG.alpha = 1f;
                    mMountLaunchedButtonBG2.alpha = 0f;
                    _handing = false;
                }
            }
            yield return false;
        }
        yield return false;
    }

    /// <summary>
    /// Clears the cooldown flag three seconds after a switch, regardless of how long the fade
    /// takes.
    /// </summary>
    IEnumerator LaunchedMountCD()
    {
        yield return new WaitForSeconds(3f);
        mMountLaunchedCD = false;
    }

}
