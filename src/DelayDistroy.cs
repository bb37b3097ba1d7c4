/*
 * Destroys its own GameObject dalaySecond seconds after Start, 10 by default.
 */
using UnityEngine;

public class DelayDistroy : MonoBehaviour {
    public float dalaySecond = 10;
	void Start () {
        Destroy(this.gameObject, dalaySecond);
	}
}
