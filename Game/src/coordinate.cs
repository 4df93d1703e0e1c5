/*
 * Holds two static tables shared by every instance: hex color strings keyed by item text field,
 * filled in Start, and equipment coordinates keyed by id. LoadEquipInside fills the coordinates
 * once per run. Its coroutine compares a remote version number with a cached one. It then reads
 * the data from the server, caching it, or from the cache, and parses the records into
 * CoordinateDate.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class coordinate : MonoBehaviour {
	public static Dictionary<int,Vector2> CoordinateDate = new Dictionary<int, Vector2>();
	public static Dictionary<string,string> I_Color=new Dictionary<string, string>();//颜色表
	
	// Use this for initialization
	void Start () 
	{
		I_Color["i_name"] = "fedc33";	               //物品名字颜色 
		I_Color["i_name_upgrade_lv"] = "ffffff";	   //装备升级等级颜色
		I_Color["i_weight"] = "ffffff";			   //物品重量颜色
		I_Color["i_flag"] = "ccbb77";		           //品级颜色
		I_Color["i_sell_price"] = "dc9855";		   //物品售价颜色	
		I_Color["i_desp"] = "ffff00";		           //描述文本颜色	
		I_Color["i_need_ok"] = "00ff00";             //能使用颜色
		I_Color["i_need_fail"] = "ff0000";           //不能使用颜色
		I_Color["i_duration"] = "ffffff";            //耐久度颜色
		I_Color["i_domain_base"] = "87ba55";         //装备基本属性名字颜色
		I_Color["i_value_base"] = "ffffff";          //装备基本属性值颜色
		I_Color["i_validate"] = "ffffff";            //属性气泡值（耐久度）xxx/xxx颜色
		I_Color["i_upgrade_star"] = "ffff00";         //物品升星星星数颜色
		I_Color["i_value_add"] = "3386b9";            //物品升星加成属性颜色
		I_Color["i_domain_adv"] = "ed6655";           //装备进阶属性名字颜色
		I_Color["i_value_jiping"] = "3386b9";         //装备进阶属性值颜色
		I_Color["i_value_upgrade"] = "87ba55";        //装备升级属性增加量颜色
		I_Color["i_title_upgrade"] = "ccbb77";        //装备升级标题颜色
		I_Color["i_title_jiping"] = "ccbb77";         //装备进阶标题颜色
		I_Color["i_title_plus_succ"] = "ffff00";      //装备强化(附魔)成功标题颜色
		I_Color["i_title_plus_fail"] = "aaaaaa";      //装备强化(附魔)失败或未强化或未附魔标题颜色
		I_Color["i_value_plus_succ"] = "ffffff";      //装备强化(附魔)成功属性增加量颜色
		I_Color["i_value_plus_fail"] = "aaaaaa";      //装备强化(附魔)失败或未强化或未附魔属性增加量颜色
		I_Color["i_domain_plus_succ"] = "ffff00";     //装备强化(附魔)成功属性名字颜色
		I_Color["i_domain_plus_fail"] = "aaaaaa";     //装备强化(附魔)失败或未强化或未附魔属性名字颜色
		I_Color["i_invalidate"] = "ffffff";           //装备属性属性已废值xxx/xxx颜色
		I_Color["i_power"] = "ff9900";                //战斗力数值颜色
		LoadEquipInside();
	}
	//加载装备内套坐标
	public void LoadEquipInside( )
	{
		// Once any coordinate is loaded, later calls do nothing. The coroutine is started by name
		// so that StopCoroutine with the same name can end an earlier run first.
		if( CoordinateDate.Count > 0 )return;
		StopCoroutine( "NetLoadEquipInside" );
		StartCoroutine( "NetLoadEquipInside" );
	}
	
	private IEnumerator NetLoadEquipInside()
	{
		WWW netVerRequest = new WWW( InterSource.StaticData.MAINURL + "data/xml/EquipInside/EquipInsideVer.txt");
		yield return netVerRequest;
		bool loadNetData = false;
		if( File.Exists( Global.APP_Path + "/cache1/xml/EquipInside/EquipInsideVer.txt" ) )
		{
			WWW localVerRequest = new WWW("file://" + Global.APP_Path + "/cache1/xml/EquipInside/EquipInsideVer.txt");
			yield return localVerRequest;
			if ( localVerRequest.error != null )
			{
				loadNetData = true;
			}
			else
			{
				try{
				int netVer = 0;
				int localVer = 0;
				// An empty or non-numeric version stays 0, so the server copy is used only when
				// its version is strictly higher, e.g. 5 against a cached 4; equal versions keep
				// the cache. A failed local read or any exception here also picks the server.
				if( System.Text.Encoding.UTF8.GetString( netVerRequest.bytes, 0, netVerRequest.bytes.Length ) != string.Empty)
				int.TryParse(System.Text.Encoding.UTF8.GetString( netVerRequest.bytes, 0, netVerRequest.bytes.Length ), out netVer);
				if( System.Text.Encoding.UTF8.GetString( localVerRequest.bytes, 0, localVerRequest.bytes.Length ) != string.Empty)
				int.TryParse(System.Text.Encoding.UTF8.GetString( localVerRequest.bytes, 0, localVerRequest.bytes.Length ), out localVer);
				
				if( netVer > localVer )
				{
					loadNetData = true;
				}
				}catch( System.Exception ){ loadNetData = true; }
			}
		}
		else
		{
			loadNetData = true;  
		}
		if( loadNetData )
		{
			WWW www = new WWW( InterSource.StaticData.MAINURL + "data/xml/EquipInside/EquipInside.txt" );
			yield return www;
			if( www.error != null )
			{
				// A failed download retries every 5 seconds, with no limit, in a new coroutine
				// that fetches the version again too.
				yield return new WaitForSeconds( 5 );
				StartCoroutine( "NetLoadEquipInside" );
			}
			else
			{
				string data = www.text;
				// Records are "key#x#y" separated by ';', e.g. "1#10#20;2#30#40;" gives 1 →
				// (10,20) and 2 → (30,40). A field that fails to parse becomes 0.
				string []records = data.Split( new char[]{';'},System.StringSplitOptions.RemoveEmptyEntries );
				int key = 0;
				int _x = 0;
				int _y = 0;
				// Records are read last to first, so for a repeated key the earliest record is
				// written last and wins: "5#1#1;5#2#2" leaves 5 → (1,1).
				for( int i = records.Length - 1; i >= 0 ; --i )
				{
					string []fields = records[i].Split( new char[]{'#'}, System.StringSplitOptions.RemoveEmptyEntries );
					// A record with fewer than three fields (e.g. the line break after the last ';') is skipped.
					if( fields.Length < 3 )continue;
					int.TryParse( fields[0], out key );
					int.TryParse( fields[1], out _x );
					int.TryParse( fields[2], out _y );
					CoordinateDate[key] = new Vector2( _x, _y );
				}
				
				// The data is written before the version, so a cache whose data failed to write
				// never claims the new version.
				Global.WriteBytes( Global.APP_Path + "/cache1/xml/EquipInside/EquipInside.txt", www.bytes );
				Global.WriteBytes( Global.APP_Path + "/cache1/xml/EquipInside/EquipInsideVer.txt", netVerRequest.bytes );
			}
		}
		else
		{
			WWW www = new WWW("file://" + Global.APP_Path + "/cache1/xml/EquipInside/EquipInside.txt");
			yield return www;
			// If the cached data can't be read, nothing is loaded and no retry is made;
			// CoordinateDate stays empty, so a later LoadEquipInside call tries again.
			if( www.error == null )
			{
				string data = www.text;
				string []records = data.Split( new char[]{';'},System.StringSplitOptions.RemoveEmptyEntries );
				int key = 0;
				int _x = 0;
				int _y = 0;
				for( int i = records.Length - 1; i >= 0 ; --i )
				{
					string []fields = records[i].Split( new char[]{'#'}, System.StringSplitOptions.RemoveEmptyEntries );
					if( fields.Length < 3 )continue;
					int.TryParse( fields[0], out key );
					int.TryParse( fields[1], out _x );
					int.TryParse( fields[2], out _y );
					CoordinateDate[key] = new Vector2( _x, _y );
				}
			}
		}
	}
	
}
