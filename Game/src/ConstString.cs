/// <summary>
/// Declares compile-time string constants whose values mostly spell the constant's own name in
/// title case with underscores, for example PAY_CALLBACK_URL is "Pay_Callback_Url". Because they
/// are const, each value is compiled into any code that reads it.
/// </summary>
public class ConstString {		
	public const 	string		SDK			        		="Sdk";
	public const  	string		CLIENT_URL		    		="Client_Url";		
	public const  	string		PAY_CALLBACK_URL        	="Pay_Callback_Url";		
	public const 	string		UPDATE_URL					="Update_Url";
	public const 	string		FROM_ID            			="From_Id";		
	public const 	string		RATE           				="Rate";	
	public const 	string		GAME_MONEY_NAME				="Game_Money_Name";	
	public const 	string		CHANNEL						="Channel";
	public const 	string		APPID           			="Appid";
	public const 	string		APPKEY           			="Appkey";
	public const 	string		PLATFORM           			="Platform";
	public const 	string		FUN_OPEN_WDJ_VIP          	="Fun_OpenWDJVip";
};
