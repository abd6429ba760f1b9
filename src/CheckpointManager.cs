using UnityEngine;

/// <summary>
/// Saves a beaten checkpoint level, so that the next game starts there.
/// </summary>
public class CheckpointManager : MonoBehaviour {
	public static CheckpointManager instance = null;
	
	// by level: the score a game resumed there starts with; above 0 marks a checkpoint.
	public int[] checkPoints;
	
	void Awake () {
		instance = this;
	}
	
	public void CheckForCheckPoint(int level){
		if(checkPoints[level] > 0){
			DataObject.instance.checkPoint = level;
			DataObject.instance.Save();
		}
	}
}
