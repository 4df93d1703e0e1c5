namespace InterMsg
{
	/// <summary>Byte order of the numbers a ByteArray reads and writes.</summary>
	public enum Endian
	{
		BIG_ENDIAN,
		LITTLE_ENDIAN
	}
}
