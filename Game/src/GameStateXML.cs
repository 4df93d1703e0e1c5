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
		string constructedString = encoding.GetString(characters,0,characters.Length);
		return constructedString;
	}
	
	public static byte[] StringToUTF8ByteArray(string pXmlString)
	{
		UTF8Encoding encoding = new UTF8Encoding();
		byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}
	
	/// <summary>
	/// typeName must resolve through Type.GetType, which only finds types in the calling or core
	/// assemblies unless it is assembly-qualified.
	/// </summary>
	public static string SerializeObject(object pObject, string typeName)
	{
		Type type = Type.GetType(typeName);

		string xmlizedString = null;
		
		MemoryStream memoryStream = new MemoryStream();
		
		XmlSerializer xs = new XmlSerializer(type);
		
		XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8); 
		
		xs.Serialize(xmlTextWriter, pObject); 
		
		// Output is UTF-8 bytes decoded back to a string; the XML declaration says utf-8 so the
		// round trip matches.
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
		// No resolver, so external entities and DTDs in the file are not fetched.
		xmlTextReader.XmlResolver = null;
		
		return xs.Deserialize(xmlTextReader);
	}
	
	public static void CreateXML(string _FileName,string _data)
	{		
        string m_APP_Path = Global.APP_Path + "/";
		StreamWriter sw ;
		// An existing file is deleted and recreated, so the write fully replaces its content.
		FileInfo t = new FileInfo(m_APP_Path + _FileName);
        Debug.Log (m_APP_Path + _FileName);
		if(!t.Exists)
		{
			sw = t.CreateText();
		}else
		{
			t.Delete();
			sw = t.CreateText();
		}
		sw.Write(_data);
		sw.Close();
	}

	public static string LoadXML(string _FileName)
	{
        string m_APP_Path = Global.APP_Path + "/";
		if(!File.Exists(m_APP_Path + _FileName))
		{
			return string.Empty;
		}
		
		StreamReader r = File.OpenText(m_APP_Path + _FileName);
		string _info = r.ReadToEnd();
		r.Close();		
		return _info;
	}
}
