namespace InterMsg
{
	/// <summary>
	/// One good of a shop (mall, NPC shop, guild shop) as the server lists it.
	/// </summary>
	public class InterGoods
	{
		//商品在商店中的位置
		public int pos;
		public int good_id;
		public int type_id;
		public int price;
		//个位: 0金币 1元宝 2绑定元宝 3绑定金币
		public int price_type;
		//限购数量
		public int limit_param;
		public int number;
	}
}
