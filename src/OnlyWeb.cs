/*
 * Deactivates its object at Start unless _ForceLook is set.
 */
using UnityEngine;

public class OnlyWeb : MonoBehaviour {
	public bool _ForceLook;
	
	void Start() {
		if (_ForceLook) {
			return;
		}
			gameObject.SetActive(false);
	}
}
