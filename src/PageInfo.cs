/*
 * Drives an info page's buttons. It finds child button objects by name, hooks their press events
 * while the page is enabled, and routes each press to analytics, a sound effect and an action: an
 * email link, the Facebook page, a native share sheet, or a return to the main page. Sharing loads
 * a texture from Resources, encodes it to PNG and passes it with text and a URL to the native
 * sharing plugin, which reports back through a callback. The Facebook helpers open an app link and
 * may also open a web address.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

public class PageInfo : MonoBehaviour {

	private GameObject btnCredits;
	private GameObject btnContactUs;
	public TextAsset imageAsset;
	private GameObject btnTwitter;
	private GameObject btnFaceBook;
	private GameObject btnShare;
	private GameObject btnBack;

	[SerializeField]
	private VoxelBusters.NativePlugins.eShareOptions[]  m_excludedOptions = new VoxelBusters.NativePlugins.eShareOptions[0];

	private string LinkFacebookApp = "fb://profile/000000000000000";
	private string LinkFacebookAddress = "https://www.facebook.com/ExampleGamePage";

	/// <summary>
	/// Unity runs Awake before OnEnable, so the button references exist before handlers are
	/// attached. If a named child is missing, FindChild returns null and the .gameObject access
	/// throws.
	/// </summary>
	void Awake(){
		btnContactUs 	= gameObject.transform.FindChild ("btnContactus").gameObject;
		btnFaceBook = gameObject.transform.FindChild ("btnFacebook").gameObject;
		btnShare = gameObject.transform.FindChild ("btnShare").gameObject;
		btnBack = gameObject.transform.FindChild ("btnBack").gameObject;
	}

	/// <summary>
	/// Each subscription here is removed in OnDisable, so disabling and re-enabling the page leaves
	/// one handler per button instead of stacking duplicates.
	/// </summary>
	void OnEnable(){
		UIEventListener.Get (btnBack).onPress += OnBtnClick;
		UIEventListener.Get (btnContactUs).onPress += OnBtnClick;
		UIEventListener.Get (btnFaceBook).onPress += OnBtnClick;
		UIEventListener.Get (btnShare).onPress += OnBtnClick;
	}

	void OnDisable(){
		UIEventListener.Get (btnBack).onPress -= OnBtnClick;
		UIEventListener.Get (btnContactUs).onPress -= OnBtnClick;
		UIEventListener.Get (btnFaceBook).onPress -= OnBtnClick;
		UIEventListener.Get (btnShare).onPress -= OnBtnClick;
	}

	void Start () {
		ZeroAnalytics.ResetLevel ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// onPress fires on press-down (pressed true) and on release (false). Returning on release
	/// makes each action run once per tap. Buttons are told apart by reference against the fields
	/// set in Awake.
	/// </summary>
	private void OnBtnClick(GameObject btn, bool pressed){
		if (!pressed)
			return;
		Debug.Log("OnBtnClicK");
		if(btn == btnContactUs){
			ZeroAnalytics.SendEvent(ZeroAnalytics.LinkSupport);
			Application.OpenURL("mailto:support@zero-game.example?subject=&body=");
			SoundManager.i.PlaySfx(SoundManager.SfxTap);
			//Contact Us			
		}
		else if(btn == btnTwitter){
			ZeroAnalytics.SendEvent(ZeroAnalytics.LinkTwitter);
			//Twitter
			SoundManager.i.PlaySfx(SoundManager.SfxTap);
		}
		else if(btn == btnFaceBook){
			ZeroAnalytics.SendEvent(ZeroAnalytics.LinkFacebook);
			SoundManager.i.PlaySfx(SoundManager.SfxTap);
			//FB
			OpenFacebookPage();
		}
		else if(btn == btnBack){
			//To return MainPage
			GameObject.Find("PageContainer")
				.transform.GetComponent<GameMain>().ShowInfo(false);
			SoundManager.i.PlaySfx(SoundManager.SfxBackward);
		}
		else if(btn == btnShare){
			ZeroAnalytics.SendEvent(ZeroAnalytics.LinkShare);
			DoShare();
			SoundManager.i.PlaySfx(SoundManager.SfxTap);
		}
	}

	private  void DoShare(){
		ShareImageUrl();
	}

	/// <summary>
	/// Completion callback handed to the sharing plugin; it only logs the result it receives.
	/// </summary>
	private void FinishedSharing ( eShareResult _result )
	{
		Debug.Log ( "Share Completed : " + _result);
	}
		
	private void ShareSocial(){
		Texture2D texture = Resources.Load<Texture2D>("zeroshare");
		string text = "Play Zero, An Addictive Puzzle Game of Balance! Visit http://share.zero-game.example/zero";
		string url = "http://share.zero-game.example/zero";
		NPBinding.Sharing.ShareImage(text,texture, m_excludedOptions, FinishedSharing);		
	}
	/// <summary>
	/// The texture must be loadable from a Resources folder under the name zeroshare. Its PNG
	/// bytes, not the Texture2D itself, go to the plugin together with the text, URL and excluded
	/// share options.
	/// </summary>
	private void ShareImageUrl(){
		Texture2D texture = Resources.Load<Texture2D>("zeroshare");
		string text = "Play Zero, An Addictive Puzzle Game of Balance! Visit http://share.zero-game.example/zero";
		string url = "http://share.zero-game.example/zero";
		byte[] myTextureInByteArray = null;
		myTextureInByteArray = texture.EncodeToPNG();
		NPBinding.Sharing.Share(text,url, myTextureInByteArray, m_excludedOptions, FinishedSharing);		
	}

	private void GetShareImage(){
		Texture2D texture = Resources.Load<Texture2D>("zeroshare");
		string text = "Play Zero, An Addictive Puzzle Game of Balance! Visit http://share.zero-game.example/zero";
		string url = "http://share.zero-game.example/zero";
		NPBinding.Sharing.ShareImage(text,texture, m_excludedOptions, FinishedSharing);		
	}
		
	void OpenFacebookPage(){
		string facebookApp= LinkFacebookApp;
		string facebookWeb = LinkFacebookAddress;

		// Time.timeSinceLevelLoad is read before and after opening the app link. When the
		// difference is one second or less, the web address is opened as well.
		float t;
		t = Time.timeSinceLevelLoad;
		Application.OpenURL (facebookApp);
		if(Time.timeSinceLevelLoad - t <= 1)
			Application.OpenURL (facebookWeb);
	}

	/// <summary>
	/// Picks one link by whether the Facebook Android package is installed, so it depends on the
	/// Android-only check below.
	/// </summary>
	void Facebook(){
		string link;
		if(checkPackageAppIsPresent("com.facebook.katana")){
			link =  LinkFacebookApp;
			Application.OpenURL (link);
		}
		else{
			
			link = LinkFacebookAddress;
			Application.OpenURL (link);
		}

	}

	/// <summary>
	/// Uses JNI to get the current activity's PackageManager and scans every installed package. It
	/// returns true at the first packageName that compares equal to the argument, and false if none
	/// match or the list is empty.
	/// </summary>
	private bool checkPackageAppIsPresent(string package){
		AndroidJavaClass  up = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject>("currentActivity");
		AndroidJavaObject pm = ca.Call<AndroidJavaObject>("getPackageManager");
		AndroidJavaObject   PackageList= pm.Call<AndroidJavaObject>("getInstalledPackages",0);

		int count=PackageList.Call<int>("size");

		for (int i = 0; i <count ; i++) {
			AndroidJavaObject Appobject=PackageList.Call<AndroidJavaObject>("get", i);

			string packageNew=Appobject.Get<string>("packageName");
			if ((packageNew.CompareTo(package)) == 0)
			{
				return  true;
			}	

		}
		return false;
	}
}
