/*
 * While demo_send_command.flow is 3, calls SendOpenCommand each time more than five seconds of
 * frame time have built up.
 */
using UnityEngine;

public class DemoSendOpenCommand : MonoBehaviour {

	float time ;
	float next_time = 5.0f;

	void Start () {
		time = 0;
		next_time = 5.0f;
	}
	
	// Update is called once per frame
	void Update () {

		if(demo_send_command.flow==3){
		time += Time.deltaTime ;

		if(time>next_time){
			time = 0;
				demo_send_command.SendOpenCommand();
		}
		}
	
	}
}
