/*
 * Escape moves the quit dialog to the origin; Yes quits the application and Resume parks the
 * dialog at x 1500.
 */
using UnityEngine;

public class PanelExit : MonoBehaviour {

	public static PanelExit init;
	
	void Start () {
		init = this;
	}

	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
			transform.localPosition = new Vector3(0,0,0);
	}
	
	public void OnYes(){
		Application.Quit();
	}
	public void OnResume(){
		transform.localPosition = new Vector3(1500,0,0);
	}
}
