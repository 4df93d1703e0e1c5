/*
 * Holds a version and description pair for XML serialization.
 */
using UnityEngine;
using System.Xml.Serialization; 
public class ManagerData
{
	public Data info;

	public struct Data	
	{		
		public string version;
		public string description;
	}
}
