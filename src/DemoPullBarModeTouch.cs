/*
 * Turns two on-screen bars into drive commands. Each bar is dragged by its own finger into a top,
 * middle or bottom slot, which gives a status of 1, 0 or -1. CheckTouch moves the bars and sets
 * the statuses. In the same frame, check_command maps the pair to a direction from 0 to 4 and
 * sends it through demo_send_command after it has held for more than 0.1 seconds. While
 * DemoVar.CommandType is 1, KeepSendCommand repeats that direction each second. Tapping an icon
 * sets flow to 99, and the next Update changes screen and destroys this component.
 */
using UnityEngine;
using System.Collections;

public class DemoPullBarModeTouch : MonoBehaviour {
	int flow ;
	int record_touch_num ;
	/// <summary>
	/// These are public and static, so every instance shares the held state, and Start resets it.
	/// record_touch_num is the index in Input.touches of the finger on the left bar.
	/// </summary>
	public static bool touched = false ;
	public static bool touched2 = false ;
	int record_touch_num2 ;

	int left_status;
	int right_status;
	int record_direction;
	int new_direction;

	GameObject LeftObj ;
	GameObject RightObj ;

	/// <summary>
	/// v11 to v13 are the left bar's top, middle and bottom positions, and v21 to v23 are the right
	/// bar's. Start replaces these zero vectors once the screen width is known.
	/// </summary>
	Vector3 v11 = new Vector3( 0f,0f,0f ) ;
	Vector3 v12 = new Vector3( 0f,0f,0f ) ;
	Vector3 v13 = new Vector3( 0f,0f,0f ) ;
	Vector3 v21 = new Vector3( 0f,0f,0f ) ;
	Vector3 v22 = new Vector3( 0f,0f,0f ) ;
	Vector3 v23 = new Vector3( 0f,0f,0f ) ;

	DemoFaceControl vDemoFaceControl ;
	int NextScreenStatus ;

	// Use this for initialization
	void Start () {
		flow = 0 ;
		touched = false ;
		record_touch_num = 0 ;
		touched2 = false;
		record_touch_num2 = 0;
		record_direction=0;
		CheckCommandTime = 0f;
		new_direction=0;

		// The bar x offset comes from the orthographic view width. With size 384 on a 1024x768
		// screen, height is 768 and width is 1024, so x = 1024 * 0.703125 / 2 = 360 and the bars
		// sit at -360 and 360.
		float OSize = DemoVar.OrthographicSize;
		float height = OSize * 2;
		float ScreenWidth = height * ( (float)Screen.width / Screen.height ) ;
		float BarRatio = 0.703125f;
		float x = ScreenWidth * BarRatio / 2 ;

		float MinX = 0f - x ;
		float MaxX = x ;

		Game.obj( "Control 04 screen/Control 04 pull1" ).transform.localPosition = new Vector3(MinX,-95f,997f);
		Game.obj( "Control 04 screen/Control 04 pull2" ).transform.localPosition = new Vector3(MaxX,-95f,997f);


		v11 = new Vector3( MinX , 65f , 989f ) ;
		v12 = new Vector3( MinX , -95f , 989f ) ;
		v13 = new Vector3( MinX , -267f , 989f ) ;
		v21 = new Vector3( MaxX , 65f , 989f ) ;
		v22 = new Vector3( MaxX , -95f , 989f ) ;
		v23 = new Vector3( MaxX , -267f , 989f ) ;

		LeftObj = Game.obj( "Control 04 screen/Control 04 left bar" ) ;
		RightObj = Game.obj( "Control 04 screen/Control 04 right bar" ) ;


		LeftObj.transform.localPosition= v12 ;
		RightObj.transform.localPosition= v22 ;


		vDemoFaceControl = Game.obj( "FaceControl" ).GetComponent<DemoFaceControl>() ;
		vDemoFaceControl.FaceInit() ;

	}
	
	// Update is called once per frame
	void Update () {
		switch(flow){
		case 0:
			CheckTouch( ) ;
			check_command();
			break ;
		case 1:
			break ;
		case 2:
			break ;
		case 3:
			break ;
		case 4:
			break ;

		case 99:	//end
			// Moving flow past 99 keeps this branch from running again.
			flow ++ ;
			vDemoFaceControl.FaceExit() ;
			DemoVar.ScreenStatus = NextScreenStatus ;
			gameObject.AddComponent( "DemoChangeScreen" ) ;
			Destroy(this);
			break ;
		}

		if(DemoVar.CommandType==1) { KeepSendCommand();}
	}

	void OnDestroy(){
		// Leaving the screen sends command 9 and clears the committed direction.
		demo_send_command.send( 9 , 0 );
		record_direction = 0;
	}


	void CheckTouch() {

		for(int n =0;n<Input.touches.Length;n++){
		// A new touch claims a bar only if its raycast hits that bar's collider. The finger's
		// index is stored so that later Moved and Ended phases can be matched to it.
		if(Input.touches[n].phase == TouchPhase.Began){
			Ray ray = Camera.main.ScreenPointToRay (Input.touches[n].position);
			RaycastHit hit;
			if (Physics.Raycast (ray, out hit)) {
				if("Control 04 left bar"== hit.collider.name) {
						touched = true;
						record_touch_num = n;
				}else if("Control 04 right bar"== hit.collider.name) {
						touched2 = true;
						record_touch_num2 = n;
				}
			}
		}
		if(Input.touches[n].phase == TouchPhase.Moved){
			Ray ray = Camera.main.ScreenPointToRay (Input.touches[n].position);
				if(touched && record_touch_num == n) {
					// The y of the ray origin picks the slot: above -15 is the top (status 1),
					// below -150 is the bottom (-1), and anything between is the middle (0).
					if(ray.origin.y>-15f) {
						LeftObj.transform.localPosition = v11;
							left_status = 1;
					}else if(ray.origin.y<-150f) {
						LeftObj.transform.localPosition = v13;
							left_status = -1;
					}else {
						LeftObj.transform.localPosition = v12;
							left_status = 0;
					}
				}
				if(touched2 && record_touch_num2 == n) {
					if(ray.origin.y>-15f) {
						RightObj.transform.localPosition = v21;
							right_status = 1;
					}else if(ray.origin.y<-150f) {
						RightObj.transform.localPosition = v23;
							right_status = -1;
					}else {
						RightObj.transform.localPosition = v22;
							right_status = 0;
					}
				}
			}
			if(Input.touches[n].phase == TouchPhase.Ended){
				// Releasing a bar snaps it back to the middle and returns at once, so any later
				// touches in this frame and the icon raycast are skipped.
				if(touched && record_touch_num == n) {
						LeftObj.transform.localPosition = v12;
					touched = false;
						left_status = 0;
						// If the ended left finger had index 0 and the right bar is still held,
						// the right finger's stored index is lowered by one to follow it as the
						// array shrinks.
						if ((record_touch_num == 0) && touched2) {record_touch_num2--;}
					return ;
				}else if(touched2 && record_touch_num2 == n) {
						RightObj.transform.localPosition= v22 ;
					touched2 = false;
						right_status = 0;
						if ((record_touch_num2 == 0) && touched) {record_touch_num--;}
					return ;
				}

				// An ended touch that held no bar is raycast again. Hitting an icon sets flow to
				// 99 and NextScreenStatus, which the next Update copies into DemoVar.ScreenStatus.
				Ray ray = Camera.main.ScreenPointToRay (Input.touches[n].position);
				RaycastHit hit;
				if (Physics.Raycast (ray, out hit)) {
						string str_hit = hit.collider.name ;
						if("Control 04 icon left" == str_hit) {
							flow=99;
							NextScreenStatus = 5 ;
							return ;
						}
						if("Control 04 icon right" == str_hit) {
							flow=99;
							NextScreenStatus = 6 ;
						}else if("Control 04 icon 01" == str_hit) {
							flow=99;
							NextScreenStatus = 0 ;
						}else if("Control 04 icon 02" == str_hit) {
							flow=99;
							NextScreenStatus = 1 ;
							return ;
						}else if("Control 04 icon 03" == str_hit) {
							flow=99;
							NextScreenStatus = 2 ;
							return ;
						}else if("Control 04 icon 04" == str_hit) {
							flow=99;
							NextScreenStatus = 3 ;
							return ;
						}else if("Control 04 icon 05" == str_hit) {
							flow=99;
							NextScreenStatus = 4 ;
							return ;
						}

				}
		}
		}

		// With no touches at all, any held bar is released and recentred.
		if(Input.touches.Length == 0) {
			if(touched) {
				LeftObj.transform.localPosition = v12;
				touched = false ;
					left_status = 0;
			}
			if(touched2) {
				RightObj.transform.localPosition=v22;
				touched2 = false ;
					right_status = 0;
			}
		}
	}

	float CheckCommandTime;

	void check_command(){
		// All nine status pairs are matched below, and a pair equal to the recorded direction
		// leaves new_direction unchanged. For example, left 1 with right -1 gives 4, left 0 with
		// right 1 gives 3, and both 0 gives 0.
		new_direction = record_direction;

		if(left_status == 1 && right_status == 1 ){
			if(record_direction != 1){new_direction = 1;}
		}else if(left_status == -1 && right_status == -1 ){
			if(record_direction != 2){new_direction = 2;}
		}else if(left_status == -1 && right_status == 1 ){
			if(record_direction != 3){new_direction = 3;}
		}else if(left_status == 1 && right_status == -1 ){
			if(record_direction != 4){new_direction = 4;}
		}else if(left_status == 0 && right_status == 1 ){
			if(record_direction != 3){new_direction = 3;}
		}else if(left_status == 0 && right_status == -1 ){
			if(record_direction != 4){new_direction = 4;}
		}else if(left_status == 1 && right_status == 0 ){
			if(record_direction != 4){new_direction = 4;}
		}else if(left_status == -1 && right_status == 0 ){
			if(record_direction != 3){new_direction = 3;}
		}else if(left_status == 0 && right_status == 0 ){
			if(record_direction != 0){new_direction = 0;}
		}
		if(new_direction != record_direction){

			// The timer grows only on frames where the candidate differs from the committed
			// direction. A change commits once it exceeds 0.1 seconds, and the timer is then
			// cleared.
			CheckCommandTime += Time.deltaTime;

			if(CheckCommandTime>0.1f) {
				record_direction = new_direction ;
				CheckCommandTime = 0f;

				// Directions 1, 3 and 4 send command 9 and then their own number. Direction 2 goes
				// through BackwardDelay, and 0 sends only 9.
				switch(record_direction){
					case 1:
						demo_send_command.send( 9 , 0);
						demo_send_command.send( 1 , 0 );
						break;
					case 2:
						StartCoroutine(BackwardDelay());
						break;
					case 3:
						demo_send_command.send( 9 , 0);
						demo_send_command.send( 3 , 0 );
						break;
					case 4:
						demo_send_command.send( 9 , 0);
						demo_send_command.send( 4 , 0 );
						break;
					case 0:
						demo_send_command.send( 9 , 0);
						break;
				}
			}
		}
	}

	void KeepSendCommand() {
		// The timer lives in DemoVar and is not reset here. Each time it reaches one second, the
		// committed direction is resent; direction 0 sends nothing.
		DemoVar.KeepSendCommandTime += Time.deltaTime ;

		if(DemoVar.KeepSendCommandTime >= 1f){
			DemoVar.KeepSendCommandTime = 0 ;

			switch(record_direction){
			case 1:
				demo_send_command.send( 1 , 0 );
				break;
			case 2:
				demo_send_command.send( 2 , 0 );
				break;
			case 3:
				demo_send_command.send( 3 , 0 );
				break;
			case 4:
				demo_send_command.send( 4 , 0 );
				break;
			}
		}
	}

	IEnumerator BackwardDelay() {
		// Sends 9, waits DemoVar.ForwardBackwardDelayTime (0.5 seconds unless changed), then sends
		// 2 whatever the direction has become meanwhile.
		demo_send_command.send(9,0);
		yield return new WaitForSeconds(DemoVar.ForwardBackwardDelayTime);
		demo_send_command.send( 2 , 0 );
	}





}
