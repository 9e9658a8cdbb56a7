/*
 * Runs a sleep switch. A tap flips DemoVar.SleepStatus and sets the static flow; the next Update
 * acts on it once, resets it to 0, moves the button, and sends command 10 or sends 11 twice.
 */
using UnityEngine;

public class DemoSleepSwitchCntrol : MonoBehaviour {
	public static int flow ;	 
	public static GameObject SwitchBtn ;

	public static int ICON_ON = 1 ;
	public static int ICON_OFF = 2 ;
	public static int SEND_SLEEP_CMD = 3 ;
	public static int SEND_WAKEUP_CMD = 4 ;

	void Start () {
		SwitchBtn = Game.obj( "Sleep group/Sleep switch button" ) ;
		SwitchBtn.transform.localPosition = new Vector3( -437,354,991);
		// Starting at SEND_SLEEP_CMD makes the first Update send command 10.
		flow = SEND_SLEEP_CMD;	

	}
	
	// Update is called once per frame
	void Update () {
		CheckTouch();

		switch(flow){
		case 0:
			break ;
		case 1:
			Game.obj_on( "Sleep group" );
			flow=0;
			break ;
		case 2:
			Game.obj_off("Sleep group");
			flow=0;
			break ;
		case 3:
				SwitchBtn.transform.localPosition = new Vector3( -437,354,991);
				flow = 0;
				demo_send_command.send( 10 , 0 );
			break ;
		case 4:
				SwitchBtn.transform.localPosition = new Vector3( -392,354,991);
				flow = 0;
				demo_send_command.send( 11 , 0 );
				demo_send_command.send( 11 , 0 );
			break ;
		}
	
	}

	void CheckTouch() {
		if("Sleep switch touch" == Game.get_touch() ){
		if(DemoVar.SleepStatus == 0){
				flow = SEND_WAKEUP_CMD;
				DemoVar.SleepStatus = 1 ;
		}else{
				flow = SEND_SLEEP_CMD;
				DemoVar.SleepStatus = 0 ;
		}
	}
	}

	/// <summary>
	/// When SleepStatus is 0, this moves the button to x -392 as case 4 does, sets status 1 and
	/// flow 0 without sending any command, and returns true.
	/// </summary>
	public static bool isSleeping(){
		if(DemoVar.SleepStatus == 0){
			SwitchBtn.transform.localPosition = new Vector3( -392,354,991);
				flow = 0;
			DemoVar.SleepStatus = 1 ;
			return true;
		}
		return false;
	}



}
