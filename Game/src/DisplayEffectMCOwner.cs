/// <summary>
/// An effect animation on its caster: the caster plays it each frame until it is destroyed.
/// </summary>
public class DisplayEffectMCOwner : DisplayEffectMC
{
	public void Display_EffectMCOwner(Eff param, int part)
	{
		Display_EffectMC(param, part);
	}

	public override void TheInit()
	{
		base.TheInit();
		DisplayObjectPlayer owner = FindOwner();
		if (owner != null)
		{
			mCurrentDir = owner.mPlayer.mCurrentDir;
			owner.add_effect(this);
		}
	}

	public override void DestroyTheEnd()
	{
		DisplayObjectPlayer owner = FindOwner();
		if (owner != null)
		{
			owner.remove_effect(this);
		}
		base.DestroyTheEnd();
	}
}
