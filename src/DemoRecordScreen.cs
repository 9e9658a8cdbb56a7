/*
 * Runs a voice-recording screen with five face slots, each with a flag and a file path saved under
 * RecordFlag0N and RecordPath0N in DataInMemory. CheckTouch handles taps on the faces, back, play,
 * delete, record and stop buttons. Recording attaches a MicrophoneInput to the Main Camera, and
 * stopping changes its mic_status. Each frame, CheckRecordEnd polls the static RecoedEnd and
 * RecoedSuccess flags, saves the slot on success and resets state. SelectFace then highlights the
 * chosen face and shows either the record button or the play and delete buttons.
 */
using UnityEngine;
using System.Collections;

public class DemoRecordScreen : MonoBehaviour {
	int flow = 0 ;	
	/// <summary>
	/// isRecording is 0 when idle and the recording slot plus one (1 to 5) while recording.
	/// </summary>
	int isRecording = 0;
	/// <summary>
	/// Stays true for four seconds after a recording ends, until DelayStopRecordFlag clears it.
	/// </summary>
	public static bool isRecording2 = false;
	MicrophoneInput vMicrophoneInput ;
	/// <summary>
	/// CheckRecordEnd reads these public static flags each frame and clears both after handling an
	/// end.
	/// </summary>
	public static bool RecoedEnd = false;
	public static bool RecoedSuccess = false;
	GameObject play ;
	GameObject del ;
	GameObject record ;
	GameObject StopRecord ;
	GameObject RecordEffect01 ;
	GameObject RecordEffect02 ;
	GameObject FaceIcon01 ;
	GameObject FaceIcon02 ;
	GameObject FaceIcon03 ;
	GameObject FaceIcon04 ;
	GameObject FaceIcon05 ;
	int FaceType ;

	void Start () {
		flow = 0 ;

		isRecording = 0;
		isRecording2 = false;
		RecoedEnd = false;
		RecoedSuccess = false;


		play = Game.obj("Record screen/record icon play record");
		del = Game.obj("Record screen/record icon del record");
		record = Game.obj("Record screen/record icon record");
		StopRecord = Game.obj("Record screen/record icon stop record");

		RecordEffect01 = Game.obj("Record screen/record icon record effect 01");
		RecordEffect02 = Game.obj("Record screen/record icon record effect 02");

		Game.obj_off(RecordEffect01);
		Game.obj_off(RecordEffect02);

		FaceIcon01 = Game.obj("Record screen/Record screen face bg/Record screen face 01");
		FaceIcon02 = Game.obj("Record screen/Record screen face bg/Record screen face 02");
		FaceIcon03 = Game.obj("Record screen/Record screen face bg/Record screen face 03");
		FaceIcon04 = Game.obj("Record screen/Record screen face bg/Record screen face 04");
		FaceIcon05 = Game.obj("Record screen/Record screen face bg/Record screen face 05");

		FaceType = 0 ;
		SelectFace(FaceType);

		// Moves Main Camera, BT status and LineEffect to y 6000; DemoShowMain does the same with
		// 7000.
		Game.obj("Main Camera").transform.localPosition = new Vector3( 0,6000f,0f);
		Game.obj("BT status").transform.localPosition = new Vector3( 0,6000f,0f);
		Game.obj("LineEffect").transform.localPosition = new Vector3( 0,6000f,0f);

	}

	void Update () {

		// This runs before the flow switch, so a finished recording is handled whatever flow is.
		CheckRecordEnd();

		switch(flow){
		case 0:
			CheckTouch( ) ;
			RunRecordEffect();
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
			flow ++ ;
			Destroy(this);
			break ;
		}


	}

	void CheckTouch(){
		string CollisionObjName = Game.get_touch();


		// Back and face selection are ignored during a recording, so the slot being recorded
		// cannot change.
		if(isRecording == 0){
			if("Record screen BackMenu" == CollisionObjName){
				flow = 99 ;
				DemoVar.ScreenStatus = 8;
				gameObject.AddComponent( "DemoChangeScreen" ) ;
				return ;
			}else if("Record screen face 01" == CollisionObjName){
				FaceType = 0 ;
				SelectFace(FaceType);
				return ;
			}else if("Record screen face 02" == CollisionObjName){
				FaceType = 1 ;
				SelectFace(FaceType);
				return ;
			}else if("Record screen face 03" == CollisionObjName){
				FaceType = 2 ;
				SelectFace(FaceType);
				return ;
			}else if("Record screen face 04" == CollisionObjName){
				FaceType = 3 ;
				SelectFace(FaceType);
				return ;
			}else if("Record screen face 05" == CollisionObjName){
				FaceType = 4 ;
				SelectFace(FaceType);
				return ;
			}
		}


		if("record icon play record" == CollisionObjName){
			// FaceType counts from 0, but PlayWav takes 1 to 5.
			PlayWav(FaceType+1);
		}else if("record icon del record" == CollisionObjName){
			// Delete stops any playback and clears only the slot's flag. The stored path is kept,
			// and SelectFace then shows the record button.
			PlayWavFromDevice vPlayWavFromDevice = Game.obj("Main Camera").GetComponent<PlayWavFromDevice>() ;
			if (vPlayWavFromDevice != null) {
				vPlayWavFromDevice.StopWav() ;
			}
			switch (FaceType ) {
			case 0:
				DataInMemory.SaveInt("RecordFlag01",0);
				break ;
			case 1:
				DataInMemory.SaveInt("RecordFlag02",0);
				break ;
			case 2:
				DataInMemory.SaveInt("RecordFlag03",0);
				break ;
			case 3:
				DataInMemory.SaveInt("RecordFlag04",0);
				break ;
			case 4:
				DataInMemory.SaveInt("RecordFlag05",0);
				break ;
			}
			SelectFace(FaceType);
		}else if("record icon record" == CollisionObjName){
			// A second record tap during a recording does nothing. Otherwise the slot number
			// (FaceType+1) is stored in isRecording, and the file name RecordFace0N is put into
			// DemoVar.RecordFileName before the microphone component is fetched.
			if(isRecording == 0){
				isRecording = FaceType+1;
				isRecording2 = true;
				Game.obj_off( record ) ;
				Game.obj_on( StopRecord ) ;
				Game.obj_on(RecordEffect01) ;
				Game.obj_on(RecordEffect02) ;

			switch (FaceType ) {
			case 0:
				DemoVar.RecordFileName = "RecordFace01" ;
				break ;
			case 1:
				DemoVar.RecordFileName = "RecordFace02" ;
				break ;
			case 2:
				DemoVar.RecordFileName = "RecordFace03" ;
				break ;
			case 3:
				DemoVar.RecordFileName = "RecordFace04" ;
				break ;
			case 4:
				DemoVar.RecordFileName = "RecordFace05" ;
				break ;
			}
			StartCoroutine ( StartMicRecord() );
			}
		}else if("record icon stop record" == CollisionObjName){
			StopMicRecord() ;
		}



	}

	IEnumerator StartMicRecord(){
		// demo_send_command.flow is 0 while recording, and CheckRecordEnd sets it back to 3, the
		// value DemoSendOpenCommand waits for.
		demo_send_command.flow = 0 ;
		
		// A zero-second wait still yields, so the rest of this runs on a later frame.
		yield return new WaitForSeconds(0f);
		
		vMicrophoneInput = Game.obj("Main Camera").GetComponent<MicrophoneInput>() ;
		// MicrophoneInput is added to the Main Camera only when it is absent, then fetched again
		// to get the reference.
		if (vMicrophoneInput == null) {
			Game.obj("Main Camera").AddComponent("MicrophoneInput") ;
			vMicrophoneInput = Game.obj("Main Camera").GetComponent<MicrophoneInput>() ;
		}

		// Clears any end flag still set, so only an end raised after this point is handled.
		RecoedEnd = false;
	}

	void StopMicRecord(){
			if (vMicrophoneInput != null) {
				// mic_status changes only from 2 to 3. The reference is dropped either way, so a
				// second stop tap does nothing.
				if (vMicrophoneInput.mic_status == 2) {
					vMicrophoneInput.mic_status = 3;
				}
				vMicrophoneInput = null;
			}
	}

		void PlayWav(int n){
			// An n outside 1 to 5 leaves the path empty, and nothing plays.
			string WavPath = string.Empty;
			switch (n) {
			case 1:
				WavPath=DataInMemory.LoadString("RecordPath01");
				break;
			case 2:
				WavPath=DataInMemory.LoadString("RecordPath02");
				break;
			case 3:
				WavPath=DataInMemory.LoadString("RecordPath03");
				break;
			case 4:
				WavPath=DataInMemory.LoadString("RecordPath04");
			break;
		case 5:
			WavPath=DataInMemory.LoadString("RecordPath05");
			break;
			}
			
			if(!WavPath.Equals(string.Empty)){
				PlayWavFromDevice vPlayWavFromDevice = Game.obj("Main Camera").GetComponent<PlayWavFromDevice>() ;
				// PlayWavFromDevice is added to the Main Camera the first time; both branches then
				// call InitAndPlay with the path.
				if (vPlayWavFromDevice == null) {
					Game.obj("Main Camera").AddComponent("PlayWavFromDevice") ;
					vPlayWavFromDevice = Game.obj("Main Camera").GetComponent<PlayWavFromDevice>() ;
					vPlayWavFromDevice.InitAndPlay(WavPath);
				}else{
						vPlayWavFromDevice = Game.obj("Main Camera").GetComponent<PlayWavFromDevice>() ;
						vPlayWavFromDevice.InitAndPlay(WavPath);
				}
			}
		}

		void CheckRecordEnd(){
			if(RecoedEnd){
				RecoedEnd = false;
					if(RecoedSuccess){
					// On success, the slot in isRecording gets flag 1 and the path from
					// DemoVar.RecordPath, then is redrawn. For example, isRecording 3 writes
					// RecordFlag03 and RecordPath03 and calls SelectFace(2).
					switch (isRecording ) {
					case 1:
							DataInMemory.SaveInt("RecordFlag01",1);
							DataInMemory.SaveString("RecordPath01",DemoVar.RecordPath);
							SelectFace(0);
						break ;
					case 2:
							DataInMemory.SaveInt("RecordFlag02",1);
							DataInMemory.SaveString("RecordPath02",DemoVar.RecordPath);
							SelectFace(1);
						break ;
					case 3:
							DataInMemory.SaveInt("RecordFlag03",1);
							DataInMemory.SaveString("RecordPath03",DemoVar.RecordPath);
							SelectFace(2);
						break ;
					case 4:
							DataInMemory.SaveInt("RecordFlag04",1);
							DataInMemory.SaveString("RecordPath04",DemoVar.RecordPath);
							SelectFace(3);
						break ;
					case 5:
							DataInMemory.SaveInt("RecordFlag05",1);
							DataInMemory.SaveString("RecordPath05",DemoVar.RecordPath);
							SelectFace(4);
						break ;
						}
					}else{
						// On failure, only the slot is redrawn. If isRecording is already 0, this
						// passes -1, which matches no case.
						SelectFace(isRecording-1);
					}
						isRecording = 0;
					demo_send_command.flow = 3 ;
					RecoedSuccess = false;
					StartCoroutine(DelayStopRecordFlag());
			}
		}

		IEnumerator DelayStopRecordFlag(){
			yield return new WaitForSeconds(4);
			isRecording2 = false;
		}

		/// <summary>
		/// The chosen face gets alpha 1 and the other four get 0.4. A slot whose flag is 1 shows
		/// play and delete only if its file still exists; otherwise its flag is reset to 0 and the
		/// record button shows.
		/// </summary>
		void SelectFace(int face_num){
			switch (face_num) {
			case 0:
				v2d.SetAlpha(FaceIcon01,1);
				v2d.SetAlpha(FaceIcon02,0.4f);
				v2d.SetAlpha(FaceIcon03,0.4f);
				v2d.SetAlpha(FaceIcon04,0.4f);
				v2d.SetAlpha(FaceIcon05,0.4f);

			// flag01 is declared in case 0, but the cases of a switch share one scope, so the
			// later cases reuse it by assignment.
			int flag01 = DataInMemory.LoadInt("RecordFlag01");
				if(flag01==1){
					bool flag03 = CheckFileExists.CheckFile(DataInMemory.LoadString("RecordPath01"));
					if(flag03){
						play_on();
					}else{
						record_on();
						DataInMemory.SaveInt("RecordFlag01",0);
					}
				}else{
					record_on();
				}
				break ;
			case 1:
				v2d.SetAlpha(FaceIcon01,0.4f);
				v2d.SetAlpha(FaceIcon02,1f);
				v2d.SetAlpha(FaceIcon03,0.4f);
				v2d.SetAlpha(FaceIcon04,0.4f);
				v2d.SetAlpha(FaceIcon05,0.4f);
			flag01 = DataInMemory.LoadInt("RecordFlag02");
				if(flag01==1){
					bool flag03 = CheckFileExists.CheckFile(DataInMemory.LoadString("RecordPath02"));
					if(flag03){
						play_on();
					}else{
						record_on();
						DataInMemory.SaveInt("RecordFlag02",0);
					}
				}else{
					record_on();
				}
				break ;
			case 2:
				v2d.SetAlpha(FaceIcon01,0.4f);
				v2d.SetAlpha(FaceIcon02,0.4f);
				v2d.SetAlpha(FaceIcon03,1f);
				v2d.SetAlpha(FaceIcon04,0.4f);
				v2d.SetAlpha(FaceIcon05,0.4f);
			flag01 = DataInMemory.LoadInt("RecordFlag03");
				if(flag01==1){
					bool flag03 = CheckFileExists.CheckFile(DataInMemory.LoadString("RecordPath03"));
					if(flag03){
						play_on();
					}else{
						record_on();
						DataInMemory.SaveInt("RecordFlag03",0);
					}
				}else{
					record_on();
				}
				break ;
			case 3:
				v2d.SetAlpha(FaceIcon01,0.4f);
				v2d.SetAlpha(FaceIcon02,0.4f);
				v2d.SetAlpha(FaceIcon03,0.4f);
				v2d.SetAlpha(FaceIcon04,1f);
				v2d.SetAlpha(FaceIcon05,0.4f);
			flag01 = DataInMemory.LoadInt("RecordFlag04");
				if(flag01==1){
					bool flag03 = CheckFileExists.CheckFile(DataInMemory.LoadString("RecordPath04"));
					if(flag03){
						play_on();
					}else{
						record_on();
						DataInMemory.SaveInt("RecordFlag04",0);
					}
				}else{
					record_on();
				}
				break ;
			case 4:
				v2d.SetAlpha(FaceIcon01,0.4f);
				v2d.SetAlpha(FaceIcon02,0.4f);
				v2d.SetAlpha(FaceIcon03,0.4f);
				v2d.SetAlpha(FaceIcon04,0.4f);
				v2d.SetAlpha(FaceIcon05,1f);
			flag01 = DataInMemory.LoadInt("RecordFlag05");
				if(flag01==1){
					bool flag03 = CheckFileExists.CheckFile(DataInMemory.LoadString("RecordPath05"));
					if(flag03){
						play_on();
					}else{
						record_on();
						DataInMemory.SaveInt("RecordFlag05",0);
					}
				}else{
					record_on();
				}
				break ;
			}
		}

		/// <summary>
		/// record_on and play_on set the same six objects. They differ only in whether record or
		/// play and delete are shown, and both hide stop and the effects.
		/// </summary>
		void record_on(){
			Game.obj_on( record ) ;
			Game.obj_off( StopRecord ) ;
			Game.obj_off(RecordEffect01) ;
			Game.obj_off(RecordEffect02) ;
			Game.obj_off(play) ;
			Game.obj_off(del) ;
		}
		void play_on(){
			Game.obj_off( record ) ;
			Game.obj_off( StopRecord ) ;
			Game.obj_off(RecordEffect01) ;
			Game.obj_off(RecordEffect02) ;
			Game.obj_on(play) ;
			Game.obj_on(del) ;
		}

		void RunRecordEffect(){
		// Spins the two effects in opposite directions at 100 degrees per second, whether or not
		// they are visible.
		Vector3 v = RecordEffect01.transform.localEulerAngles;
		v.z += Time.deltaTime*100;
		RecordEffect01.transform.localEulerAngles = v;

		v = RecordEffect02.transform.localEulerAngles;
		v.z -= Time.deltaTime*100;
		RecordEffect02.transform.localEulerAngles = v;
		}

}
