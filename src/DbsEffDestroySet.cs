using UnityEngine;

/// <summary>
/// Removes the effect object destroyTime seconds after it starts, 2 seconds by default.
/// </summary>
public class DbsEffDestroySet : MonoBehaviour {
    public float destroyTime = 2.0f;

	// Use this for initialization
	void Start() {
		Destroy(this.gameObject,destroyTime);
	}
	
}
