using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

/// <summary>
/// Swaps level layout prefabs from Resources inside one scene, tracking score, high score and ads.
/// </summary>
public class LevelManager2 : MonoBehaviour {
	public static LevelManager2 instance = null;
	
	
	public int firstLevel = 1;
	public float levelDelay = 1f;
	
	public int currentScene;
	public bool moveCam;
	private int sceneToLoad;
	
	public int[] requiredScore;
	public Vector3[] playerPositions;
	
	private Transform player;
	private PlayerController controller;
	private GameObject currentLoaded;
	
	private AudioSource audio;
	
	private ColorChange[] clouds;
	
	private int score;
	public int highScore;
	
	public void AddScore(int toBeAdded){
		
		// The score reaches the high score and GUI before the level check, so a cloud that
		// finishes a level is counted first.
		score += toBeAdded;
		
		SetHighscore(score, true);
		
		GUIController2.instance.SetScores(score, highScore);
		
		CheckForLevelChange();
	}
	
	void Awake () {
		instance = this;
	}
	
	public string iosGameId;
	public string androidGameId;
	public bool enableTestMode;
	
	void Start () {
		AdsInit ();
		player = GameObject.FindGameObjectWithTag("Player").transform;
		controller = player.gameObject.GetComponent<PlayerController>();
		audio = GetComponent<AudioSource>();
		
		//can't say LEVEL since our "check point" level might be different!
		sceneToLoad = DataObject.instance.checkPoint;
		ChangeLevel();
	}
	
	// The ad interval
	public int adInterval = 6;
	
	/// <summary>
	/// Called directly by ChangeLevel; it reads currentScene, already set there, rather than the
	/// level argument.
	/// </summary>
	void OnLevelWasLoaded(int level){
		
		
		// if for some reason we don't have a xml object:
		//(e.g. pressing play in a level rather than starting at the first, when we've already played the game)
		if(DataObject.instance == null){
			// create a new object.
			DataObject.instance = new DataObject();
			DataObject.instance.Load();
		}
		
		//Show an ad at the ad interval
		if(!DataObject.instance.adsRemoved) //IF AD PUrchase not made then show ads
		{
			ShowAd();
		}
		
		//score based on level
		if(currentScene == firstLevel){
			score = 0;
		}else if(currentScene == DataObject.instance.checkPoint){
			score = CheckpointManager.instance.checkPoints[currentScene];
		}
		
		// get highscore:
		highScore = DataObject.instance.highScore;
		
		// Indexed by level number, so playerPositions needs an entry for every level.
		player.transform.position = playerPositions[currentScene];
		
		GameObject[] gos = GameObject.FindGameObjectsWithTag("Platform");
		clouds = new ColorChange[gos.Length];
		// Every Platform-tagged object needs a ColorChange, or CheckForLevelChange fails when
		// reading triggered.
		for(int i = 0; i < gos.Length; i++){ clouds[i] = gos[i].GetComponent<ColorChange>(); }
		
		GUIController2.instance.UpdateLevel(currentScene);
	}
	
	public void CheckForLevelChange(){
		
		// check if we triggered enough clouds to change to the next level:
		bool test = true;
		// All clouds must be triggered; with no platforms the loop passes and the level advances
		// at once.
		for(int i=0; i<clouds.Length; i++) 
		{ 
			if(!clouds[i].triggered) { test = false; break; }
		}
		
		//if we triggered enough clouds:
		if(test)
		{ 
			if(CheckpointManager.instance != null){CheckpointManager.instance.CheckForCheckPoint(currentScene);}
			
			// Move on to the next level.
			sceneToLoad = currentScene + 1; //move on to the next level
			
			//play the score sound since we "beat" the level:
			if(audio!=null && audio.clip!=null && Random.Range(1, 5) == 3){
				audio.Play();
			}
			
			// invoke - delay the level change to give the success sound a chance to play.
			Invoke("ChangeLevel", levelDelay);
		}
	}
	
	public void ChangeLevel(){
		currentScene = sceneToLoad;
		SetHighscore(score, true);
		
		if(currentLoaded != null){ Destroy(currentLoaded); }
		
		controller.ResetVelocity();
		
		// The prefab name is built from the level number, e.g. "Level Layout 3".
		currentLoaded = (GameObject)Resources.Load("Level Layout "+ sceneToLoad);
		if(currentLoaded != null){ currentLoaded = (GameObject)Instantiate(currentLoaded, Vector3.zero, Quaternion.identity); }
		moveCam = currentLoaded != null && currentLoaded.CompareTag("MoveCam");
		
		
		
		Vector3 targetPosition = new Vector3(0, 0, -10); 
		Camera.main.transform.position = targetPosition;
		CameraController.instance.velocity = Vector3.zero;
		
		
		//if there is something to scroll:
		if(moveCam)
		{
			controller.FalseMove();
			// On scrolling levels, player movement is held for 2 seconds.
			Invoke("CallTrueMove", 2);
		}
		
		OnLevelWasLoaded(sceneToLoad);
		
		
	
	}
	
	//DATA FILE INFO SAVE AND HIGHSCORE
	public void SetHighscore(int currentScore, bool save){
		// Only a strictly higher score is reported and saved; an equal score does nothing.
		if(currentScore > highScore){
						
					highScore = currentScore;
			Social.ReportScore (highScore, "LEADERBOARD_ID_PLACEHOLDER", (bool success) => {}); //Leaderboard
			Debug.Log ("The Score Has Changed and Updated to Leaderboards");
					
					if(save == true){
						//save the data file
						DataObject.instance.highScore = highScore;
						DataObject.instance.Save();
					}
		} // if score > levelmanger highscore
	} // set highscore
		
	public void OnDeath(){
		//load death screen
		SceneManager.LoadScene(0);
		
		//Save the data file just in case
		if(DataObject.instance != null){
			DataObject.instance.Save ();
		}
	} //ondeath
	
	private void CallTrueMove(){
		controller.TrueMove();
	}// calltruemoved
	
	//AD Initialize
	private void AdsInit(){
		//setting our ID
		string gameID = null;
		gameID = androidGameId;
#if UNITY_IOS
		gameID = iosGameId;
#endif
		
		//check if ads are supported and ads not removed
		if (Advertisement.isSupported && !Advertisement.isInitialized && !DataObject.instance.adsRemoved){ //IAP implementation
			Advertisement.Initialize(gameID, enableTestMode);
		}
	}//ad initialize
	
	//Display an Ad
	private void ShowAd(){
		// With adInterval 6, ads show at levels 7, 13, 19 and so on; levels below the interval
		// never show one.
		if(Advertisement.IsReady() && currentScene >= adInterval && currentScene % adInterval == 1 && !DataObject.instance.adsRemoved){ //IAP Removal - IAP implementation
			Advertisement.Show ();
		}
	}//show Ad
}
