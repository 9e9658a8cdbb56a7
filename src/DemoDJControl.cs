/*
 * Runs a turntable screen that plays one track and lets the user scratch it by dragging the disc.
 * Start places the camera, disc, loading image and stylus, adds a DemoPlayDeviceMp3 and
 * initialises it with a track name from plugins. Update is a state machine on the static flow. No
 * method here sets state 1, which tweens the disc in; the tween's callback CdMoveEnd sets 2, which
 * lowers the stylus and enables playback before entering 50. In 50 the disc turns with song time
 * and pitch eases back to normal. Touching the disc enters 51, where drag speed drives pitch until
 * release, and 99 leaves the screen.
 */
using UnityEngine;
using System.Collections;

public class DemoDJControl : MonoBehaviour {
	
	
	/// <summary>
	/// Public and static, so it is shared by all instances and reset to 0 in Start.
	/// </summary>
	public static int flow = 0;
	
	/// <summary>
	/// Pitch expressed as a percentage: SetPitch receives this divided by 100, so 100 means normal
	/// speed.
	/// </summary>
	float PlayRotationValue = 100.0f;
	
	DemoPlayDeviceMp3 vDemoPlayDeviceMp3 = null;
	
	/// <summary>
	/// Pivot that TouchAngle measures the finger's angle around.
	/// </summary>
	float CenterX = -2016.0f;
	float CenterY = -2032.0f;
	
	bool touch_CD = false;
	
	/// <summary>
	/// Ring buffer of the last five per-frame pitch samples taken while dragging; RecordAngle5Cnt
	/// is the next slot to write.
	/// </summary>
	float[] RecordAngle5 = null;
	float LastAngle = 0.0f;
	int RecordAngle5Cnt = 0;
	
	GameObject LoadingObj = null;
	GameObject cd = null;
	GameObject DjStylus = null;
	
	void Start () {
		
		flow = 0;
		touch_CD = false;
		PlayRotationValue = 100.0f;
		LastAngle = 0.0f;
		RecordAngle5 = new float[5];
		RecordAngle5Cnt = 0;
		
		cd = Game.obj("Dj Screen/Dj cd");
		LoadingObj = Game.obj("Dj Screen/Dj back loading01");
		DjStylus = Game.obj("Dj Screen/Dj stylus");
		
		DjStylus.transform.localEulerAngles = new Vector3(0,0,45);
		
		Game.obj("Main Camera").transform.localPosition = new Vector3(-2000,-2000,0);
		
		cd.transform.localPosition = new Vector3(-14,-1000,795);
		
		LoadingObj.transform.localPosition = new Vector3(-10,-28,700);
		
		// Uses the string overload of AddComponent, so the new component is then fetched by type.
		gameObject.AddComponent("DemoPlayDeviceMp3");
		
		vDemoPlayDeviceMp3 = gameObject.GetComponent<DemoPlayDeviceMp3>();
		
		
		// Beat detection mode picks the track by index PlayNumber; otherwise the current mp3 name
		// is used.
		if(DemoMusicControl.BEAT_DETECTION_MODE)
		{
			string music_name_bmp_mode = plugins.GetName2(DemoPlayMp3WithBeatDetection.PlayNumber);
			vDemoPlayDeviceMp3.init(music_name_bmp_mode);
		}
		else
		{	
			string music_name = plugins.GetMp3Name();
			vDemoPlayDeviceMp3.init(music_name);
		}
		
	}
	
	void Update () {
		
		switch(flow)
		{
			case 0:
				break;
			// Hides the loading image and starts a one-second linear move of the disc; iTween
			// calls CdMoveEnd on this object when it finishes.
			case 1:
				LoadingObj.transform.localPosition = new Vector3(-10,-1000,700);
				
				Hashtable args1 = new Hashtable();
				args1.Add("easeType",iTween.EaseType.linear);
				args1.Add("time",1.0f);
				args1.Add("delay",0.0f);
				args1.Add("loopType","none");
				args1.Add("oncomplete","CdMoveEnd");
				args1.Add("oncompleteparams","end");
				args1.Add("oncompletetarget",gameObject);
				args1.Add("x",-2014);
				args1.Add("y",-2033);
				args1.Add("z",795);
				iTween.MoveTo(cd,args1);
				
				// Dropping back to 0 keeps this case from starting a new tween every frame.
				flow = 0;
				break;
			// Swings the stylus toward 0 degrees at 100 degrees per second, so from 45 it lands in
			// about 0.45 s. The overshoot is caught on the local copy before it is written back,
			// so it is clamped to 0.
			case 2:
			
				Vector3 DjStylusAngle = DjStylus.transform.localEulerAngles;
				DjStylusAngle.z -= Time.deltaTime*100.0f;
				if(DjStylusAngle.z < 0.0f)
				{
					DjStylusAngle.z = 0.0f;
					vDemoPlayDeviceMp3.CanStart = true;
					flow = 50;
				}
				
				DjStylus.transform.localEulerAngles = DjStylusAngle;
				break;
			
			case 50:
				CheckTouch();
				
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
			// Stops playback, asks DemoChangeScreen for screen 8 and removes this component. The
			// increment to 100 keeps this case from running again before the destroy takes effect.
			case 99:
				vDemoPlayDeviceMp3.Stop();
				
				vDemoPlayDeviceMp3 = null;
				
				DemoVar.ScreenStatus = 8;
				gameObject.AddComponent("DemoChangeScreen");
				Object.Destroy(this);
				
				flow++;
				break;
			
		}
		
	}
	
	/// <summary>
	/// The back button is checked first and wins over a disc touch in the same frame.
	/// </summary>
	void CheckTouch()
	{
		
		string obj_touch_name = Game.get_touch();
		
		if(obj_touch_name == "Dj back btn")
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
	
	/// <summary>
	/// On release, the buffered sample with the largest magnitude is kept with its sign and scaled
	/// by 25 into a percentage. For example, a peak of 6 gives 150, or pitch 1.5. Peaks within ±4
	/// give ±100 or less and snap to normal speed.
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
	
	/// <summary>
	/// Pitch while dragging is the finger's angular speed in degrees per second divided by 100, so
	/// 90°/s plays at 0.9. The local PlayRotationValue shadows the field, so the field changes only
	/// on release.
	/// </summary>
	void CheckTouch2_CheckAngle()
	{
		
		float TouchAngle1 = TouchAngle();
		
		float AngleDif = TouchAngle1 - LastAngle;
		
		// Wraps the step into the range -180..180. A move from 170° to -170° gives -340, which
		// becomes +20.
		if(AngleDif>=180.0f)
		{
			AngleDif = AngleDif - 360.0f;
		}else if(AngleDif<=-180.0f)
		{
			AngleDif = AngleDif + 360.0f;
		}
		
		float RotateTime = AngleDif / Time.deltaTime;
		
		float PlayRotationValue = RotateTime/ 100.0f;
		
		vDemoPlayDeviceMp3.SetPitch(PlayRotationValue);
		
		LastAngle = TouchAngle1;
		
		
		RecordAngle5[RecordAngle5Cnt] = PlayRotationValue;
		RecordAngle5Cnt++;
		if(RecordAngle5Cnt >= RecordAngle5.Length)
		{
			RecordAngle5Cnt = 0;
		}
		
		
		// The disc angle follows track time at 100 degrees per second of audio.
		cd.transform.localEulerAngles = new Vector3(180, 0, (vDemoPlayDeviceMp3.song.time*100.0f));
	}
	
	/// <summary>
	/// Applies the current value, then moves it toward 100 at 1000 per second without overshooting.
	/// A release value of 150 therefore returns to normal in 0.05 s, and the pitch set here lags
	/// the value by one frame.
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
	/// Atan2(x, y) makes 0° point straight up and grow clockwise, with results in -180..180.
	/// </summary>
	float TouchAngle()
	{
		Vector3 vTouchPosition = Game.GetTouchPosition();
		
		float CenterDifX = vTouchPosition.x- CenterX;
		float CenterDifY = vTouchPosition.y- CenterY;
		
		float atan_rad = Mathf.Atan2(CenterDifX, CenterDifY);
		float atan_angle =  atan_rad * 180.0f / Mathf.PI ;
		
		return atan_angle;
		
	}
	
	void CdMoveEnd()
	{
		flow = 2;
	}
	
	
}
