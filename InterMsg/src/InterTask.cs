namespace InterMsg
{
	/// <summary>
	/// A task of the player and its progress.
	/// </summary>
	public class InterTask
	{
		public int mTaskID;
		public string mName = "";
		public int mState;
		public string mShortDesp = "";
		public int mParam_1;
		public int mParam_2;
		public int mParam_3;
		public int mParam_4;
	}
}
