// Stands in for NGUI's UIDrawCall: only its clipping modes, which a UIPanel keeps.
public class UIDrawCall
{
	public enum Clipping
	{
		None,
		TextureMask,
		SoftClip,
		ConstrainButDontClip,
	}
}
