using UnityEngine;

/// <summary>
/// On levels tagged MoveCam, scrolls the camera up after the player.
/// </summary>
public class CameraController : MonoBehaviour {
	public static CameraController instance = null;
	
	// the scroll's running speed; LevelManager2 resets it when a level loads.
	public Vector3 velocity;
	public float smoothTime = 0.5f;
	
	private Transform player;
	
	void Awake () {
		instance = this;
	}
	
	void Start () {
		player = GameObject.FindGameObjectWithTag("Player").transform;
	}
	
	void Update () {
		if(LevelManager2.instance.moveCam){
			Vector3 target = new Vector3(transform.position.x, player.position.y, transform.position.z);
			transform.position = Vector3.SmoothDamp(transform.position, target, ref velocity, smoothTime);
		}
	}
}
