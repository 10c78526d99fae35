/*
 * Persists a set of integer game settings and counters as an XML file. Each public field maps to
 * an element named option1 to option13 under a GameEnvManager root, so renaming an element tag
 * stops earlier saved files from loading that value. LoadXml builds a new instance from a file,
 * and SaveXml writes the current instance back.
 */
using UnityEngine;

using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

[XmlRoot("GameEnvManager")]
public class GameEnvManager {

	/// <summary>
	/// When an element is missing from the file, the deserializer keeps that field's initializer
	/// value of 0.
	/// </summary>
	[XmlElement("option1")]
	public int BestScore = 0;
	
	[XmlElement("option2")]
	public int current_coins = 0;
	
	[XmlElement("option3")]
	public int score = 0;

	
	[XmlElement("option4")]
	public int total_coin = 0;

	
	[XmlElement("option5")]
	public int scoreshare = 0;

		
	[XmlElement("option6")]
	public int musicon_off = 0;
	[XmlElement("option7")]
	public int soundson_off =0;


	[XmlElement("option8")]
	public int shoes_have = 0;


	[XmlElement("option9")]
	public int mase_have = 0;


	[XmlElement("option10")]
	public int fly_have = 0;


	[XmlElement("option11")]
	public int pocket_have = 0;


	[XmlElement("option12")]
	public int louis_have = 0;


	[XmlElement("option13")]
	public int life_pack = 0;
	
	
	protected string UTF8ByteArrayToString(byte[] characters) {
		
		UTF8Encoding encoding = new UTF8Encoding();
		string constructedString = encoding.GetString(characters);
		return (constructedString);
	}
	protected static Byte[] StringToUTF8ByteArray(string pXmlString) {
		UTF8Encoding encoding = new UTF8Encoding();
		Byte[] byteArray = encoding.GetBytes(pXmlString);
		return byteArray;
	}

	/// <summary>
	/// Reads the whole file as text, re-encodes it to UTF-8 bytes and deserializes it from memory.
	/// Any failure, such as a missing file or malformed XML, is logged and yields null, which the
	/// caller in GlobalController replaces with defaults.
	/// </summary>
	public static GameEnvManager LoadXml(string assetPath) 
	{

		try 
		{
			StreamReader sr = File.OpenText( assetPath );
			
			string data = sr.ReadToEnd();
			
			sr.Close();
			
			
			XmlSerializer ser = new XmlSerializer(typeof(GameEnvManager));
			
			MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(data));
			
			return ser.Deserialize( XmlReader.Create( memoryStream ) ) as GameEnvManager;
		}
		
		catch(Exception ex) 
		{
			Debug.Log( ex.Message );
		}
		
		return null;
	}

	/// <summary>
	/// Serializes into memory first and opens the file only after that succeeds. Returns true once
	/// the file is written, and false after logging any exception.
	/// </summary>
	public bool SaveXml(string assetPath)
	{
	string stringData = null;

	try
	{					
						MemoryStream memoryStream = new MemoryStream();
						XmlSerializer xmlSerializer = new XmlSerializer(typeof(GameEnvManager));
						XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);

						xmlSerializer.Serialize(xmlTextWriter, this);

						stringData = UTF8ByteArrayToString(memoryStream.ToArray());
						
					
						FileInfo t = new FileInfo(assetPath);
						// CreateText makes the file or truncates an existing one.
						StreamWriter sw = t.CreateText();
						
				
						
						sw.Write(stringData);
						
						sw.Close();
						return true;

				}
				catch (Exception ex) 
				{
						Debug.Log(ex.Message + "," + ex.ToString());
				}
	
	return false;
	}


}
