using InterMsg;

/// <summary>
/// Applies a status of a creature: marks it (0 magic shield, 1 hidden, 5 stone, 20 petrified,
/// 54 golden bell, 55 rage) and, for the hero, puts the buff on the bar.
/// </summary>
public class BuffSelector
{
	BuffController mBuff;

	public BuffSelector(BuffController buff)
	{
		mBuff = buff;
	}

	/// <summary>
	/// Returns the status id when its skill effect is to be played again (0, 54, 55), else retn.
	/// </summary>
	public int Buff_Hander(bool isMain, int statusId, InterStatus status, DisplayPixesObject obj, int retn, bool isChange)
	{
		switch (statusId)
		{
			case 0:
				obj.mMofadun = true;
				retn = 0;
				break;
			case 1:
				obj.mAlphaColor = true;
				break;
			case 5:
				obj.mGreenColor = true;
				break;
			case 20:
				obj.mGrayColor = true;
				obj.mPetrifaction = true;
				break;
			case 54:
				obj.mJinZhongZhao = true;
				retn = 54;
				break;
			case 55:
				obj.mKuangBao = true;
				retn = 55;
				break;
		}
		if (isMain && mBuff != null)
		{
			mBuff.CreateBuffItem(statusId.ToString(), statusId, string.Empty, status.dura);
		}
		return retn;
	}
}
