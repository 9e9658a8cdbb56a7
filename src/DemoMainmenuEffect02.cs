/*
 * Shrinks x and y scale at 1 per second until 0.8, clamps there and removes itself, leaving the
 * object at 0.8. Starting from 1, this takes about 0.2 s.
 */
using UnityEngine;

public class DemoMainmenuEffect02 : MonoBehaviour {
	int flow;
	Vector3 vv;
	float tt;
	float speed = 1;

	// Use this for initialization
	void Start () {
		flow = 0;
	}
	
	// Update is called once per frame
	void Update () {
		switch (flow) {
		case 0:
			vv = gameObject.transform.localScale;
			tt = Time.deltaTime * speed;
			vv.x -= tt;
			vv.y -= tt;
			if(vv.x<0.8f){
				vv.x=0.8f;
				vv.y=0.8f;
				flow++;
			}
			gameObject.transform.localScale =vv;
			break;
		case 1:
			flow++;
			Destroy (this);
			break;
		}
	}
}
