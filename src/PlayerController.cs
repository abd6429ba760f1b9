using UnityEngine;

/// <summary>
/// The player's body: LevelManager2 stops it between levels and holds it on scrolling levels.
/// </summary>
public class PlayerController : MonoBehaviour {
	private Rigidbody2D body;
	
	void Awake () {
		body = GetComponent<Rigidbody2D>();
	}
	
	public void ResetVelocity(){
		body.velocity = Vector2.zero;
	}
	
	// hold the player: the body leaves the physics until TrueMove.
	public void FalseMove(){
		body.simulated = false;
	}
	
	public void TrueMove(){
		body.simulated = true;
	}
}
