/*
 * All methods are empty and nothing subscribes OnReset, so clicks do nothing.
 */
using UnityEngine;

public class BtnReset : MonoBehaviour {

	void Start () {
	
	}
	
	void OnEnable () {
	}
	
	void OnDisable() {
	}

	void Update () {
	
	}
	
	private void OnReset(GameObject btn) {
	}

	private void Restart() {
	}
}
