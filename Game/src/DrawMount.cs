using UnityEngine;
using InterSource;

/// <summary>
/// Plays an animation of the art (a mount or a wing) on a sprite: frames "0" to "3", one every
/// FRAME_GAP seconds, placed at an offset; loaded through DisplayMap.mAnimLoader.
/// </summary>
public class DrawMount : MonoBehaviour
{
	public const float FRAME_GAP = 0.11f;
	public const int FRAMES = 4;

	DisplayAnim mAnim;
	tk2dSprite mSprite;
	int mFrame;
	float mTime;
	bool mOnce;

	/// <summary>
	/// Starts drawing; the id is the art's, once plays the frames a single time.
	/// </summary>
	public void StartDraw(string path, tk2dSprite sprite, int id, Vector3 offset, bool once)
	{
		mAnim = DisplayMap.mAnimLoader.LoadAnim(path, false, false);
		mSprite = sprite;
		mFrame = 0;
		mTime = 0;
		mOnce = once;
		sprite.transform.localPosition = offset;
		sprite.gameObject.SetActive(id != 0);
	}

	void Update()
	{
		if (mAnim == null || mSprite == null)
		{
			return;
		}
		mTime += Time.deltaTime;
		while (mTime >= FRAME_GAP)
		{
			mTime -= FRAME_GAP;
			tk2dSpriteCollectionData frames = mAnim.GetGameObject();
			if (frames == null)
			{
				continue;
			}
			mSprite.SetSprite(frames, mFrame.ToString());
			mFrame++;
			if (mFrame >= FRAMES)
			{
				mFrame = 0;
				if (mOnce)
				{
					mAnim = null;
					return;
				}
			}
		}
	}
}
