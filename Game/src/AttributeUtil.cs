/// <summary>
/// Reads attribute bits.
/// </summary>
public class AttributeUtil
{
	/// <summary>
	/// Whether a binary string has a 1 at a position counted from 1 at its right end.
	/// </summary>
	public bool hasRingEffect(string binary, int rightPosition)
	{
		int index = binary.Length - rightPosition;
		return index >= 0 && index < binary.Length && binary[index] == '1';
	}
}
