namespace InterMsg
{
	/// <summary>
	/// A status (buff or debuff) on an object, with the time it has left.
	/// </summary>
	public class InterStatus
	{
		public int id;
		//剩余时间,0为已结束
		public int dura;
	}
}
