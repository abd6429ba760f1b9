/*
 * Keeps the saved progress (high score, checkpoint level, ads removed, endless unlocked) and
 * writes it to or reads it from an XML file with XmlSerializer. Load copies the four fields from a
 * freshly deserialized object into this one, so references to the instance stay valid.
 */
using UnityEngine;
using System.IO;
using System.Xml.Serialization;

/// <summary>
/// The save file, datasave.xml in Application.persistentDataPath.
/// </summary>
public class DataObject {
	public static DataObject instance = null;
	
	public int highScore;
	public int checkPoint = 1;
	public bool adsRemoved;
	public bool endlessUnlocked;
	
	static string FilePath () {
		return Path.Combine(Application.persistentDataPath, "datasave.xml");
	}
	
	public void Save () {
		// File.Create truncates an existing save, so each Save replaces the whole file.
		using(FileStream stream = File.Create(FilePath())){
			new XmlSerializer(typeof(DataObject)).Serialize(stream, this);
		}
	}
	
	public void Load () {
		// no save yet: keep the defaults.
		if(!File.Exists(FilePath())){ return; }
		DataObject saved;
		using(FileStream stream = File.OpenRead(FilePath())){
			saved = (DataObject)new XmlSerializer(typeof(DataObject)).Deserialize(stream);
		}
		highScore = saved.highScore;
		checkPoint = saved.checkPoint;
		adsRemoved = saved.adsRemoved;
		endlessUnlocked = saved.endlessUnlocked;
	}
}
