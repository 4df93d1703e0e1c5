/// <summary>
/// One skill effect to show: who casts it, on whom or where, which skill and which art.
/// </summary>
public class Eff
{
	public uint ownerID;
	public uint paramID;
	public int skill_type;
	public string skill_name;
	public int resID;
	public int paramX;
	public int paramY;
	public bool local;
}
