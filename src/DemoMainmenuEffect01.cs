/*
 * Pops the object: x and y scale grow at 3 per second up to 1.2, shrink back to 1, and then the
 * component removes itself. Starting from 1, each half takes about 0.07 s.
 */
using UnityEngine;

public class DemoMainmenuEffect01 : MonoBehaviour {
	int flow;
	Vector3 scale;
	float step;
	float speed = 3;

	// Use this for initialization
	void Start () {
		flow = 0;
	}
	
	// Update is called once per frame
	void Update () {
		switch (flow) {
		case 0:
			scale = gameObject.transform.localScale;
			step = Time.deltaTime * speed;
			scale.x += step;
			scale.y += step;
			// Clamping means a long frame lands exactly on 1.2 instead of overshooting.
			if(scale.x>1.2f){
				scale.x=1.2f;
				scale.y=1.2f;
				flow++;
			}
			gameObject.transform.localScale =scale;
			break;
		case 1:
			scale = gameObject.transform.localScale;
			step = Time.deltaTime * speed;
			scale.x -= step;
			scale.y -= step;
			if(scale.x<1f){
				scale.x=1f;
				scale.y=1f;
				flow++;
			}
			gameObject.transform.localScale =scale;
			break;
		case 2:
			flow++;
			Destroy (this);
			break;
		}
	}
}
