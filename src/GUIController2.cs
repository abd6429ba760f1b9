using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Writes the score, high score and level into the game's texts.
/// </summary>
public class GUIController2 : MonoBehaviour {
	public static GUIController2 instance = null;
	
	public Text scoreText;
	public Text highScoreText;
	public Text levelText;
	
	void Awake () {
		instance = this;
	}
	
	public void SetScores(int score, int highScore){
		scoreText.text = "Score: " + score;
		highScoreText.text = "High Score: " + highScore;
	}
	
	public void UpdateLevel(int level){
		levelText.text = "Level " + level;
	}
}
