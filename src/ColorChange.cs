using UnityEngine;

/// <summary>
/// A cloud: the player's first touch lights it up and scores 1.
/// </summary>
public class ColorChange : MonoBehaviour {
	public bool triggered;
	public Color litColor = new Color(1f, 0.85f, 0.2f);
	
	void OnTriggerEnter2D (Collider2D other) {
		if(!triggered && other.CompareTag("Player")){
			triggered = true;
			GetComponent<SpriteRenderer>().color = litColor;
			LevelManager2.instance.AddScore(1);
		}
	}
}
