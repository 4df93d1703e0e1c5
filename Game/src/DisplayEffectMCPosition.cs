/// <summary>
/// An effect animation on a place of the map (the sprite of a map-effect object there). With
/// isAddEffect the caster plays it; else the map-effect object does (DisplayEffectMapFly).
/// mForHuoqiang is the tile of a fire wall it stands for.
/// </summary>
public class DisplayEffectMCPosition : DisplayEffectMC
{
	public bool isAddEffect = true;
	public int mForHuoqiang;

	public void Display_EffectMCPosition(Eff param, int part)
	{
		Display_EffectMC(param, part);
	}

	public override void TheInit()
	{
		base.TheInit();
		DisplayObjectPlayer owner = isAddEffect ? FindOwner() : null;
		if (owner != null)
		{
			owner.add_effect(this);
		}
	}

	public override void DestroyTheEnd()
	{
		DisplayObjectPlayer owner = isAddEffect ? FindOwner() : null;
		if (owner != null)
		{
			owner.remove_effect(this);
		}
		base.DestroyTheEnd();
	}
}
