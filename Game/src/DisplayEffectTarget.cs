/// <summary>
/// A skill effect played once on the one it hits (paramID).
/// </summary>
public class DisplayEffectTarget : DisplayEffectOwner
{
	public void Display_EffectTarget(Eff param)
	{
		Display_Effect(param);
		Eff onTarget = new Eff();
		onTarget.ownerID = param.paramID;
		onTarget.paramID = param.paramID;
		onTarget.skill_type = param.skill_type;
		onTarget.skill_name = param.skill_name;
		onTarget.resID = param.resID;
		onTarget.paramX = param.paramX;
		onTarget.paramY = param.paramY;
		onTarget.local = param.local;
		mOwner.Display_EffectMCOwner(onTarget, 2);
	}
}
