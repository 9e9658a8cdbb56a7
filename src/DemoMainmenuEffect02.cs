/*
 * Shrinks x and y scale at 1 per second until 0.8, clamps there and removes itself, leaving the
 * object at 0.8. Starting from 1, this takes about 0.2 s.
 */
using UnityEngine;

public class DemoMainmenuEffect02 : MonoBehaviour {
	int flow;
	Vector3 scale;
	float step;
	float speed = 1;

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
			scale.x -= step;
			scale.y -= step;
			if(scale.x<0.8f){
				scale.x=0.8f;
				scale.y=0.8f;
				flow++;
			}
			gameObject.transform.localScale =scale;
			break;
		case 1:
			flow++;
			Destroy (this);
			break;
		}
	}
}
