/*
 * Pops the object: x and y scale grow at 3 per second up to 1.2, shrink back to 1, and then the
 * component removes itself. Starting from 1, each half takes about 0.07 s.
 */
using UnityEngine;

public class DemoMainmenuEffect01 : MonoBehaviour {
	int flow;
	Vector3 vv;
	float tt;
	float speed = 3;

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
			vv.x += tt;
			vv.y += tt;
			// Clamping means a long frame lands exactly on 1.2 instead of overshooting.
			if(vv.x>1.2f){
				vv.x=1.2f;
				vv.y=1.2f;
				flow++;
			}
			gameObject.transform.localScale =vv;
			break;
		case 1:
			vv = gameObject.transform.localScale;
			tt = Time.deltaTime * speed;
			vv.x -= tt;
			vv.y -= tt;
			if(vv.x<1f){
				vv.x=1f;
				vv.y=1f;
				flow++;
			}
			gameObject.transform.localScale =vv;
			break;
		case 2:
			flow++;
			Destroy (this);
			break;
		}
	}
}
