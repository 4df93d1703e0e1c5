/// <summary>
/// Declares string constants whose values, most prefixed "Game_", name role details, server and
/// user IDs, charge fields and a gift code; TEST_CHARGE_COINNUM alone uses the "Test_" prefix.
/// Being const, each value is compiled into the code that reads it, so a change here reaches that
/// code only when it is rebuilt.
/// </summary>
public class GameMiniData {
	public const 	string 		SDK_UID 							="Game_Sdk_Uid";
	public const 	string 		GAME_UID 							="Game_Used_Uid";
	public const 	string 		SERVER_ID 							="Game_Server_Id";
	public const 	string 		SERVER_NAME						    ="Game_Server_Name";
	public const 	string 		ROLE_NAME 							="Game_Role_Name";
	public const 	string 		ROLE_LEVEL 							="Game_Role_Level";
	public const 	string 		ROLE_JOB 							="Game_Role_Job";
	public const 	string 		ROLE_SEX 							="Game_Role_Sex";	
	public const 	string 		ROLE_GUILD_NAME 					="Game_Role_Guild_Name";	
	public const 	string 		ROLE_VIP_LEVEL 						="Game_Role_Vip_Level";	
	public const 	string 		ROLE_GAME_MONEY 					="Game_Role_Money";	
	public const 	string 		ROLE_CREATE_TIME 					="Game_Role_Create_Time";
	public const 	string 		ROLE_PREVIOUS_LEVEL_TIME 			="Game_Role_Previous_Level_Time";	
	
	public const 	string 		ROLE_IS_CHILD 						="Game_Role_Is_Child";
	public const 	string 		CHARGE_CPID 						="Game_Charge_Cpid";
	public const 	string 		CHARGE_MONEY 						="Game_Charge_Money";	
	public const 	string 		CHARGE_COINNUM 						="Game_Charge_CoinNum";	
	public const 	string 		CHARGE_EXTRA_INFO 					="Game_Charge_Extra_Info";
	
	public const 	string 		EXCHANGE_GIFT_CODE 					="Game_Exchange_Gift_Code";
	
	public const 	string 		TEST_CHARGE_COINNUM 				="Test_Game_Charge_CoinNum";
};
