namespace InterMsg
{
	/// <summary>
	/// The strengthen gains of one equip slot: the min-max pairs added to defence and attack, and the
	/// flat HP and MP. Kept in InterClient.mEquipWindow (main character) and mTargetEquipWindow
	/// (another player), keyed by job block plus slot offset.
	/// </summary>
	public class InterEquipWindow
	{
		public int mAddAC;
		public int mAddACMax;
		public int mAddMAC;
		public int mAddMACMax;
		public int mAddDC;
		public int mAddDCMax;
		public int mAddMC;
		public int mAddMCMax;
		public int mAddSC;
		public int mAddSCMax;
		public int mAddHp;
		public int mAddMp;
	}
}
