/*
 * Once, at Awake, places its object 80 units in from the right screen edge, then removes itself in
 * Start.
 */
using UnityEngine;

public class DemoBTIconInit : MonoBehaviour {
	// Use this for initialization
	void Awake () {
		// Example: size 384 on a 16:9 screen gives width 1365.3, so x becomes 682.7 − 80 = 602.7.
		float ortographicWidth = (DemoVar.OrthographicSize * 2)*((float)Screen.width/Screen.height);
		float x = ortographicWidth/2 - 80;
		Vector3 position = this.gameObject.transform.localPosition;
		position.x = x;
		this.gameObject.transform.localPosition = position;
	}
	
	void Start() 
	{
		Destroy(this);
	}
}
