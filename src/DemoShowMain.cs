/*
 * Runs a demo screen whose play button toggles music and an automatic routine that sends commands.
 * While RunFlag is set, RunPlayFace sends faces 0 to 4 in turn every five seconds. RunPlayControl
 * picks a random move, waits, and runs it as a coroutine. The back button leaves through flow 99.
 */
using UnityEngine;
using System.Collections;

public class DemoShowMain : MonoBehaviour {
	int flow ;
	bool RunFlag;

	float FaceTime;
	int FaceType;
	DemoMusicControl vDemoMusicControl;

	void Start () {
		flow = 0 ;
		FaceTime=0;
		FaceType=0;
		AutoControlFlow=0;
		AutoControlLastFlow=0;
		RunFlag = false;

		v2d.ChangeSp(Game.obj("DemoShow screen/DemoShow Play"), "Music play" );


		Game.obj("Main Camera").transform.localPosition = new Vector3( 0,7000f,0f);
		Game.obj("BT status").transform.localPosition = new Vector3( 0,7000f,0f);
		Game.obj("LineEffect").transform.localPosition = new Vector3( 0,7000f,0f);


		vDemoMusicControl = Game.obj("Music screen").GetComponent<DemoMusicControl>();
		vDemoMusicControl.stop_play();
	}

	void Update () {

		switch(flow){
		case 0:
			RunPlayFace();
			RunPlayControl();
			CheckTouch( ) ;
			break ;

		case 1:
			break ;
		case 2:
			break ;
		case 3:
			break ;

		case 99:	//end
			flow ++ ;
			vDemoMusicControl.stop_play();
			DemoVar.ScreenStatus = 8;
			gameObject.AddComponent( "DemoChangeScreen" ) ;
			Destroy(this);

			break ;
		}

	}

	/// <summary>
	/// Leaving the screen sends command 9.
	/// </summary>
	void OnDestroy(){
		demo_send_command.send(9,0);
	}

	void CheckTouch( ) {
		string hit = Game.get_touch();
	
		if(hit=="DemoShow BackMenu"){
			flow  = 99;
		}

		// Each tap flips RunFlag and swaps the button sprite. Pausing stops new moves, but a move
		// coroutine already running still finishes its sends.
		if(hit=="DemoShow Play"){
				if(RunFlag){
					RunFlag = false;
					v2d.ChangeSp(Game.obj("DemoShow screen/DemoShow Play"), "Music play" );
					vDemoMusicControl.stop_play();
				}else{
					RunFlag = true;
					v2d.ChangeSp(Game.obj("DemoShow screen/DemoShow Play"), "Music pause" );
					vDemoMusicControl.start_play();
				}
		}

	}

	void RunPlayFace(){
		if(!RunFlag){return;}

		FaceTime += Time.deltaTime;

		if(FaceTime > 5f){
			FaceTime = 0;
			demo_send_command.SendFaceCommand(FaceType);

			FaceType++;
			if(FaceType>=5) {FaceType=0;}
		}
	}


		int AutoControlFlow;
		int AutoControlLastFlow;

	void RunPlayControl(){

		if(!RunFlag){return;}

		// AutoControlFlow 0 picks the next move, 1 to 3 start AutoForward, AutoLeft or AutoRight,
		// and 99 waits until a coroutine sets it back.
		switch(AutoControlFlow){
		case 0:
			AutoControlFlow = 99 ;
			float delaytime = Random.Range(1f,2f);
			// Integer Random.Range excludes its maximum, so nextflow is 0, 1 or 2 and never
			// repeats the last one. AutoControlLastFlow starts at 0, so the first move is never
			// forward.
			int nextflow = Random.Range(0,3);
			while(nextflow == AutoControlLastFlow ){
				nextflow = Random.Range(0,3);
			}
			AutoControlLastFlow = nextflow ;
			StartCoroutine( AutoDelay(delaytime,nextflow) );
			break ;
		case 1:
			AutoControlFlow = 99 ;
			StartCoroutine( AutoForward() );
			break ;
		case 2:
			AutoControlFlow = 99 ;
			StartCoroutine( AutoLeft() );
			break ;
		case 3:
			AutoControlFlow = 99 ;
			StartCoroutine( AutoRight() );
			break ;
		case 4:
			break ;
		case 5:
			break ;
		case 99:
			break ;

		}

	}

	IEnumerator AutoDelay(float time ,int NextFlow){
		yield return new WaitForSeconds(time);
		AutoControlFlow = NextFlow+1 ;
	}

	IEnumerator AutoForward(){
		// Sends 1, 9, 2 and 9 with 0.7 seconds between them, then lets the next move be picked.
		demo_send_command.send_a_command( 1 , 0 );
		yield return new WaitForSeconds(0.7f);
		demo_send_command.send_a_command(9,0);
		yield return new WaitForSeconds(0.7f);
		demo_send_command.send_a_command( 2 , 0 );
		yield return new WaitForSeconds(0.7f);
		demo_send_command.send_a_command(9,0);
		AutoControlFlow = 0 ;

	}

	IEnumerator AutoRight(){
			// Integer Random.Range(1,4) gives a whole 1, 2 or 3 seconds.
			float seconds = Random.Range(1,4);
		demo_send_command.send_a_command( 3 , 0 );
		yield return new WaitForSeconds(seconds);
		demo_send_command.send_a_command(9,0);
		AutoControlFlow = 0 ;
	}

	IEnumerator AutoLeft(){
			float seconds = Random.Range(1,4);
		demo_send_command.send_a_command( 4 , 0 );
		yield return new WaitForSeconds(seconds);
		demo_send_command.send_a_command(9,0);
		AutoControlFlow = 0 ;
	}



}
