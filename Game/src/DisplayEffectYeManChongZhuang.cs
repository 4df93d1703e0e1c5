/// <summary>
/// The barbarian charge on its caster; it starts itself, as nobody starts it.
/// </summary>
public class DisplayEffectYeManChongZhuang : DisplayEffectOwner
{
	public void Display_EffectYeManChongZhuang(Eff param)
	{
		Display_EffectOwner(param);
	}

	public override void TheInit()
	{
		base.TheInit();
		start();
	}
}
