/*
 * Shows a timed button for whichever daily activity is running now. On Awake it checks a remote
 * version number, refreshes the cached activity XML when that number is higher than the stored
 * one, and then loads either the cached copy or the bundled one into mObjs. Once InitStart is
 * called, CheckSystemTime runs every minute. It estimates the server clock and picks the first
 * activity whose time window contains it. If the player qualifies, the button is shown and
 * SetTimeCountLabel counts down the remaining seconds. Clicking the button sends the prepared
 * HDTS_MSG to _UIMsgReceive to open the tips panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.Xml;

public class HDTSController : MonoBehaviour {
	
	public UIMsgReceive _UIMsgReceive;
	public LittleMap _LittleMap;
	public GameObject HDTSButton;
	public UILabel TimeCountLabel;
	
	/// <summary>
	/// Tips-panel message built by CheckServerTime. It is empty when no activity matched or the
	/// position text was too short, and both the click handler and the display check treat empty as
	/// nothing to show.
	/// </summary>
	string HDTS_MSG = string.Empty;
	private DateTime SystemNow;
	/// <summary>
	/// Minutes left in the matched activity window, set by SetCountMin; 0 means no window matched
	/// in the latest check.
	/// </summary>
	private int CountMin = 0;
	/// <summary>
	/// Level parsed from the matched activity's level text. It stays 0 when that text doesn't
	/// parse, so every player then passes the level check.
	/// </summary>
	private int NeededLevel = 0;
	/// <summary>
	/// Seconds left on the countdown label; SetTimeCountLabel lowers it by one each second.
	/// </summary>
	private int mTime = 0;
	/// <summary>
	/// Set only after the XML gave at least one item; CheckSystemTime does nothing until then.
	/// </summary>
	private bool LoadXmlDown = false;
	
	private List<TaskActivityParam> mObjs = new List<TaskActivityParam>();
	/// <summary>
	/// One activity item parsed from the XML. A field stays null when its element is absent or
	/// empty.
	/// </summary>
	private struct TaskActivityParam {
        public string Type;
        /// <summary>
        /// Underscore-separated position text; parts 0, 1, 2 and, when present, part 4 go into the
        /// message.
        /// </summary>
        public string GoPos;
        public string Level;
        public string Drop;
        public string Desp;
		public string HDTSID;
        /// <summary>
        /// One or more HHMM-HHMM windows, joined by '/' when an activity has several per day.
        /// </summary>
        public string HDTSTime;
    }
	
	void Awake(){
		StartCoroutine("GetActivityVersion");
	}
	
	/// <summary>
	/// Cancelling first keeps repeated calls from stacking a second set of repeating invokes. The
	/// first check runs at once, and the click follows half a second later, so the panel opens by
	/// itself if that check found an activity.
	/// </summary>
	public void InitStart () {
		
		CancelInvoke("SetTimeCountLabel");
		CancelInvoke("CheckSystemTime");
		
		InvokeRepeating("CheckSystemTime", 0f, 60f);
		Invoke("HDTSButton_Click",0.5f);
	}
	
	/// <summary>
	/// Resets the countdown fields and stops both timers, so nothing reappears until InitStart is
	/// called again.
	/// </summary>
	public void ClearClose () {
		mTime = 0;
		CountMin = 0;
		HDTS_MSG = string.Empty;
		CancelInvoke("SetTimeCountLabel");
		CancelInvoke("CheckSystemTime");
		TimeCountLabel.text = string.Empty;
		HDTSButton.SetActive(false);
	}
	
	public void HDTSButton_Click(){
		
		// Uses the same three conditions CheckServerTime uses to show the button, so the panel
		// opens only while the button would be visible.
		if(CountMin > 0){
			
			if(Global.mInterClient.mMainCharacter.mLevel >= NeededLevel || Global.mInterClient.mMainCharacter.mRebornLevel > 0){
				
				if(!string.IsNullOrEmpty(HDTS_MSG)){
					
					InterSource.Msgparam mp = new InterSource.Msgparam();
					mp.msgType = UIMsgEumn.Open_Tips_HdTsMsg;
					_UIMsgReceive.HDTSSeed = -1;
					mp.param = HDTS_MSG;
					_UIMsgReceive.uiToui(mp);
				}
			}
		}
	}
	
	/// <summary>
	/// Waits until the character, the map target and the activity data exist. The countdown is
	/// cancelled before each recalculation so that CheckServerTime can restart it without a second
	/// repeating invoke.
	/// </summary>
	private void CheckSystemTime () {
		if (Global.mInterClient != null && Global.mInterClient.mMainCharacter != null && DisplayMap.mTarget != null && LoadXmlDown) {
			
			CancelInvoke("SetTimeCountLabel");
			CheckServerTime();
		}
	}
	
	private void CheckServerTime()
	{	
		mTime = 0;
		CountMin = 0;
		HDTS_MSG = string.Empty;
		
		// Estimated server clock in seconds: the UTC ticks since login, divided by 10,000,000
		// ticks per second, plus the character's load time value. For example, 90 seconds after
		// login with a load value of 1,000,000 gives 1,000,090.
		long nowTicks = System.DateTime.Now.ToUniversalTime().Ticks;
        long nowSeconds = (nowTicks-UIMsgReceive.LoginTime)/10000000L+Global.mInterClient.mMainCharacter.mLoadtime;
		SystemNow = StampToDateTime(nowSeconds.ToString());
		
		NeededLevel = 0;
		
		// Only the first matching activity is used: once CountMin becomes positive, the CountMin
		// == 0 test skips every later item.
		foreach(TaskActivityParam mObj in mObjs){
		
			if(!string.IsNullOrEmpty(mObj.HDTSTime) && CountMin == 0){
				
				if(mObj.HDTSTime.Contains("/")){
					string[] Times = mObj.HDTSTime.Split(new char[]{'/'});
					
					// The break below leaves only this inner loop; the outer loop then passes over
					// the remaining items because CountMin is no longer 0.
					for (int i = 0; i < Times.Length; i++) {
						if(!string.IsNullOrEmpty(Times[i]) && Times[i].Contains("-") && Times[i].Split(new char[]{'-'}).Length > 1){
							SetCountMin(Times[i].Split(new char[]{'-'})[0],Times[i].Split(new char[]{'-'})[1]);
							
							if(CountMin > 0){
								// Strips 'Lv.' and spaces, so 'Lv. 40' gives 40.
								int.TryParse(mObj.Level.Replace("Lv.",string.Empty).Replace(" ",string.Empty),out NeededLevel);
								
								// With fewer than three position parts HDTS_MSG stays empty, and
								// the button is hidden even though CountMin is positive.
								if(mObj.GoPos.Contains ("_")
								&& mObj.GoPos.Split(new char[]{'_'}).Length > 2)
								{
									if(mObj.GoPos.Split(new char[]{'_'}).Length > 4){
										// Fields are joined with '#'. The fifth position part is
										// used when there are at least five parts; otherwise the
										// literal 'none' takes its place.
										HDTS_MSG = mObj.HDTSID 
											+"#"+mObj.GoPos.Split(new char[]{'_'})[0]
											+"#"+mObj.GoPos.Split(new char[]{'_'})[1]
											+"#"+mObj.GoPos.Split(new char[]{'_'})[2]
											+"#"+mObj.GoPos.Split(new char[]{'_'})[4]
											+"#"+mObj.Desp
											+"#local:"+mObj.HDTSID+".png#"+mObj.Drop+"?||Local_Msg";
									}else{
										HDTS_MSG = mObj.HDTSID 
											+"#"+mObj.GoPos.Split(new char[]{'_'})[0]
											+"#"+mObj.GoPos.Split(new char[]{'_'})[1]
											+"#"+mObj.GoPos.Split(new char[]{'_'})[2]
											+"#none#"+mObj.Desp
											+"#local:"+mObj.HDTSID+".png#"+mObj.Drop+"?||Local_Msg";
									}
								}
								break;
							}
						}
					}
				}else{
					if(mObj.HDTSTime.Contains("-") && mObj.HDTSTime.Split(new char[]{'-'}).Length > 1){
						SetCountMin(mObj.HDTSTime.Split(new char[]{'-'})[0],mObj.HDTSTime.Split(new char[]{'-'})[1]);
						
						if(CountMin > 0){
							int.TryParse(mObj.Level.Replace("Lv.",string.Empty).Replace(" ",string.Empty),out NeededLevel);
							
							if(mObj.GoPos.Contains ("_")
							&& mObj.GoPos.Split(new char[]{'_'}).Length > 2)
							{
								if(mObj.GoPos.Split(new char[]{'_'}).Length > 4){
									HDTS_MSG = mObj.HDTSID
										+"#"+mObj.GoPos.Split(new char[]{'_'})[0]
										+"#"+mObj.GoPos.Split(new char[]{'_'})[1]
										+"#"+mObj.GoPos.Split(new char[]{'_'})[2]
										+"#"+mObj.GoPos.Split(new char[]{'_'})[4]
										+"#"+mObj.Desp
										+"#local:"+mObj.HDTSID+".png#"+mObj.Drop+"?||Local_Msg";
								}else{
									HDTS_MSG = mObj.HDTSID
										+"#"+mObj.GoPos.Split(new char[]{'_'})[0]
										+"#"+mObj.GoPos.Split(new char[]{'_'})[1]
										+"#"+mObj.GoPos.Split(new char[]{'_'})[2]
										+"#none#"+mObj.Desp
										+"#local:"+mObj.HDTSID+".png#"+mObj.Drop+"?||Local_Msg";
								}
								
								// In this single-window branch, activity id 3 is offered only
								// while the war state is 1. Otherwise its message is cleared and
								// the button ends up hidden.
								if(mObj.HDTSID == "3"){
									if(Global.mInterClient == null || Global.mInterClient.mWarState != 1){
										HDTS_MSG = string.Empty;
									}
								}
							}
							break;
						}
					}
				}
			}
		}
		
		// Reborn characters pass whatever their level.
		if(CountMin > 0){
			if(Global.mInterClient.mMainCharacter.mLevel >= NeededLevel || Global.mInterClient.mMainCharacter.mRebornLevel > 0){
				
				if(!string.IsNullOrEmpty(HDTS_MSG)){
					// SetIconPos runs only when the button's visibility actually changes, so the
					// minimap icons are laid out again just on show and hide.
					if(!HDTSButton.activeSelf){
						HDTSButton.SetActive(true);
						_LittleMap.SetIconPos();
					}
					
					// Turns minutes into seconds for the per-second countdown; CountMin 45 gives
					// 2700, first shown as 45:00.
					mTime = CountMin * 60;
					InvokeRepeating("SetTimeCountLabel", 0f, 1f);
					
					return;
				}
				
			}
		}
		
		// Reached when no window matched, the level check failed or the message is empty.
		CancelInvoke("SetTimeCountLabel");
		TimeCountLabel.text = string.Empty;
		if(HDTSButton.activeSelf){
			HDTSButton.SetActive(false);
			_LittleMap.SetIconPos();
		}
	}
	
	/// <summary>
	/// Writes MM:SS and then decrements, so a start of 125 shows 02:05, then 02:04. Minutes of 100
	/// or more print with three digits. At 0 it clears the label and hides the button until a later
	/// minute check finds an activity.
	/// </summary>
	void SetTimeCountLabel () {
		if(mTime > 0){
			int Min = mTime/60;
			int Sec = mTime%60;
			string MinStr = string.Empty;
			
			if(Min <= 0){
				MinStr = "00";
			}else if(Min < 10){
				MinStr = "0" + Min.ToString();
			}else{
				MinStr = Min.ToString();
			}
			
			string SecStr = string.Empty;
			if(Sec <= 0){
				SecStr = "00";
			}else if(Sec < 10){
				SecStr = "0" + Sec.ToString();
			}else{
				SecStr = Sec.ToString();
			}
			TimeCountLabel.text = MinStr + ":" + SecStr;
			mTime--;
		}else{
			mTime = 0;
			CancelInvoke("SetTimeCountLabel");
			TimeCountLabel.text = string.Empty;
			if(HDTSButton.activeSelf){
				HDTSButton.SetActive(false);
				_LittleMap.SetIconPos();
			}
		}
	}
	
	/// <summary>
	/// Parses HHMM times: the first two characters are the hour and the rest the minute, so '1930'
	/// is 19:30. Windows that end at or before their start, including ones wrapping past midnight,
	/// are ignored. CountMin is assigned only when SystemNow lies strictly inside the window,
	/// excluding both the start and the end minute. Example: for 1930-2100 at 20:15 the middle-hour
	/// branch gives (21-20)*60 - 15 + 0 = 45 minutes.
	/// </summary>
	private void SetCountMin(string starttime, string endtime){
		
		if(starttime.Length < 4 || endtime.Length < 4){
			return;
		}
		
		int starttimeHour;
		int.TryParse(starttime.Substring(0,2),out starttimeHour);
		int starttimeMinute;
		int.TryParse(starttime.Substring(2),out starttimeMinute);
		
		int endtimeHour;
		int.TryParse(endtime.Substring(0,2),out endtimeHour);
		int endtimeMinute;
		int.TryParse(endtime.Substring(2),out endtimeMinute);
		
		if(endtimeHour < starttimeHour){
			return;
		}
		if(endtimeHour == starttimeHour && endtimeMinute <= starttimeMinute){
			return;
		}
		
		if(SystemNow.Hour >= starttimeHour && SystemNow.Hour <= endtimeHour){
			// Window inside a single hour: 1200-1230 at 12:10 gives 30 - 10 = 20.
			if(endtimeHour == starttimeHour){
				if(SystemNow.Hour == starttimeHour && SystemNow.Minute > starttimeMinute && SystemNow.Minute < endtimeMinute){
					CountMin = endtimeMinute - SystemNow.Minute;
				}
			}else{
				if(SystemNow.Hour == starttimeHour){
					if(SystemNow.Minute > starttimeMinute){
						CountMin = ((endtimeHour - SystemNow.Hour)*60) - SystemNow.Minute + endtimeMinute;
					}
				}else if(SystemNow.Hour == endtimeHour){
					if(SystemNow.Minute < endtimeMinute){
						CountMin = endtimeMinute - SystemNow.Minute;
					}
				}else{
					CountMin = ((endtimeHour - SystemNow.Hour)*60) - SystemNow.Minute + endtimeMinute;
				}
			}
		}
	}
	
	/// <summary>
	/// Appending seven zeros multiplies the seconds by 10,000,000 to get ticks. These are added to
	/// the Unix epoch converted to local time, so the result is a local clock time.
	/// </summary>
	private DateTime StampToDateTime(string timeStamp)  
    {  
        DateTime dateTimeStart = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));  
        long lTime = long.Parse(timeStamp + "0000000");  
        TimeSpan toNow = new TimeSpan(lTime);  
        return dateTimeStart.Add(toNow);  
    } 
	
	/// <summary>
	/// The stored version defaults to 9, so the XML is fetched only when the server reports a
	/// version above both 9 and any version saved earlier. The new version is stored only after the
	/// file is written, so a failed download is tried again next time. GetData runs whether or not
	/// the version request succeeded.
	/// </summary>
	IEnumerator GetActivityVersion(){
		WWW getVersion = new WWW(InterSource.StaticData.MAINURL + "data/xml/TesewanfaXml/activityversion.inf");
		yield return getVersion;
		
		if(getVersion.error == null){
			int newVersion = 0;
			if(int.TryParse(getVersion.text,out newVersion)){
				int oldVersion = 0;
				oldVersion = PlayerPrefs.GetInt("ActivityVersion",9);
				if(newVersion>oldVersion){
					WWW rchd = new WWW(InterSource.StaticData.MAINURL + "data/xml/TesewanfaXml/rchd.xml");
					yield return rchd;
					if(rchd.error == null){
						Global.WriteBytes(InterSource.StaticData.SavePath+"/cache1/data/xml/TesewanfaXml/rchd.xml", rchd.bytes);
						PlayerPrefs.SetInt("ActivityVersion",newVersion);
					}else{
						Debug.Log("GetActivityXmlError: "+rchd.error);
					}
				}
			}
			GetData ();
		}else{
			Debug.Log("GetActivityVersionError:"+getVersion.error);
			GetData ();
		}
	}
	
	/// <summary>
	/// Prefers the downloaded cache. Without it, the part of the path before 'TesewanfaXml/' is
	/// replaced with Global.ASSERT_PATH to load the bundled copy.
	/// </summary>
	private void GetData ()
    {	
		string Path = InterSource.StaticData.SavePath+"/cache1/data/xml/TesewanfaXml/rchd.xml";
		if(System.IO.File.Exists(Path)){
			Path = "file://"+Path;
		}else{
			Path = Global.ASSERT_PATH+Path.Substring(Path.LastIndexOf("TesewanfaXml/"));
		}
		StartCoroutine(loadXml(Path));
    }
	
	private IEnumerator loadXml (string Path)
    {
		WWW getData = new WWW(Path);
		yield return getData;
		
		if (getData.error != null)
        {
			Debug.Log("WWWError: "+getData.error);
		}else{
			XmlDocument xmlDoc = new XmlDocument();
	        string strXml = System.Text.Encoding.UTF8.GetString(getData.bytes, 0, getData.bytes.Length);
	        // Removes a leading byte-order mark together with the XML declaration before parsing.
	        xmlDoc.LoadXml(strXml.Replace("\ufeff<?xml version=\"1.0\" encoding=\"UTF-8\"?>",string.Empty));
			
			XmlNodeList nodeList = null;
	        try
	        {
	            nodeList = Global.SelectNodeFromXmlDocument(xmlDoc, "xml").ChildNodes;
	        }
	        catch
	        {
	            
	        }
			// Clearing first makes a reload replace the list instead of adding to it.
			mObjs.Clear();
			foreach (XmlNode xn in nodeList)
			{
	            // Only 'item' children of the root become activities, and unknown child elements
	            // are ignored.
	            if (xn.Name == "item"){
					TaskActivityParam mObj = new TaskActivityParam();
					mObj.Type = "每日活动";
					
					foreach (XmlNode itemNode in xn.ChildNodes)
		            {
		                switch (itemNode.Name)
		                {
							case("hdtsid"):
								if (!string.IsNullOrEmpty(itemNode.InnerText)){
									mObj.HDTSID = itemNode.InnerText;
								}
								break;
							case("hdtstime"):
								if (!string.IsNullOrEmpty(itemNode.InnerText)){
									mObj.HDTSTime = itemNode.InnerText;
								}
								break;
		                    case ("position"):
		                        if (!string.IsNullOrEmpty(itemNode.InnerText))
		                        {
		                            mObj.GoPos = itemNode.InnerText;
		                        }
		                        break;
		                    case ("level"):
		                        if (!string.IsNullOrEmpty(itemNode.InnerText))
		                        {
		                            mObj.Level = itemNode.InnerText;
		                        }
		                        break;
		                    case("reward"):
		                        if (!string.IsNullOrEmpty(itemNode.InnerText))
		                        {
		                            mObj.Drop = itemNode.InnerText;
		                        }
		                        break;
		                    case ("desp"):
		                        if (!string.IsNullOrEmpty(itemNode.InnerText))
		                        {
		                            mObj.Desp = itemNode.InnerText;
		                        }
		                        break;
		                }
		                
		            }
					mObjs.Add(mObj);
				}
			}
			if(mObjs.Count > 0){
				LoadXmlDown = true;
			}
		}
	}
}
