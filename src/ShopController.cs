using UnityEngine;

/// <summary>
/// Keeps the endless-mode button and the shop button mutually exclusive, driven by
/// DataObject.instance.endlessUnlocked.
/// </summary>
public class ShopController : MonoBehaviour {
	public Canvas shopCanvas;
	public GameObject iapPanel;
	public GameObject mainPanel;
	public GameObject ShopCanvas;
	public GameObject EndlessButton;
	public GameObject ShopButton;


	/// <summary>
	/// Creates and loads DataObject.instance when it is missing, because Start and CloseShop read
	/// it without a null check.
	/// </summary>
	void Awake(){
		//Awake is called when the object is initialized, even before Start
		//When the game first runs hide the shop canvas
		ShopCanvas.SetActive(false);
		Debug.Log("Shop Canvas is Hidden");

		//Hides the endless button
		EndlessButton.SetActive (false);
		Debug.Log ("Endless Button is Hidden");

		//first check for data file
	if (DataObject.instance == null) {
			//if not found create a new one
			DataObject.instance = new DataObject();
			//load up that file
			DataObject.instance.Load();
			//return to user
			Debug.Log ("Data File Loaded");
		}

		//check for endless unlocked purchase
		if (!DataObject.instance.endlessUnlocked) { // if false, hide
			EndlessButton.SetActive (false);
			ShopButton.SetActive (true);
			//save the data file
			DataObject.instance.Save ();
			//return to user with a notice
			Debug.Log ("Endless Button Hidden on Start");
		} else if (DataObject.instance.endlessUnlocked) { // if true, show
			EndlessButton.SetActive (true); //if true, show
			ShopButton.SetActive (false);
			//save the data file
			DataObject.instance.Save ();
			//return to user with a notice
			Debug.Log ("Purchase Made, Button Not Hidden on Start");
		}

		if (!DataObject.instance.endlessUnlocked) {
			DataObject.instance.Load ();
			Debug.Log ("Data File Checked & Loaded False");
		} else if (DataObject.instance.endlessUnlocked) {
			DataObject.instance.Load ();
			Debug.Log ("Data File Checked & Loaded True");
		}
	}

	/// <summary>
	/// Repeats the button choice after Awake's final Load, so the buttons follow the flag as last
	/// loaded.
	/// </summary>
	void Start (){
		//Start is run AFTER Awake
		//This is done so that the visibility of the button is handled
		//before the game begins
		if (!DataObject.instance.endlessUnlocked) { // if false, hide
			EndlessButton.SetActive (false);
			ShopButton.SetActive (true);
			//save the data file
			DataObject.instance.Save ();
			//return to user with a notice
			Debug.Log ("Purchasers Set");
		} else if (DataObject.instance.endlessUnlocked) { // if true, show
			EndlessButton.SetActive (true); //if true, show
			ShopButton.SetActive (false);
			//save the data file
			DataObject.instance.Save ();
			//return to user with a notice
			Debug.Log ("Purchase Has Been Made");
		}
	}

	public void OpenShop(){
		//first enable the canvas
		shopCanvas.enabled = true;
		ShopCanvas.SetActive (true);
	}

	public void CloseShop(){
		//first disable the canvas
		shopCanvas.enabled = false;

		//check for endless unlocked purchase
		if (!DataObject.instance.endlessUnlocked) { // if false, hide
			EndlessButton.SetActive (false);
			//save the data file
			DataObject.instance.Save ();
			//return to user with a notice
			Debug.Log ("Endless Button Hidden on Start");
		} else if (DataObject.instance.endlessUnlocked) { // if true, show
			EndlessButton.SetActive (true); //if true, show
			ShopButton.SetActive (false);
			//save the data file
			DataObject.instance.Save ();
			//return to user with a notice
			Debug.Log ("Purchase Made, Button Not Hidden on Start");
		}
	}


	/// <summary>
	/// The main and IAP panels are swapped so only one of them is active at a time.
	/// </summary>
	public void OpenIAP(){
		mainPanel.SetActive(false);
		iapPanel.SetActive(true);
	}
	
	public void CloseIAP(){
		mainPanel.SetActive(true);
		iapPanel.SetActive(false);
	}
}
