/// <summary>
/// A skill effect on its caster, then on the one it hits.
/// </summary>
public class DisplayEffectOwnerTarget : DisplayEffect
{
	public DisplayEffectOwner mOwner = new DisplayEffectOwner();
	public DisplayEffectTarget mTarget = new DisplayEffectTarget();

	public void Display_EffectOwnerTarget(Eff param)
	{
		Display_Effect(param);
		mOwner.Display_EffectOwner(param);
		mTarget.Display_EffectTarget(param);
	}

	public override void TheInit()
	{
		base.TheInit();
		mOwner.COMPLETE = mTarget.start;
		mTarget.COMPLETE = Done;
		mOwner.TheInit();
		mTarget.TheInit();
	}

	public override void start()
	{
		mOwner.start();
		base.start();
	}

	void Done()
	{
		dispatchComplete(null);
	}
}
