using UnityEngine;
using System.IO;


public class Integrator : MonoBehaviour {	
	
	void Start () {
		
		// if our xml doesn't currently exist (first start of the game):
		if(!System.IO.File.Exists(System.IO.Path.Combine(Application.persistentDataPath, "datasave.xml"))){
			
			// check for any old prefs.
			if(DataObject.instance == null){
				DataObject.instance = new DataObject();
			}
			
			// Runs only when datasave.xml is absent, copying old prefs into the new save; missing
			// keys default to 0 and checkpoint 1.
			DataObject.instance.highScore = PlayerPrefs.GetInt("HighScore", 0);
			DataObject.instance.checkPoint = PlayerPrefs.GetInt("Check", 1);

			// save the current, or new xml to disk.
			DataObject.instance.Save();
		}
	}
}
