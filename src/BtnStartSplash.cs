using UnityEngine;

/// <summary>
/// Splash start button: once clicked, its background fills at 0.02 per frame, then the menu scene
/// loads.
/// </summary>
public class BtnStartSplash : MonoBehaviour {

	protected bool 		 isPressed 			= false;
	protected float		 progress			= 0.0f;
	
	protected GameObject btnBg;

	void Awake() {
		
		btnBg			= gameObject.transform.FindChild("btnBg").gameObject;
		
		// At 60 frames per second, the 50 steps of 0.02 take about 0.83 seconds.
		Application.targetFrameRate = 60;
	}
	
	void Start () {
	
	}
	
	void OnEnable () { 	UIEventListener.Get(gameObject).onClick += OnClickBtn;	}
	void OnDisable() { 	UIEventListener.Get(gameObject).onClick -= OnClickBtn; 	}

	void Update () {
		
		// mimicking the class
		// we have issue here - slow update to the next page, I think we better trigger the process to background so we can continue the process on layer then load whole thing in async mod
		
		if (isPressed) {
			progress += 0.02f;
		}
		
		btnBg.transform.GetComponent<UISprite>().fillAmount = progress;
		
		// Clearing isPressed means the load is requested once; progress stays full.
		if (isPressed && progress >= 1.0f) {
			isPressed 	= false;
			MoveOn();
		}
	}
	
	private void OnClickBtn(GameObject btn) {
		
		// Unsubscribes here so more taps cannot restart the fill.
		UIEventListener.Get(gameObject).onClick -= OnClickBtn;

		isPressed 	= true;
	}
	
	private void MoveOn() {
		
		Application.LoadLevel("SceneZero");
	}
}
