/*
 * Defines one string constant and a flat set of integer message identifiers, with no methods or
 * state. The identifiers are written in hexadecimal and grouped by their high byte, so each block
 * of related names shares a prefix such as 0x01xx or 0x14xx. Most blocks pair a show or open code
 * with a quit or close code one higher. No two constants share a value, which keeps every code
 * distinguishable when compared or switched on.
 */
using System;

/// <summary>
/// Because every member is a const, the compiler copies each value into the code that reads it, so
/// changing a number here only takes effect where that code is rebuilt.
/// </summary>
public class UIMsgType
{
    /// <summary>
    /// The only non-integer member; it is a fixed string, unlike the numeric codes below.
    /// </summary>
    public const String UIPreStr = "ui";

    /// <summary>
    /// The 0x00xx block runs from 0x0001 to 0x0007 with no gaps.
    /// </summary>
    public const int SHORTCUTBAR = 0x0001;
    public const int HIDELIFTTOP = 0x0002;
    public const int UNHIDELIFTTOP = 0x0003;
    public const int CHANGELETFTOPBG = 0x0004;
    public const int SETLEFTACTIVITYLIST = 0x0005;
    public const int SETLEFTACTIVITYLIST_Ac = 0x0006;
    public const int UPDATE_SHORTCUTBAR = 0x0007;

    /// <summary>
    /// The 0x01xx block starts at 0x0100, leaving room below it for the 0x00xx codes.
    /// </summary>
    public const int SHOWTEAMPANEL = 0x0100;
    public const int QUITTEAMPANEL = 0x0101;
    public const int INVITEJOINTEAM = 0x0102;
    public const int REQJOINTEAM = 0x0103;
    public const int AGREEJOINTEAM = 0x0104;
    public const int REFUSEJOININ = 0x0105;

    public const int ADDFRIEND = 0x0202;

    public const int EQUIPPANEL = 0x0403;
    public const int SELLREP = 0x0404;

    public const int SKILLPANEL = 0x0503;

    /// <summary>
    /// 0xA00 is the same value as 0x0A00, so these fit the high-byte grouping even though they are
    /// written with three digits.
    /// </summary>
    public const int SHOWSETPANEL = 0xA00;
    public const int HIDEJOYSTICK = 0xA02;

    public const int SHOWMALLPANEL = 0x0B00;
    public const int QUITMALLPANEL = 0x0B01;

    public const int QUITCHATPANEL = 0x0C01;
    public const int SHOWALERT = 0x0C02;

    public const int RIGHTROTARY_ADDEFFECT = 0x0D03;
    public const int RIGHTROTARY_SKILLCD = 0x0D04;
    public const int RIGHTROTARY_ADD = 0x0D05;

    public const int SPIRITTIPREFRESH = 0x0E03;

    public const int OPEN_OTHER_PANEL = 0x0F00;

    public const int WINDOW_CLOSETOAST = 0x1001;

    public const int SHOW_ZZHY_PANEL = 0x1016;

    public const int SHOWSPRITETOWERPANEL = 0x1022;

    public const int SHOWTESEWANFAPANEL = 0x1047;

    public const int FBCOUNTSTOP = 0x1200;
    public const int PKCOUNTSTART = 0x1201;
    public const int PKCOUNTSTOP = 0x1202;

    /// <summary>
    /// Values are hexadecimal, so after 0x1309 the next code, 0x1310, is seven higher in decimal,
    /// not one.
    /// </summary>
    public const int ADDACTIVATETIPS = 0x1300;
    public const int CLOSEACTIVATETIPS = 0x1301;
    public const int ADDACTIVITYTIPS = 0x1302;
    public const int CLOSEACTIVITYTIPS = 0x1303;
    public const int ADDCHANGITEMTIPS = 0x1304;
    public const int CLOSECHANGITEMTIPS = 0x1305;
    public const int ADDEQUIPTIPS = 0x1306;
    public const int CLOSEEQUIPTIPS = 0x1307;
    public const int ADDTASKTIPS = 0x1308;
    public const int CLOSETASKTIPS = 0x1309;
    public const int ADDVIPALERTTIPS = 0x1310;
    public const int CLOSEVIPALERTTIPS = 0x1311;
    public const int CLOSEREBORNSUCCESSTIPS = 0x1312;
    public const int ADDHDTSTIPS = 0x1313;
    public const int CLOSEHDTSTIPS = 0x1314;

    /// <summary>
    /// The login-flow codes fill 0x1400 to 0x1405, then 0x1410 to 0x1421. Values 0x1406 to 0x140F
    /// and 0x141A to 0x141F are left unused.
    /// </summary>
    public const int LOGINPANEL = 0x1400;
    public const int QUITLOGINPANEL = 0x1401;
    public const int SELECTCHARACTERPANEL = 0x1402;
    public const int QUITSELECTCHARACTERPANEL = 0x1403;
    public const int CREATECHARACTERPANEL = 0x1404;
    public const int QUITCREATECHARACTERPANEL = 0x1405;

    public const int SELECTSERVERPANEL = 0x1410;
    public const int QUITSELECTSERVERPANEL = 0x1411;

    public const int LOADINGPANEL = 0x1412;
    public const int QUITLOADINGPANEL = 0x1413;
    public const int OPENMAPLOADING = 0x1414;
    public const int QUITMAPLOADING = 0x1415;

    public const int BGPANEL = 0x1416;
    public const int QUITBGPANEL = 0x1417;

    /// <summary>
    /// 0x1419 is followed by 0x1420, a decimal jump of seven, for the same hexadecimal reason noted
    /// above.
    /// </summary>
    public const int AIFENGLOGIN = 0x1418;
    public const int CLOSEAIFENGLOGIN = 0x1419;

    public const int AIFENGCENTER = 0x1420;
    public const int CLOSEAFCENTER = 0x1421;

    public const int BACKLOGIN = 0x1600;
    public const int BACKSELECTCHAR = 0x1601;
    public const int ChANGEMAP = 0x1602;
    public const int GETUSEID = 0x1603;

    public const int OPEN_VIP_PANEL = 0x1700;

    public const int OPENCHONGZHIPANEL = 0x1702;

    public const int SHOWTASKPANEL = 0x1900;
    public const int QUITTASKPANEL = 0x1901;
    public const int UPDATETASKDATA = 0x1902;
    public const int UPDATETASKUI = 0x1903;

    public const int SHOWDIALOGPANEL = 0x1904;
    public const int QUITDIALOGPANEL = 0x1905;
    public const int UPDATEDIALOGUI = 0x1906;

    public const int SHOWRELIVEPANEL = 0x1A00;
    public const int QUITRELIVEPANEL = 0x1A01;

    public const int SHOWNONETWORKTIPS = 0x2000;
    public const int QUITNONETWORKTIPS = 0x2001;
    public const int SHOWCONNECTAGAINTIPS = 0x2002;
    public const int QUITCONNECTAGAINTIPS = 0x2003;
    public const int CONNECTAGAINTIPS = 0x2004;

    public const int SHOWNEWPLAYERTIPS = 0x3100;
    public const int QUITNEWPLAYERTIPS = 0x3101;

    public const int CANERASHAKE = 0x3400;

    /// <summary>
    /// This block is sparse, using 0x3502, 0x3504, 0x3508, 0x3515 and 0x3519 rather than a
    /// consecutive run.
    /// </summary>
    public const int SHOW_7DAY_PANEL = 0x3502;
    public const int SHOW_EVERY_DAY_PANEL = 0x3504;
    public const int SHOW_FULI_PANEL = 0x3508;
    public const int SHOW_CHAO_ZHI_PANEL = 0x3515;
    public const int SHOW_JIJIN_PANEL = 0x3519;


    public const int SHOWTRANSFERPANEL = 0x3600;
    public const int SHOWFCM = 0x3701;
    public const int QUITFCM = 0x3702;

    public const int MOUNT_ICONLOAD = 0x3C02;

    public const int SHOW_CZJL = 0x3D00;

    public const int TAB_TARGET = 0x4000;

    public const int SHOW_NEWFUNCTION_SPECIAL = 0x4300;

    public const int FUNPRETIP_INITIALIZE = 0x4400;

    public const int REQUEST_MALL = 0x4403;

    public const int SHOW_DISCOUNT_SHOPPING_PANEL = 0x4500;
    public const int QUIT_DISCOUNT_SHOPPING_PANEL = 0x4501;

    public const int SHOW_DUNGEONS_PANEL = 0x4600;
    public const int QUIT_DUNGEONS_PANEL = 0x4601;

    public const int SHOW_CHOUJIANG_PANEL = 0x4700;

    public const int Mouse_Click = 0x4800;

    public const int MAIN_CHARACTER_HP_CHANGE = 0x4900;

    public const int SHOW_SMALL_ASSISTANT_PANEL = 0x5000;
    public const int QUIT_SMALL_ASSISTANT_PANEl = 0x5001;

    public const int SHOW_RMBRANKING_PANEL = 0x5100;

    public const int SHOW_NEWYEAREQUIP_PANEL = 0x5200;

    public const int SHOW_ITEM_RECOMMENDPANEL = 0x5300;
    public const int QUIT_ITEM_RECOMMENDPANEL = 0x5301;

    /// <summary>
    /// These codes continue the 0x53xx block after the recommend-panel pair, and the block ends at
    /// 0x5308.
    /// </summary>
    public const int SHOW_EQUIP_QUICK_PUSH = 0x5302;
    public const int QUIT_EQUIP_QUICK_PUSH = 0x5303;

    public const int LOCALQUICKBUY = 0x5304; //根据ID在商店找物品

    public const int SHOW_UTIMATE_SKILL_TIP_PANEL = 0x5305;
    public const int QUIT_UTIMATE_SKILL_TIP_PANEL = 0x5306;

    public const int SHOW_NEW_UNLOCK_PANEL = 0x5307;
    public const int QUIT_NEW_UNLOCK_PANEL = 0x5308;

    public const int UPDATE_FB_TIME = 0x5400;

    /// <summary>
    /// The 0x80xx range holds codes that are not panel pairs. 0x8012 is skipped between DIE and
    /// MAGIC.
    /// </summary>
    public const int ATTACK = 0x8010;
    public const int DIE = 0x8011;
    public const int MAGIC = 0x8013;
    public const int RUN = 0x8014;
    public const int WALK = 0x8015;

    public const int GOTOEND = 0x8083;

    /// <summary>
    /// The order of declarations does not matter to the values: 0x801A and 0x8083 appear before
    /// 0x8001 to 0x8003, and all of them stay distinct.
    /// </summary>
    public const int CHANGE_UI_SIZE = 0x801A;

    /// <summary>
    /// 0x8001 to 0x8003 are the lowest values in the 0x80xx range and run consecutively.
    /// </summary>
    public const int DOWNNOTICE = 0x8001;

    public const int LITTLEMAP_PICK_UP = 0x8002;

    public const int REFRESH_EQUIP_POWER_TAG = 0x8003;
}
