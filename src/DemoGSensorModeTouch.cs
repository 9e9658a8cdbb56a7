/*
 * Drives the robot by phone tilt. Start records the sensor's resting GX and GY, and once per
 * second Update measures the current reading against that baseline in check_xy. When the direction
 * changes, check_xy sends a command, plays the command sound and lights one arrow. Touching the
 * back button sets flow to 99, which switches to screen 8 through DemoChangeScreen, releases the
 * sensor and removes this component. While CommandType is 1, the current direction is resent every
 * second.
 */
using UnityEngine;
using System.Collections;

public class DemoGSensorModeTouch : MonoBehaviour {
	int flow;
	float record_first_x;
	float record_first_y;
	float time;
	int record_direction;
	DemoFaceControl vDemoFaceControl;
	
	int NextScreenStatus;
	
	GameObject EffForward;
	GameObject EffBackward;
	GameObject EffRight;
	GameObject EffLeft;
	
	/// <summary>
	/// Raised for a delay after leaving direction 1; while set, tilting to xx &lt; -2 cannot start
	/// direction 2.
	/// </summary>
	bool StopForwardFlag;
	// Use this for initialization
	void Awake () {
	}
	void Start () {
		flow = 0;
		time = 0;
		StopForwardFlag = false;
		record_direction = 0;
		// In debug mode the sensor is never started and no baseline is taken, and Update never
		// calls check_xy.
		if (!DemoVar.DEBUG_MODE) {
			plugins.init_sensor();
			record_first_x = plugins.GX;
			record_first_y = plugins.GY;
		}
		
		EffForward = Game.obj ("Control 02 screen/Control 02 direction forrward");
		EffBackward = Game.obj ("Control 02 screen/Control 02 direction backward");
		EffRight = Game.obj ("Control 02 screen/Control 02 direction right");
		EffLeft = Game.obj ("Control 02 screen/Control 02 direction left");
		UpdateIcon (0);
		vDemoFaceControl = Game.obj ("FaceControl").GetComponent<DemoFaceControl> ();
		vDemoFaceControl.FaceInit ();
		Game.obj ("Main Camera").transform.localPosition = new Vector3(0, 4000, 0);
		Game.obj ("BT status").transform.localPosition = new Vector3(0, 4000, 0);
		Game.obj ("LineEffect").transform.localPosition = new Vector3(0, 4000, 0);
	}
	
	// Update is called once per frame
	void Update () {
		switch (flow) {
		case 0:
			CheckTouch ();
			
			// Tilt is sampled once per accumulated second, so a change can take up to a second to
			// act.
			time += Time.deltaTime;	
			if(time>=1){
				time=0;
				if(!DemoVar.DEBUG_MODE &&  DemoVar.APP_BAD_VERSION==0){
					float xx = plugins.GX - record_first_x;
					float yy = plugins.GY - record_first_y;
					
					check_xy (xx, yy);
				}
			}
			break;
		case 1:
		{
			break;	
		} 
		case 2:
		{
			break;	
		}
		case 3:
		{
			break;	
		}
		case 4:
		{
			break;
		}
		case 99:
			DemoVar.ScreenStatus = NextScreenStatus;
			gameObject.AddComponent ("DemoChangeScreen");
			// flow becomes 100, which no case handles, so this branch cannot run again before
			// Destroy takes effect.
			flow++;
			if(!DemoVar.DEBUG_MODE){
				plugins.destroy_sensor();
			}
			Destroy (this);
			break;
		}
		if(DemoVar.CommandType==1){
			KeepSendCommand ();
		}
	}
	void OnDestroy()
	{
		// Command 9 is the one also sent before each new direction and on return to neutral; it
		// goes out whenever this component is removed.
		demo_send_command.send(9,0);
	}
	void CheckTouch()
	{
		string result = Game.get_touch ();
		if(result=="Control 02 BackMenu")
		{
			flow=99;
			NextScreenStatus=8;
			return;
		}
	}
	
	#region direction section
	/// <summary>
	/// The axis with the larger magnitude wins, and it must pass 2 from the baseline. Example:
	/// xx=3, yy=1 takes the x axis, and xx&gt;2 sends 9 then 1 and shows icon 1. Repeats of the
	/// current direction are skipped by the record_direction check.
	/// </summary>
	void check_xy(float xx, float yy)
	{
		if (Mathf.Abs (xx) > Mathf.Abs (yy)) { //right/left
			if (xx > 2) {
				if(record_direction != 1)
				{ 
					demo_send_command.send (9, 0);
					demo_send_command.send (1, 0);
					DemoDirectionModeTouch.PlayCommandSound ();
					record_direction = 1;
					UpdateIcon (record_direction);
				}
			} else if (xx < -2 && !StopForwardFlag) {
				if (record_direction != 2) {
					demo_send_command.send (9, 0);
					demo_send_command.send (2, 0);
					DemoDirectionModeTouch.PlayCommandSound ();
					record_direction = 2;
					UpdateIcon (record_direction);
				}
			}
		} else {
			if (yy > 2) {
				if(record_direction != 4)
				{ 
					demo_send_command.send (9, 0);
					demo_send_command.send (4, 0);
					DemoDirectionModeTouch.PlayCommandSound ();
					record_direction = 4;
					UpdateIcon (record_direction);
				}	
			} else if (yy < -2) {
				if (record_direction != 8) {
					demo_send_command.send (9, 0);
					demo_send_command.send (3, 0);
					DemoDirectionModeTouch.PlayCommandSound ();
					record_direction = 8;
					UpdateIcon (record_direction);
				}
			}
		}
		// Both axes within ±2 mean neutral: 9 is sent and the arrows are cleared. A value of
		// exactly 2 neither sets nor clears a direction. Leaving direction 1 this way starts the
		// StopForwardFlag hold.
		if (Mathf.Abs (xx) < 2 && Mathf.Abs (yy) < 2) {
			if(record_direction !=0){
				if(record_direction == 1){
					StopForwardFlag = true;
					StartCoroutine(DelayCancelForwardFlag());
				}
				demo_send_command.send (9, 0);
				record_direction = 0;
				UpdateIcon (record_direction);
			}
			
		}
	}
	
	/// <summary>
	/// Releases the hold after DemoVar.ForwardBackwardDelayTime seconds.
	/// </summary>
	IEnumerator DelayCancelForwardFlag(){
		yield return new WaitForSeconds(DemoVar.ForwardBackwardDelayTime);
		StopForwardFlag = false;
		
	} 
	/// <summary>
	/// Hides all four arrows and then shows one: 1 forward, 2 backward, 4 right, 8 left; 0 shows
	/// none.
	/// </summary>
	void UpdateIcon(int n)
	{
		v2d.SetAlpha (EffForward, 0);
		v2d.SetAlpha (EffBackward, 0);
		v2d.SetAlpha (EffRight, 0);
		v2d.SetAlpha (EffLeft, 0);
		
		switch (n) {
		case 0:
			break;
		case 1:
			v2d.SetAlpha (EffForward, 1);
			break;
		case 2:
			v2d.SetAlpha (EffBackward, 1);
			break;
		case 4:
			v2d.SetAlpha (EffRight, 1);
			break;
		case 8:
			v2d.SetAlpha (EffLeft, 1);
			break;
		}
	}
	#endregion
	/// <summary>
	/// Shares the DemoVar.KeepSendCommandTime timer; neutral sends nothing, and direction 8 maps to
	/// command 3 as in check_xy.
	/// </summary>
	void KeepSendCommand()
	{
		DemoVar.KeepSendCommandTime+=Time.deltaTime;
		if(DemoVar.KeepSendCommandTime>=1){
			DemoVar.KeepSendCommandTime=0;
			switch (record_direction) {
			
			case 1:
				demo_send_command.send (1, 0);
				break;
			case 2:
				demo_send_command.send (2, 0);
				break;
			case 4:
				demo_send_command.send (4, 0);
				break;
			case 8:
				demo_send_command.send (3, 0);
				break;
			}
		}
	
	}
}
