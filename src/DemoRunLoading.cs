/*
 * Pulses this object's alpha between 1 and 0.5 at one unit per second, about half a second each
 * way. Setting the public static flow to 99 destroys the component.
 */
using UnityEngine;

public class DemoRunLoading : MonoBehaviour {
	public static int flow = 0;	 

		float alpha = 1.0f ;

	void Start () {

		alpha = 1.0f ;
		flow = 0;

	}
	
	// Update is called once per frame
	void Update () {
	
		switch(flow){
		case 0:
			alpha -= Time.deltaTime ;
			if(alpha < 0.5f){
				alpha = 0.5f;
				flow=1;
			}
			v2d.SetAlpha( gameObject , alpha );
			break ;
		case 1:
			alpha += Time.deltaTime ;
			if(alpha > 1){
				alpha = 1;
				flow=0;
			}
			v2d.SetAlpha( gameObject , alpha );
			break ;

		case 99:
			Destroy(this);
			break ;
		}

	}
}
