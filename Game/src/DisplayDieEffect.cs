using UnityEngine;
using InterSource;
//受击死亡效果
public class DisplayDieEffect:MonoBehaviour 
{
	public DisplayObjectPlayer mTarget;//受击者
	
	public tk2dSprite mEffect;//特效

    private int DieEffectFrame = 1;//死亡时第几张

    private InterSource.DisplayAnim mAnim;//动作，生成

    //动作控制
    private float mGap = 0.075f;//时间间隔
    private float Sp_time = 0;
    private float mTick = 0;//已播放的时间
	#region 状态机
	// Use this for initialization
	void Start () 
	{       
		// The loader is shared across all death effects; if it is still null here, Init starts it
		// and this instance takes it too.
		mAnim = DisplayMap.mMonsterDieAnimLoader;
		Init ();//初始化图片
		mTarget.mTextName.text = string.Empty;//文字清空
		mTarget.Clothing_sprite.gameObject.SetActive (false);//衣服隐藏
	}

    //初始化
    private void Init()
    {
        if (mAnim == null)//加载图片
        {
            mAnim = DisplayMap.mMonsterDieAnimLoader = DisplayMap.mAnimLoader.LoadAnim("e/10001/1", true, false);
        }
    }
	// Update is called once per frame
	void Update () 
	{
        // Playback follows real time, so slow motion, speed-up or a pause does not change the
        // 0.075 s frame gap.
        Sp_time += Time.unscaledDeltaTime;

        // Catch-up loop: after a long frame several ticks run at once, e.g. a 0.2 s frame advances
        // up to three frames.
        while (mTick < Sp_time)
        {
            // Frames are named "1" to "9"; once DieEffectFrame reaches 10 nothing more is drawn.
            if (mAnim != null && DieEffectFrame<10)
            {
                tk2dSpriteCollectionData collectionData = mAnim.GetGameObject();
                if (collectionData != null)//图片加载成功
                {
                    mEffect.SetSprite(collectionData, DieEffectFrame.ToString());//特效播图

                    ++DieEffectFrame;

                    if (DieEffectFrame > 9)
                    {
                        DestroyTheEnd();
                    }
                }
            }
            // The tick advances even while the sheet is still loading, so the frames that play
            // after it loads only cover the time left.
            mTick += mGap;
        }
        //非死亡状态或不存在
        if (mTarget == null || !mTarget.gameObject.activeSelf || mTarget.mState != DisplayObjectPlayer.State.DIE)
        {
            DestroyTheEnd();            
        }
	}
    //销毁
    void DestroyTheEnd()
    {        
        Destroy(this.gameObject);
    }
	#endregion
}
