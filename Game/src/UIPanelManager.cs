/// <summary>
/// Holds the ids of the interface's sub-panels and tips. UIMsgReceive records the open panel
/// (UIPanelState) and tip (TipsPanelState) under its own constants, which equal these values, and
/// PanelOut, SetTipsPanel and ClosePanel switch on them. 0 means no panel.
/// </summary>
public static class UIPanelManager
{
	public enum PanelName
	{
		// sub-panels (UIPanelState)
		SellPanel = 1,
		ToastPanel = 2,
		TASKPANEL = 3,
		DIALOGPANEL = 4,
		OneKeyAddPanel = 5,
		DiscountShopping = 6,
		Dungeons = 7,
		SmallAssitant = 8,
		EquipPushPanel = 9,
		UtimateSkillTipsPanel = 11,
		NewUnLock = 12,
		ItemRecommendPanel = 90,
		NEWPLAYPANEL = 300,

		// tips (TipsPanelState)
		ActivityTipsPanel = 21,
		ActivateTipsPanel = 22,
		ChangItemTipsPanel = 23,
		EquipTipsPanel = 24,
		VipAlertPanel = 25,
		HDTSPanel = 26,
		ZhuanShengSuccessTip = 27,
		TaskTipsPanel = 50,
	}
}
