/// <summary>
/// A skill effect on its caster, then a bolt flying from the caster to the one it hits.
/// </summary>
public class DisplayEffectOwnerFlyTarget : DisplayEffect
{
	public DisplayEffectOwner mOwner = new DisplayEffectOwner();
	public DisplayEffectFly mFly = new DisplayEffectFly();

	public void Display_EffectOwnerFlyTarget(Eff param)
	{
		Display_Effect(param);
		mOwner.Display_EffectOwner(param);
		mFly.Display_EffectFly(param);
	}

	public override void TheInit()
	{
		base.TheInit();
		mOwner.COMPLETE = StartFly;
		mOwner.TheInit();
	}

	public override void start()
	{
		mOwner.start();
		base.start();
	}

	void StartFly()
	{
		mFly.COMPLETE = Done;
		mFly.TheInit();
		mFly.start();
	}

	void Done()
	{
		dispatchComplete(null);
	}
}
