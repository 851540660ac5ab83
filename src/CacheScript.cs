using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds 36 "CellPM" cells once and keeps them, with itself, across scene loads.
/// </summary>
public class CacheScript : MonoBehaviour {

	void Awake() {
		
		// initiate for cell BtnCell.cs, each of them will have size of 1 og gameObject
		PreloadCells();
	}

	void Start () {
	
		// do : prevent any release until close apps
		GameObject.DontDestroyOnLoad(gameObject);

		// sound sources live here with the cache, and a level left open last time is reported
		SoundManager.i.listener		= gameObject.AddComponent<AudioListener>();
		SoundManager.i.bgmSource	= gameObject.AddComponent<AudioSource>();
		SoundManager.i.sfxSource	= new List<AudioSource>() { gameObject.AddComponent<AudioSource>(), gameObject.AddComponent<AudioSource>(), gameObject.AddComponent<AudioSource>() };
		SoundManager.i.Cache();
		ZeroAnalytics.Init();
	}

	void Update () {
	
	}
	
	// we are preloading the button
	void PreloadCells() {
		
		// create list of gameobject for display
		List<GameObject> list		= new List<GameObject>();
		Vector3		defaultScale	= new Vector3(1, 1, 1);

		// The 36 cells get indices 0 to 35.
		for (int i=0; i<36; i++) {
			
			// init only first time
			GameObject displayItem	= (GameObject) (NGUITools.AddChild(gameObject, (GameObject)(Resources.Load(  "CellPM" ))) );
			displayItem.SetActive(true);
			displayItem.transform.localScale = defaultScale;
			
			// remember me, 36 are max number, so 36 ok for max moves in a level (Q)
			displayItem.transform.GetComponent<CellPMScript>().index = i;
			
			// remember for later use
			list.Add(displayItem);
			
			// Each cell is also marked, so it survives scene loads even if it is moved off this
			// parent.
			GameObject.DontDestroyOnLoad(displayItem);
		}
		
		// ok, put this to cache
		DataConfig.i.allCellList 			= list;
		// Set after the list is stored, so the flag never points to a missing list.
		DataConfig.isCellCached				= true;
	}
}
