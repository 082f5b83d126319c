/*
 * Start returns early when _ForceLook is set and otherwise also does nothing.
 */
using UnityEngine;

public class OnlyMobile : MonoBehaviour {
	public bool _ForceLook;
	
	void Start() {
			if (_ForceLook) {
				return;
		}
	}
}
