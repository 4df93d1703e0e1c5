using UnityEngine;
using System;
using System.Xml.Serialization; 
[System.Serializable]

public class GameSateData : MonoBehaviour {

	public ManagerData myData;
	private string _data;
	public string Data
	{
		get{return _data;}
		set{_data = value;}
	}

    void Awake()
    {
        myData = new ManagerData();
    }

	/// <summary>
	/// Reads the version file kept in the data folder; the first start writes it.
	/// </summary>
	void Start()
	{
		LoadData();
		if(_data == String.Empty)
		{
			SaveData();
		}
	}
	
	/// <summary>
	/// Overwrites whatever was loaded with fixed version "1.0.0" before writing.
	/// </summary>
	public void SaveData()
	{
		this.ManageData();
		//serialize our myData object
		_data = GameStateXML.SerializeObject(myData, "ManagerData");
		GameStateXML.CreateXML("ResVersion.xml" ,_data);
		Debug.Log(_data);
	}

	public void ManageData()
	{
		myData.info.version = "1.0.0";
		myData.info.description = "检测到最新资源，请及时更新！";
	}

	/// <summary>
	/// A missing or empty file keeps the current myData.
	/// </summary>
	public void LoadData()
	{
		//load our serialize object into a string
		_data = GameStateXML.LoadXML("ResVersion.xml");
		//when inside the Unity editor if nothing has been loaded or saved yet LoadGameData will throw an exception because its trying to
		//load in an empty string, just check to make sure that we have loaded a string first
		
		if(_data != String.Empty)
		{
			//deserialize data into our myData object  
			myData = (ManagerData)GameStateXML.DeserializeObject(_data, "ManagerData");
		}
		
		Debug.Log(_data);
	}
}
