/*
 * Drives a direction pad with four buttons that sends movement commands through demo_send_command.
 * Flow 0 waits for back or a press: each press sends codes 1 to 4, plays a click, slides the
 * button out and enters 1, and any release sends 9 and returns to 0. After forward is released,
 * backward is held off for DemoVar.ForwardBackwardDelayTime. A backward press in that window is
 * queued and sent by the coroutine if the press is still held. When CommandType is 1, the held
 * command is resent every second, and destroying the component sends 9.
 */
using UnityEngine;
using System.Collections;

public class DemoDirectionModeTouch : MonoBehaviour {
	
	int flow = 0;
	int record_button = 0;
	bool isLastTimeRightLeft = true; 
	
	bool StopForwardFlag = false;
	bool StartBackwardAfterDelay = false;
	
	/// <summary>
	/// Screen width in world units is the orthographic height times the aspect ratio. If
	/// OrthographicSize were 384 on a 16:9 screen, the width would be about 1365.3 and MoveMaxX
	/// about 572.7.
	/// </summary>
	void Awake(){
		
		float app_screen_width = DemoVar.OrthographicSize*2.0f*((float)Screen.width/Screen.height);
		MoveMaxX = (app_screen_width/2.0f)-110.0f;
	}
	
	void Start () {
		
		MoveRobotFlow = 0;
		flow = 0;
		record_button = 0;
		
		MoveTime = 0.0f;
		
		StopForwardFlag = false;
		StartBackwardAfterDelay = false;
		
		isLastTimeRightLeft = true;
		
		Game.obj("Main Camera").transform.localPosition = new Vector3(0,2000,0);
		Game.obj("BT status").transform.localPosition = new Vector3(0,2000,0);
		Game.obj("LineEffect").transform.localPosition = new Vector3(0,2000,0);
		
		vDemoFaceControl = Game.obj("FaceControl").GetComponent<DemoFaceControl>();
		vDemoFaceControl.FaceInit();
		
		MoveButton(0);
	}
		
	void Update () {
		
		switch(flow){
			case 0: 
				CheckTouch();
				break;
			case 1: 
				CheckTouch2();
				break;
			case 2: 
				break;
			case 3:
				break;
			case 4:
				break;
			case 99:
				flow++;
				
				// NextScreenStatus is set by the branch that requested the exit; only 8 is set
				// here.
				DemoVar.ScreenStatus = NextScreenStatus;
				gameObject.AddComponent("DemoChangeScreen");
				Object.Destroy(this);
				break;
		}
		
		if(DemoVar.CommandType == 1)
		{
			KeepSendCommand();
		}
	}
	
	void OnDestroy()
	{
		demo_send_command.send(9,0);
		
	}
	
	int NextScreenStatus;
	void CheckTouch(){
		
		string obj_touch_name = Game.get_touch();
		
		if(obj_touch_name == "Control 01 BackMenu")
		{
			flow = 99;
			NextScreenStatus = 8;
			return;
		}
		
		obj_touch_name = Game.get_touch_began();
		
		
		
		
		if(obj_touch_name == "Control 01 ButtonBG Forward")
		{
			if(isLastTimeRightLeft)
			{
				isLastTimeRightLeft = false;
				
				
			}
			
			demo_send_command.send(1,0);
			
			PlayCommandSound();
			
			record_button = 1;
			MoveButton(record_button);
			
			flow = 1;
		}
		else if(obj_touch_name == "Control 01 ButtonBG Backward")
		{
			// While the post-forward hold-off runs, backward is only queued, and no command, sound
			// or button move happens yet.
			if(!StopForwardFlag)
			{
				demo_send_command.send(2,0);
				
				PlayCommandSound();
				
				record_button = 2;
				MoveButton(record_button);
				
				isLastTimeRightLeft = false;
				
				flow = 1;
			}
			else
			{
				StartBackwardAfterDelay = true;
				
				flow = 1;
			}
		}
		else if(obj_touch_name == "Control 01 ButtonBG Right")
		{
			demo_send_command.send(3,0);
			
			PlayCommandSound();
			
			record_button = 3;
			MoveButton(record_button);
			
			isLastTimeRightLeft = true;
			
			flow = 1;
		}
		else if(obj_touch_name == "Control 01 ButtonBG Left")
		{
			demo_send_command.send(4,0);
			
			PlayCommandSound();
			
			record_button = 4;
			MoveButton(record_button);
			
			isLastTimeRightLeft = true;
			
			flow = 1;
		}
		
	}
	
	/// <summary>
	/// Release is detected from any touch ending or a left mouse-button release. Either path stops
	/// the robot with 9, restores the buttons and resets the resend timer. Releasing forward starts
	/// the hold-off, and releasing anything drops a queued backward.
	/// </summary>
	void CheckTouch2(){
		
		
		foreach (Touch touch in Input.touches)
		{
            if(touch.phase == TouchPhase.Ended) 
			{
				StartBackwardAfterDelay = false;
				
				if(record_button == 1)
				{
					StopForwardFlag = true;
					StartCoroutine(DelayCancelForwardFlag());
				}
				
				record_button = 0;
				
				MoveButton(record_button);
				
				DemoVar.KeepSendCommandTime = 0.0f;
				
				demo_send_command.send(9,0);
				
				flow = 0;
				return;
            }
		}
		
		
		if(Input.GetMouseButtonUp(0))
		{
			
			StartBackwardAfterDelay = false;
			if(record_button == 1)
			{
				StopForwardFlag = true;
				StartCoroutine(DelayCancelForwardFlag());
			}
			
			record_button = 0;
			
			MoveButton(record_button);
			
			DemoVar.KeepSendCommandTime = 0.0f;
			
			demo_send_command.send(9,0);
			
			flow = 0;
			
			return;
		}
		
	}
	
	/// <summary>
	/// Clears the hold-off after the delay. If backward was pressed meanwhile and not yet released,
	/// it is sent now. Flow is already 1, so its later release is handled normally.
	/// </summary>
	IEnumerator DelayCancelForwardFlag()
	{
		yield return new WaitForSeconds(DemoVar.ForwardBackwardDelayTime);
		StopForwardFlag = false;
		if(StartBackwardAfterDelay)
		{
			demo_send_command.send(2,0);
			
			PlayCommandSound();
			
			record_button = 2;
			MoveButton(record_button);
			
			StartBackwardAfterDelay = false;
		}
    }
	
	DemoFaceControl vDemoFaceControl = null;
	
	float MoveTime = 0.0f;
	int MoveRobotFlow = 0;
	void MoveRobot(){
		
		if(record_button == 0)
		{
			MoveTime = 0.0f;
			return;
		}
		
		MoveTime = MoveTime + Time.deltaTime;
		
		
		
		if(MoveRobotFlow == 0)
		{
			if(MoveTime > 0.6f)
			{
				MoveTime = 0.0f;
				MoveRobotFlow = 1;
				
				
				demo_send_command.send(9,0);
			}
			
		}else if(MoveRobotFlow == 1)
		{
			
			if(MoveTime > 0.6f)
			{
				MoveTime = 0.0f;
				MoveRobotFlow = 0;
				
				
				if(record_button == 1)
				{
					demo_send_command.send(1,0);
				}
				else if(record_button == 2)
				{
					demo_send_command.send(2,0);
				}
				else if(record_button == 3)
				{
					demo_send_command.send(3,0);
				}
				else if(record_button == 4)
				{
					demo_send_command.send(4,0);
				}
			}
			
		}
	}
	
	/// <summary>
	/// The timer is static in DemoVar and zeroed on release, so each press waits a full second
	/// before its first resend. Nothing is resent when no button is held.
	/// </summary>
	void KeepSendCommand()
	{
		
		DemoVar.KeepSendCommandTime = DemoVar.KeepSendCommandTime + Time.deltaTime;
		
		if(DemoVar.KeepSendCommandTime >= 1.0f)
		{
			DemoVar.KeepSendCommandTime = 0.0f;
			
				if(record_button == 1)
				{
					demo_send_command.send(1,0);
				}
				else if(record_button == 2)
				{
					demo_send_command.send(2,0);
				}
				else if(record_button == 3)
				{
					demo_send_command.send(3,0);
				}
				else if(record_button == 4)
				{
					demo_send_command.send(4,0);
				}
		}
		
	}
	
	
	/// <summary>
	/// Plays the click panned fully right at 0.1 volume, and is skipped when the object has no
	/// AudioSource.
	/// </summary>
	public static void PlayCommandSound()
	{
		AudioSource sAudio = GameObject.Find("sound/sound dido").audio;
		if(sAudio != null)
		{
			sAudio.pan = 1.0f;
			sAudio.volume = 0.1f;
			sAudio.Play();
		}
	}
	
	float MoveMaxX = 0.0f;
	
	/// <summary>
	/// Type 0 returns all four buttons to their rest positions. Types 1 and 2 push the left-hand
	/// buttons to -MoveMaxX, and 3 and 4 push the right-hand ones to +MoveMaxX, keeping y and z.
	/// </summary>
	void MoveButton(int type)
	{
		if(type == 0)
		{
			Game.obj("Control 01 screen/Control 01 Button01").transform.localPosition = new Vector3(-397,76,899);
			Game.obj("Control 01 screen/Control 01 Button02").transform.localPosition = new Vector3(-397,-210,899);
			Game.obj("Control 01 screen/Control 01 Button03").transform.localPosition = new Vector3(397,76,899);
			Game.obj("Control 01 screen/Control 01 Button04").transform.localPosition = new Vector3(397,-210,899);
		}
		else if(type == 1)
		{	
			Vector3 tVector = Game.obj("Control 01 screen/Control 01 Button01").transform.localPosition;
			tVector.x = -MoveMaxX;
			Game.obj("Control 01 screen/Control 01 Button01").transform.localPosition = tVector;
		}
		else if(type == 2)
		{
			
			Vector3 tVector = Game.obj("Control 01 screen/Control 01 Button02").transform.localPosition;
			tVector.x = -MoveMaxX;
			Game.obj("Control 01 screen/Control 01 Button02").transform.localPosition = tVector;
		}
		else if(type == 3)
		{
			
			Vector3 tVector = Game.obj("Control 01 screen/Control 01 Button03").transform.localPosition;
			tVector.x = MoveMaxX;
			Game.obj("Control 01 screen/Control 01 Button03").transform.localPosition = tVector;
		}
		else if(type == 4)
		{
			
			Vector3 tVector = Game.obj("Control 01 screen/Control 01 Button04").transform.localPosition;
			tVector.x = MoveMaxX;
			Game.obj("Control 01 screen/Control 01 Button04").transform.localPosition = tVector;
		}
		
		
	}
	
}
