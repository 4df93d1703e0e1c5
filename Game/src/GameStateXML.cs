/*
 * Converts objects to and from XML text and keeps that text in files under Global.APP_Path.
 * SerializeObject and DeserializeObject find the type by name and pass the text through the UTF-8
 * helpers. CreateXML and LoadXML write and read a file by name, and LoadXML returns empty text
 * when the file does not exist.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Xml; 
using System.Xml.Serialization; 

public class GameStateXML : MonoBehaviour
{
	public static string UTF8ByteArrayToString(byte[] characters)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		return encoding.GetString(characters,0,characters.Length);
	}
	
	public static byte[] StringToUTF8ByteArray(string pXmlString)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		return encoding.GetBytes(pXmlString);
	}
	
	public static string SerializeObject(object pObject, string typeName)
	{
		// Type.GetType with a bare name searches only the calling assembly and the core library,
		// so typeName must be an unqualified type name such as "ManagerData".
		Type type = Type.GetType(typeName);

		string xmlizedString = null;
		
		MemoryStream memoryStream = new MemoryStream();
		
		XmlSerializer xs = new XmlSerializer(type);
		
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8); 
		
		xs.Serialize(xmlTextWriter, pObject); 
		
		memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
		
		xmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
		
		return xmlizedString;
	}
	
	public static object DeserializeObject(string pXmlizedString, string myType)
	{
		Type type = Type.GetType(myType);
		
		XmlSerializer xs = new XmlSerializer(type);
		
		MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
		
		XmlTextReader xmlTextReader = new XmlTextReader(memoryStream);
		// With no resolver, the reader does not fetch external DTDs or entities that the text
		// refers to.
		xmlTextReader.XmlResolver = null;
		
		return xs.Deserialize(xmlTextReader);
	}
	
	public static void CreateXML(string _FileName,string _data)
	{		
        string appPath = Global.APP_Path + "/";
		StreamWriter sw ;
		FileInfo file = new FileInfo(appPath + _FileName);
        Debug.Log (appPath + _FileName);
		// An existing file is deleted and recreated, so its old content is replaced whole and
		// never left partly overwritten.
		if(!file.Exists)
		{
			sw = file.CreateText();
		}else
		{
			file.Delete();
			sw = file.CreateText();
		}
		sw.Write(_data);
		sw.Close();
	}

	public static string LoadXML(string _FileName)
	{
        string appPath = Global.APP_Path + "/";
		if(!File.Exists(appPath + _FileName))
		{
			return string.Empty;
		}
		
		StreamReader reader = File.OpenText(appPath + _FileName);
		string _info = reader.ReadToEnd();
		reader.Close();		
		return _info;
	}
}
