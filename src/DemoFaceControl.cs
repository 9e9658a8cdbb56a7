/*
 * Runs the face picker: each frame it reads the touched object's name and, for one of five face
 * icons, stops any playing clip or recording. It dims every icon to 0.3 alpha and lights the
 * chosen one, then shows that face's sprite in the center. It plays either the saved recording
 * (when the face's RecordFlag is 1) or the built-in face sound, and sends a face command.
 * face_status holds the selected face, 1 to 5, and drives ChangeCenterFace and play_sound. The
 * public static StartChangeFace01 flag, FaceInit, FaceExit and ChangeRandomFace let other scripts
 * reset, place, hide or randomize the panel.
 */
using UnityEngine;

public class DemoFaceControl : MonoBehaviour {
	int face_status;
	AudioSource sound_face = null;
	GameObject face01 = null;
	GameObject face02 = null;
	GameObject face03 = null;
	GameObject face04 = null;
	GameObject face05 = null;
	GameObject face_center = null;
	public static bool StartChangeFace01=false; //for device check start function.
	// Use this for initialization
	void Start () {
		// Cleared on Start, so a reset request raised before this panel started is dropped.
		StartChangeFace01=false;
		
		face01 = Game.obj ("FaceControl/face icon face01");
		face02 = Game.obj ("FaceControl/face icon face02");
		face03 = Game.obj ("FaceControl/face icon face03");
		face04 = Game.obj ("FaceControl/face icon face04");
		face05 = Game.obj ("FaceControl/face icon face05");
		face_center = Game.obj ("FaceControl/face icon face center");
		
		// Gives sound_face an AudioSource before any tap, so the isPlaying checks in CheckTouch
		// and play_sound have something to test; play_sound later swaps in the chosen face's clip.
		sound_face = GameObject.Find ("sound/sound face01").audio;
		
		disable_all ();
		face_status = 0;
		face_status = 1; //default setting. 
		// Start state is face01 highlighted with its sprite in the center, with no sound and no
		// command sent.
		ChangeCenterFace (face_status);
		v2d.SetAlpha (face01, 1);
		
	}
	
	// Update is called once per frame
	void Update () {
		CheckTouch ();
		
		// Checked after CheckTouch, so a reset in the same frame overrides a tap's highlight and
		// sprite, though the tap's command has already gone out; clearing the flag makes it run
		// once.
		if(StartChangeFace01){ //from device check
			face_status=1;
			disable_all ();
			v2d.SetAlpha (face01, 1);
			ChangeCenterFace (face_status);
			StartChangeFace01=false;
		}
	}
	/// <summary>
	/// Dims all five icons to 0.3 alpha; callers then raise one icon to 1, so exactly one face is
	/// highlighted.
	/// </summary>
	void disable_all()
	{
		v2d.SetAlpha (face01, 0.3f);
		v2d.SetAlpha (face02, 0.3f);
		v2d.SetAlpha (face03, 0.3f);
		v2d.SetAlpha (face04, 0.3f);
		v2d.SetAlpha (face05, 0.3f);
	}
	/// <summary>
	/// While DemoVar.APP_BAD_VERSION is 1, taps are ignored: no sound plays and no face command is
	/// sent.
	/// </summary>
	void CheckTouch()
	{
		//check first new app function.
		if (DemoVar.APP_BAD_VERSION == 1) {
			return;
		}
		
		string result = Game.get_touch ();
		// Icons and command ids do not line up: face01 sends 4, face02 0, face03 1, face04 3,
		// face05 2; ChangeRandomFace uses the same mapping.
		if (result == "face icon face01") {
			if(sound_face.isPlaying ){
				sound_face.Stop();
			}
			// Both the built-in clip and any device recording are stopped before the new sound, so
			// two sounds never overlap.
			CheckWavPlayingAndStop();
			// A RecordFlag of 1 means a recording is saved for this face, and PlayWav plays it
			// instead of the built-in sound.
			if(DataInMemory.LoadInt("RecordFlag01")==1){ //play record
				PlayWav(1);
				face_status = 1; //default
				disable_all ();
				v2d.SetAlpha (face01, 1);
			}else{//change face and play voice.
				face_status = 1; //default
				disable_all ();
				v2d.SetAlpha (face01, 1);
				play_sound(face_status);
			}
			ChangeCenterFace(face_status);
			
			demo_send_command.SendFaceCommand(4);
			
		} else if (result == "face icon face02") {
			if(sound_face.isPlaying ){
				sound_face.Stop();
			}
			CheckWavPlayingAndStop();
			if(DataInMemory.LoadInt("RecordFlag02")==1){ //play record
				PlayWav(2);
				face_status = 2;
				disable_all ();
				v2d.SetAlpha (face02, 1);
			}else{//change face and play voice.
				face_status = 2;
				disable_all ();
				v2d.SetAlpha (face02, 1);
				play_sound(face_status);
			}
			ChangeCenterFace(face_status);
			
			demo_send_command.SendFaceCommand(0);
			
			
		} else if (result == "face icon face03") {
			if(sound_face.isPlaying ){
				sound_face.Stop();
			}
			CheckWavPlayingAndStop();
			if(DataInMemory.LoadInt("RecordFlag03")==1){ //play record
				PlayWav(3);
				face_status = 3;
				disable_all ();
				v2d.SetAlpha (face03, 1);
			}else{//change face and play voice.
				face_status = 3;
				disable_all ();
				v2d.SetAlpha (face03, 1);
				play_sound(face_status);
			}
			ChangeCenterFace(face_status);
			
			demo_send_command.SendFaceCommand(1);
			
			
		} else if (result == "face icon face04") {
			if(sound_face.isPlaying ){
				sound_face.Stop();
			}
			CheckWavPlayingAndStop();
			if(DataInMemory.LoadInt("RecordFlag04")==1){ //play record
				PlayWav(4);
				face_status = 4;
				disable_all ();
				v2d.SetAlpha (face04, 1);
			}else{//change face and play voice.
				face_status = 4;
				disable_all ();
				v2d.SetAlpha (face04, 1);
				play_sound(face_status);
			}
			ChangeCenterFace(face_status);
			
			demo_send_command.SendFaceCommand(3);
			
			
		} else if (result == "face icon face05") {
			if(sound_face.isPlaying ){
				sound_face.Stop();
			}
			CheckWavPlayingAndStop();
			
			if(DataInMemory.LoadInt("RecordFlag05")==1){ //play record
				PlayWav(5);
				face_status = 5;
				disable_all ();
				v2d.SetAlpha (face05, 1);
			}else{//change face and play voice.
				face_status = 5;
				disable_all ();
				v2d.SetAlpha (face05, 1);
				play_sound(face_status);
			}
			ChangeCenterFace(face_status);
			
			demo_send_command.SendFaceCommand(2);
			
			
		}
	}
	/// <summary>
	/// Swaps sound_face to the clip for face n; for n outside 1 to 5 the previous AudioSource is
	/// played again. Pan is forced to 1, and volume is re-read from DemoMusicControl.valume on
	/// every call.
	/// </summary>
	void play_sound(int n)
	{
		if (sound_face.isPlaying) {
			sound_face.Stop();
		}
		switch (n) {
		case 1:
			sound_face = GameObject.Find ("sound/sound face01").audio;
			break;
		case 2:
			sound_face = GameObject.Find ("sound/sound face02").audio;
			break;
		case 3:
			sound_face = GameObject.Find ("sound/sound face03").audio;
			break;
		case 4:
			sound_face = GameObject.Find ("sound/sound face04").audio;
			break;
		case 5:
			sound_face = GameObject.Find ("sound/sound face05").audio;
			break;
		}
		
		sound_face.pan = 1;
		sound_face.volume = DemoMusicControl.valume; //get music control system volume;
		sound_face.Play ();
	}
	/// <summary>
	/// For n outside 1 to 5, the center sprite stays as it was.
	/// </summary>
	void ChangeCenterFace(int n)
	{
		switch (n) {
			case 1:
			v2d.ChangeSp (face_center, "face01");
			break;
			case 2:
			v2d.ChangeSp (face_center, "face02");
			break;
			case 3:
			v2d.ChangeSp (face_center, "face03");
			break;
			case 4:
			v2d.ChangeSp (face_center, "face04");
			break;
			case 5:
			v2d.ChangeSp (face_center, "face05");
			break;
		}
	}
	/// <summary>
	/// Looks up the saved path for face n; an empty path, or n outside 1 to 5, plays nothing. The
	/// PlayWavFromDevice component on Main Camera is added on first use and reused after that.
	/// </summary>
	void PlayWav(int n)
	{
		string recordFile=string.Empty;
		switch (n) {
			case 1:
			recordFile=DataInMemory.LoadString("RecordPath01");
			break;
			case 2:
			recordFile=DataInMemory.LoadString("RecordPath02");
			break;
			case 3:
			recordFile=DataInMemory.LoadString("RecordPath03");
			break;
			case 4:
			recordFile=DataInMemory.LoadString("RecordPath04");
			break;
			case 5:
			recordFile=DataInMemory.LoadString("RecordPath05");
			break;
		}
		if(!recordFile.Equals(string.Empty))
		{
			PlayWavFromDevice vPlayWavFromDevice =Game.obj ("Main Camera").GetComponent<PlayWavFromDevice> ();
			if(vPlayWavFromDevice==null)
			{
	            Game.obj ("Main Camera").AddComponent ("PlayWavFromDevice");
				vPlayWavFromDevice =Game.obj ("Main Camera").GetComponent<PlayWavFromDevice> ();
				vPlayWavFromDevice.InitAndPlay(recordFile);
			}
			else
			{
				vPlayWavFromDevice =Game.obj ("Main Camera").GetComponent<PlayWavFromDevice> ();
				vPlayWavFromDevice.InitAndPlay(recordFile);
			}
		}
	}
	/// <summary>
	/// Only ends playback if the component already exists; this method never creates it.
	/// </summary>
	void CheckWavPlayingAndStop()
	{
		PlayWavFromDevice vPlayWavFromDevice =Game.obj ("Main Camera").GetComponent<PlayWavFromDevice> ();
		if (vPlayWavFromDevice != null) {
			vPlayWavFromDevice.end ();	
		}
	}
	/// <summary>
	/// Positions the panel by DemoVar.ScreenStatus: 2 gives (0,2026), 0 gives (270,4034), and any
	/// other value leaves it in place.
	/// </summary>
	public void FaceInit()
	{
		if (DemoVar.ScreenStatus == 2) {
			Game.obj("FaceControl").transform.localPosition=new Vector3(0,2026,0);
		}else if(DemoVar.ScreenStatus==0){
			Game.obj("FaceControl").transform.localPosition=new Vector3(270,4034,0);
		}
	}
	public void FaceExit()
	{
		Game.obj_off("FaceControl");
	}
	public void ChangeRandomFace()
	{
			// The int overload of Random.Range excludes its upper bound, so no is 0 to 4, one per
			// face. Unlike a tap, no sound or recording plays here.
			int no = Random.Range(0,5);
			switch(no)
			{
				case 0:
				face_status = 1; //default
				disable_all ();
				v2d.SetAlpha (face01, 1);
				ChangeCenterFace(face_status);
				demo_send_command.SendFaceCommand(4);
				break;
				case 1:
				face_status = 2;
				disable_all ();
				v2d.SetAlpha (face02, 1);
				ChangeCenterFace(face_status);
				demo_send_command.SendFaceCommand(0);
				break;
				case 2:
				face_status = 3;
				disable_all ();
				v2d.SetAlpha (face03, 1);
				ChangeCenterFace(face_status);
				demo_send_command.SendFaceCommand(1);
				break;
				case 3:
				face_status = 4;
				disable_all ();
				v2d.SetAlpha (face04, 1);
				ChangeCenterFace(face_status);
				demo_send_command.SendFaceCommand(3);
				break;
				case 4:
				face_status = 5;
				disable_all ();
				v2d.SetAlpha (face05, 1);
				ChangeCenterFace(face_status);
				demo_send_command.SendFaceCommand(2);
				break;
			}
	}
}
