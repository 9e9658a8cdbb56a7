/*
 * A turntable screen with a song list and a volume slider. Start stops the music screen's player,
 * places the scene objects and sets the slider to half. Update walks a state machine on the static
 * flow: state 0 fills the list, and picking an entry through PlayListMusic waits 0.5 s and then
 * runs LoadSong. No method here moves 3 on to 4 or sets 82. State 4 tweens the disc in, CdMoveEnd
 * lowers the stylus in 6, and 50 and 51 play and scratch as on the single-track screen while the
 * slider stays live. State 99 exits to screen 8.
 */
using UnityEngine;
using System.Collections;


public class DemoDJControl2 : MonoBehaviour {
	
	/// <summary>
	/// Public and static, so it is shared by all instances and reset in Start.
	/// </summary>
	public static int flow = 0;
	DemoMusicListView listview;
	float ExitListDelayTime = 0.0f;
	/// <summary>
	/// Set when the device reports no songs; PlayListMusic then ignores every request.
	/// </summary>
	bool NoSongFlag = false;
	
	float PlayRotationValue = 100.0f;
	
	DemoPlayDeviceMp3 vDemoPlayDeviceMp3 = null;
	
	float CenterX = -2000.0f;
	float CenterY = -2064.0f;
	
	bool touch_CD = false;
	
	float[] RecordAngle5 = null;
	float LastAngle = 0.0f;
	int RecordAngle5Cnt = 0;
	
	/// <summary>
	/// Index of the chosen song, passed to plugins.GetName2 and, in beat detection mode, copied to
	/// DemoPlayMp3WithBeatDetection.PlayNumber.
	/// </summary>
	public static int PlaySong;
	
	GameObject LoadingObj = null;
	GameObject cd = null;
	GameObject DjStylus = null;
	GameObject VolumeLine = null;
	
	void Start () {
		
		flow = 0;
		ExitListDelayTime = 0.0f;
		NoSongFlag = false;
		touch_CD = false;
		PlayRotationValue = 100.0f;
		LastAngle = 0.0f;
		RecordAngle5 = new float[5];
		RecordAngle5Cnt = 0;
		
		// Declared beside VolumeTouch, which uses it.
		button_hold = false;
		
		listview = Game.obj("Dj Screen").GetComponent<DemoMusicListView>();
		
		cd = Game.obj("Dj Screen/Dj cd");
		LoadingObj = Game.obj("Dj Screen/dj load");
		DjStylus = Game.obj("Dj Screen/Dj stylus");
		VolumeLine = Game.obj("Dj Screen/dj valume line");
		
		DjStylus.transform.localEulerAngles = new Vector3(0,0,45);
		
		cd.transform.localPosition = new Vector3(0,-1000,905);
		
		Game.obj("Main Camera").transform.localPosition = new Vector3(-2000,-2000,0);
		Game.obj("BT status").transform.localPosition = new Vector3(-2000,-2000,0);
		Game.obj("LineEffect").transform.localPosition = new Vector3(-2000,-2000,0);
		
		DemoMusicControl vDemoMusicControl = Game.obj("Music screen").GetComponent<DemoMusicControl>();
		// Stops the music screen's player so two players do not sound at once.
		vDemoMusicControl.stop_play();
		
		
		// No player exists yet at this point, so only the slider graphics move; the player's
		// volume is not set until the slider is dragged.
		set_volume(0.5f);
	}
	
	void Update () {
		
		switch(flow)
		{
			case 0:
				InitMusicList();
				break;
			case 1:
				string obj_touch_name = Game.get_touch();
				if(obj_touch_name == "Dj Screen BackMenu")
				{
					flow = 99;
					return;
				}
				break;
			// LoadSong runs once, then 3 idles; no method here leaves 3.
			case 2: //Load Song
				LoadSong();
				flow = 3;
				break;
			case 3: //Loading Song
				break;
			case 4: //Goto Dj Screen
				LoadingObj.transform.localPosition = new Vector3(2000,0,0);
				
				Hashtable args1 = new Hashtable();
				args1.Add("easeType",iTween.EaseType.linear);
				args1.Add("time",1.0f);
				args1.Add("delay",0.0f);
				args1.Add("loopType","none");
				args1.Add("oncomplete","CdMoveEnd");
				args1.Add("oncompleteparams","end");
				args1.Add("oncompletetarget",gameObject);
				args1.Add("x",-2000);
				args1.Add("y",-2064);
				args1.Add("z",905);
				iTween.MoveTo(cd,args1);
				flow = 5;
				break;
			case 5:
				break;
			case 6:
			
				// Same descent as the single-track screen, but the stylus rests at 20 degrees.
				Vector3 DjStylusAngle = DjStylus.transform.localEulerAngles;
				DjStylusAngle.z -= Time.deltaTime*100.0f;
				if(DjStylusAngle.z < 20.0f)
				{
					DjStylusAngle.z = 20.0f;
					vDemoPlayDeviceMp3.CanStart = true;
					flow = 50;
				}
				
				DjStylus.transform.localEulerAngles = DjStylusAngle;
				break;
			
			case 50:
				CheckTouch();
				VolumeTouch();
				if(vDemoPlayDeviceMp3.song != null)
				{
					if(vDemoPlayDeviceMp3.song.isPlaying)
						RotateCD();
				}
				break;
			case 51:
				CheckTouch2_End();
				CheckTouch2_CheckAngle();
				break;
			
			// Reached when the list is empty; only the back button works here.
			case 80:
				string obj_touch_name2 = Game.get_touch();
				if(obj_touch_name2 == "Dj Screen BackMenu")
				{
					flow = 99;
					return;
				}
				break;
			// Waits half a second after a selection, about 30 frames at 60 fps, before loading.
			case 81: 
				ExitListDelayTime = ExitListDelayTime + Time.deltaTime;
				if(ExitListDelayTime > 0.5f)
				{
					ExitListDelayTime = 0.0f;
					flow = 2;
				}
				break;
			case 82: 
				flow = 99;
				break;
			// Advances first so the exit runs once. The null check covers leaving from the list,
			// before LoadSong has created a player.
			case 99: //Exit Dj Mode, Back to main menu
				flow++;
				
				if(vDemoPlayDeviceMp3 != null)
				{
					vDemoPlayDeviceMp3.Stop();
					vDemoPlayDeviceMp3 = null;
				}
				
				DemoVar.ScreenStatus = 8;
				gameObject.AddComponent("DemoChangeScreen");
				Object.Destroy(this);
				
				
				break;
			
		}
		
	}
	
	/// <summary>
	/// Song names are read by index 0..N-1 and handed to the list view. The list background is
	/// shown even when empty, so the empty list is visible while state 80 waits for back.
	/// </summary>
	void InitMusicList()
	{
		int SongNumber = plugins.GetSongNumber();
		if(SongNumber == 0)
		{
			NoSongFlag = true;
			Game.obj("Dj Screen/music list bg").transform.localPosition = new Vector3(0,-21,290);
			flow = 80;
			return;
		}
		
		string[] music_list = new string[SongNumber];
		
		for(int i=0;i<SongNumber;i++)
		{
			music_list[i] = plugins.GetName2(i);
		}
		listview.AddItem(music_list);
		
		Game.obj("Dj Screen/music list bg").transform.localPosition = new Vector3(0,-21,290);
		
		flow = 1;
	}
	
	/// <summary>
	/// Does nothing when there are no songs or when DemoVar.APP_BAD_VERSION is 1. Otherwise it
	/// hides the list and starts the 0.5 s delay.
	/// </summary>
	public void PlayListMusic(int SongNumber)
	{
		if(NoSongFlag)
			return;
		
		if(DemoVar.APP_BAD_VERSION == 1)
			return;
		
		Game.obj("Dj Screen/music list bg").transform.localPosition = new Vector3(-2000,0,290);
		flow = 81;
		PlaySong = SongNumber;
	}
	
	
	
	/// <summary>
	/// Shows the loading image and creates the player. Both branches pick the track by PlaySong;
	/// beat detection mode also publishes the index.
	/// </summary>
	public void LoadSong()
	{
		LoadingObj.transform.localPosition = new Vector3(0,0,0);
		
		gameObject.AddComponent("DemoPlayDeviceMp3");
		
		vDemoPlayDeviceMp3 = gameObject.GetComponent<DemoPlayDeviceMp3>();
		
		
		if(DemoMusicControl.BEAT_DETECTION_MODE)
		{
			DemoPlayMp3WithBeatDetection.PlayNumber = PlaySong;
			string music_name_bmp_mode = plugins.GetName2(PlaySong);
			vDemoPlayDeviceMp3.init(music_name_bmp_mode);
		}
		else
		{
			string music_name = plugins.GetName2(PlaySong);
			vDemoPlayDeviceMp3.init(music_name);
		}
	}
	
	void CdMoveEnd()
	{
		flow = 6;
	}
	
	/// <summary>
	/// The back button is checked first and wins over a disc touch in the same frame.
	/// </summary>
	void CheckTouch()
	{
		
		string obj_touch_name = Game.get_touch();
		
		if(obj_touch_name == "Dj Screen BackMenu")
		{
			flow = 99;
			return;
		}
		
		
		obj_touch_name = Game.get_touch_began();
		
		if(obj_touch_name == "Dj cd")
		{
			LastAngle = TouchAngle();
			
			// Grabbing the disc stops the track (pitch 0) and clears the sample buffer for the new
			// drag.
			vDemoPlayDeviceMp3.SetPitch(0.0f);
			touch_CD = true;
			flow = 51;
			
			for(int i=0; i<RecordAngle5.Length; i++)
			{
				RecordAngle5[i] = 0.0f;
			}
			RecordAngle5Cnt = 0;
		}
	}
	
	float TouchAngle()
	{
		Vector3 vTouchPosition = Game.GetTouchPosition();
		
		float CenterDifX = vTouchPosition.x- CenterX;
		float CenterDifY = vTouchPosition.y- CenterY;
		
		float atan_rad = Mathf.Atan2(CenterDifX, CenterDifY);
		float atan_angle =  atan_rad * 180.0f / Mathf.PI ;
		
		return atan_angle;
		
	}
	
	/// <summary>
	/// On release, the largest-magnitude sample times 25 becomes the pitch percentage. Values
	/// within ±100 snap to normal speed; RotateCD then eases larger ones back.
	/// </summary>
	void CheckTouch2_End()
	{
		foreach (Touch touch in Input.touches)
		{
            if(touch.phase == TouchPhase.Ended && touch_CD) {
                touch_CD = false;
				flow = 50;
				
				float RecordRotationMax = 0.0f;
				for(int i=0; i<RecordAngle5.Length; i++)
				{
					if(Mathf.Abs(RecordAngle5[i]) > Mathf.Abs(RecordRotationMax))
					{
						 RecordRotationMax = RecordAngle5[i];
					}
				}
				
				PlayRotationValue = RecordRotationMax*25.0f;
				
				if(PlayRotationValue <= 100.0f && PlayRotationValue >= -100.0f)
				{
					PlayRotationValue = 100.0f;
				}
				
				vDemoPlayDeviceMp3.SetPitch(PlayRotationValue/100.0f);
				
            }
		}
	}
	
	void CheckTouch2_CheckAngle()
	{
		
		float TouchAngle1 = TouchAngle();
		
		float AngleDif = TouchAngle1 - LastAngle;
		
		// Wraps the step into -180..180 so crossing the ±180° line is not read as a near-full
		// turn.
		if(AngleDif>=180.0f)
		{
			AngleDif = AngleDif - 360.0f;
		}else if(AngleDif<=-180.0f)
		{
			AngleDif = AngleDif + 360.0f;
		}
		
		
		// Degrees per second, divided by 100 for pitch, so 180°/s plays at 1.8.
		float RotateTime = AngleDif / Time.deltaTime;
		
		
		float PlayRotationValue = RotateTime/ 100.0f;
		
		
		vDemoPlayDeviceMp3.SetPitch(PlayRotationValue);
		
		LastAngle = TouchAngle1;
		
		
		// The local value is buffered so release can pick the strongest recent flick.
		RecordAngle5[RecordAngle5Cnt] = PlayRotationValue;
		
		RecordAngle5Cnt++;
		
		if(RecordAngle5Cnt >= RecordAngle5.Length)
		{
			RecordAngle5Cnt = 0;
		}
		
		cd.transform.localEulerAngles = new Vector3(180, 0, (vDemoPlayDeviceMp3.song.time*100.0f));
	}
	
	/// <summary>
	/// Applies the current value, then moves it toward 100 at 1000 per second without overshooting.
	/// </summary>
	void RotateCD()
	{
		cd.transform.localEulerAngles = new Vector3(180, 0, (vDemoPlayDeviceMp3.song.time*100.0f));
		
		vDemoPlayDeviceMp3.SetPitch(PlayRotationValue/100.0f);
		
		if(PlayRotationValue == 100.0f)
			return;
		
		if(PlayRotationValue < 100.0f)
		{
			PlayRotationValue = PlayRotationValue + Time.deltaTime*1000.0f;
			
			if(PlayRotationValue > 100.0f)
			{
				PlayRotationValue = 100.0f;
			}
			
		}else if(PlayRotationValue > 100.0f)
		{
			PlayRotationValue = PlayRotationValue - Time.deltaTime*1000.0f;
			
			if(PlayRotationValue < 100.0f)
			{
				PlayRotationValue = 100.0f;
			}
		}
	}
	
	/// <summary>
	/// Maps volume 0..1 onto ball x 310..445. The line is scaled to 100×volume and centred at 271.5
	/// plus half of 209×volume. At 0.5 the ball sits at 377.5, and the line is 104.5 long and
	/// centred at 323.75.
	/// </summary>
	void set_volume(float volume)
	{
		
		
		Vector3 vPosition1 = Game.obj("Dj Screen/dj valume ball").transform.localPosition;
		vPosition1.x = (volume*135.0f)+310.0f;
		Game.obj("Dj Screen/dj valume ball").transform.localPosition = vPosition1;
		
		if(vDemoPlayDeviceMp3 != null)
			vDemoPlayDeviceMp3.SetVolume(volume);
		
		Vector3 vPosition2 = VolumeLine.transform.localPosition;
	
		v2d.SetScale(VolumeLine,new Vector3(200.0f,100.0f*volume,200.0f));
		float length = 209.0f*volume;
		vPosition2.x = (271.5f + (length/2.0f));
		VolumeLine.transform.localPosition = vPosition2;
	}
	
	/// <summary>
	/// Inverse of set_volume for a ball x position: 377.5 gives (377.5−310)/135 = 0.5.
	/// </summary>
	void set_volume2(float x)
	{
		
		
		Vector3 vPosition1 = Game.obj("Dj Screen/dj valume ball").transform.localPosition;
		vPosition1.x = x;
		Game.obj("Dj Screen/dj valume ball").transform.localPosition = vPosition1;
		
		float volume = (x-310.0f)/135.0f;
		
		if(vDemoPlayDeviceMp3 != null)
			vDemoPlayDeviceMp3.SetVolume(volume);
		
		Vector3 vPosition2 = VolumeLine.transform.localPosition;
	
		v2d.SetScale(VolumeLine,new Vector3(200.0f,100.0f*volume,200.0f));
		float length = 209.0f*volume;
		vPosition2.x = (271.5f + (length/2.0f));
		VolumeLine.transform.localPosition = vPosition2;
	}
	
	bool button_hold = false;
	/// <summary>
	/// A touch that begins on the ball arms dragging, and any touch ending disarms it. While armed,
	/// the finger x is clamped to -1690..-1555 and shifted by 2000 into the slider's 310..445
	/// range; for example, -1622.5 becomes 377.5, which is volume 0.5.
	/// </summary>
	void VolumeTouch()
	{
		
		
		if("dj valume ball" == Game.get_touch_began())
		{
			button_hold = true;
			return;
		}
		
		foreach (Touch touch in Input.touches)
		{
            if(touch.phase == TouchPhase.Ended) 
			{
				button_hold = false;
				return;
            }
		}
		
		
		if(button_hold)
		{
			
			Vector3 point = Game.get_touch_move();
			
			if(point.x < -1690) point.x = -1690;
			if(point.x > -1555) point.x = -1555;
			point.x = point.x + 2000;
			
			set_volume2(point.x);
			
		}
		
	}
}
