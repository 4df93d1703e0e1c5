/// <summary>
/// A bolt that leaves its caster after a wait and flies to the cell it is cast at.
/// </summary>
public class DisplayEffectWaitFlyP : DisplayEffectWaitFlyT
{
	public void Display_EffectWaitFlyP(Eff param)
	{
		Display_EffectWaitFlyT(param);
	}
}
