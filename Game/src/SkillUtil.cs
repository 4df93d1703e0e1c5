using UnityEngine;

/// <summary>
/// Skill helpers. The first active skill a character gets is placed on the quick bar by the
/// game itself, so the new-skill effect skips it; it is remembered per character.
/// </summary>
public static class SkillUtil
{
	public static bool IsFirstGetZhudongjineng(int skillId)
	{
		string key = "FirstSkill_" + Global.mInterClient.mMainCharacter.mName;
		if (PlayerPrefs.HasKey(key))
		{
			return false;
		}
		PlayerPrefs.SetInt(key, skillId);
		return true;
	}
}
