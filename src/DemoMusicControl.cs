/*
 * Runs a music player screen. Each frame it pulses a speaker icon while music plays, moves to the
 * next song when a beat-detection clip has finished, and sends touches to one handler: volume
 * dragging while the volume ball is held, the list handler while the song list is open, or the
 * play-screen handler for the playing or stopped state. Playback goes through a
 * DemoPlayMp3WithBeatDetection component when BEAT_DETECTION_MODE is set before Start, and through
 * the plugins calls otherwise. DemoMusicListView fills the song list and calls ExitListViewPage
 * with the chosen index. The static valume is also read and written by
 * DemoPlayMp3WithBeatDetection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Runtime.CompilerServices;
using Endgame;

public class DemoMusicControl : MonoBehaviour {
   public static bool music_on;
	private bool button_hold;
	private bool first_start;
	public static bool SongListMode;
	/// <summary>
	/// Seconds during which SongListMode stays on after the list panel has moved off screen. Update
	/// counts this down, and touches don't reach the play-screen handlers until it reaches zero.
	/// </summary>
	public static float ExitListDelayTime;
	private int SongNumber;
	/// <summary>
	/// Index of the song chosen in the list view.
	/// </summary>
	private int RecordSongNumber;
// speaker animation
	private float SpeakerEffectMinTime = 0.3f;
	private float SpeakerEffectMaxTime = 0.5f;
	private float SpeakerEffectTime;
	private float SpeakerEffectNextTime;
	/// <summary>
	/// State of the speaker pulse: 0 waits a random delay, 1 grows the icon, 2 shrinks it back, and
	/// 10 restarts a pulse at once. This class never sets 10 itself.
	/// </summary>
	public static int SpeakEccectFlow;
	private GameObject SpeakerMidIcon;
	private float SpeakerScaleSize;
	private float ScaleSpeed;
// song list animation
	private DemoMusicListView listview;
// valume control
	public static float valume = 0.5f;
	private GameObject VolumeBar;
	private float ValumeBallX;
	
   // beat detection
	public static bool BEAT_DETECTION_MODE = false;
	private DemoPlayMp3WithBeatDetection vDemoPlayMp3WithBeatDetection;
	/// <summary>
	/// Direction to retry after a song fails to load in beat-detection mode: 1 steps back and 2
	/// steps forward.
	/// </summary>
	private int LastOrNextSong;

	/// <summary>
	/// Name of the object the current list-mode press began on. CheckTouch3 uses it to require both
	/// the press and the release on the cancel button.
	/// </summary>
	private string Touch3_BeginTouch = string.Empty;

	void Awake() {
		// Visible world width of an orthographic camera is twice its size times the aspect ratio.
		// The volume controls are placed 100 units left of half that width.
		float width = ((DemoVar.OrthographicSize * 2f) * ((float)Screen.width / Screen.height));
		float x = (width / 2f) - 100f;
		ValumeBallX = x;
		Game.obj("Music screen/music valume bg").transform.localPosition = new Vector3(x, -72f, 993f);
		Game.obj("Music screen/music valume line").transform.localPosition = new Vector3(x, -53f, 992f);
		Game.obj("Music screen/music valume ball").transform.localPosition = new Vector3(x, 0f, 991f);
	}

	void Start() {
		if(BEAT_DETECTION_MODE) {
			// The component is created and initialised here, before set_volume later in Start
			// calls SetVolume on it.
			gameObject.AddComponent("DemoPlayMp3WithBeatDetection");
			vDemoPlayMp3WithBeatDetection = gameObject.GetComponent<DemoPlayMp3WithBeatDetection>();
			vDemoPlayMp3WithBeatDetection.InitThis();
			gameObject.AddComponent("BeatDetection");
		}
		button_hold = false;
		first_start = false;
		ExitListDelayTime = 0f;
		SongNumber = 0;
		RecordSongNumber = 0;
		VolumeBar = Game.obj("Music screen/music valume line");
		SpeakerMidIcon = Game.obj("Music screen/music middle icon");
		SpeakEccectFlow = 0;
		SpeakerEffectTime = 0f;
		SpeakerEffectNextTime = UnityEngine.Random.Range(SpeakerEffectMinTime, SpeakerEffectMaxTime);
		// music_on is still false at this point, so this call only sets the play icon and pauses
		// nothing.
		stop_play();
		listview = Game.obj("Music screen").GetComponent<DemoMusicListView>();
		Game.obj("Music screen/music list bg").transform.localPosition = new Vector3(2000f, 0f, 290f);
		SongListMode = false;
		set_volume(0.5f);
		music_on = false;
		StopSpeakerEffect();
	}
	
	private void Update() {

		if(music_on) {
			RunSpeakerEffect();
		}

		// DemoPlayMp3WithBeatDetection sets flow to 2 once a clip starts playing. When the clip
		// stops by itself, the player advances. NextSong clears music_on and resets flow to 0, so
		// this check fires once per song.
		if(BEAT_DETECTION_MODE && music_on) {
			if(DemoPlayMp3WithBeatDetection.flow == 2) {
				if(DemoPlayMp3WithBeatDetection.SongWithBeatDetection.isPlaying == false) {
					NextSong();
				}
			}
		}

		// While the volume ball is held, all other touch handling is skipped until the touch is
		// released.
		if(!button_hold) {
			if(SongListMode) {
				// During the exit delay, list mode is kept but no touches are read.
				if(ExitListDelayTime > 0) {
					ExitListDelayTime -= Time.deltaTime;
					if(ExitListDelayTime <= 0f) {
						ExitListDelayTime = 0f;
						SongListMode = false;
					}
				}
				else {
					CheckTouch3();
				}
			}
			else {
				if(music_on) {
					CheckTouch2();
				}
				else {
					CheckTouch();
				}
			}
		}
		else {
			touch_move_button();
		}
	}

	private void set_volume(float volume) {
		valume = volume;
		// The ball's y position is 120 - 346 * volume, so a volume of 0.5 puts the ball at -53.
		Game.obj("Music screen/music valume ball").transform.localPosition = new Vector3(ValumeBallX, 120f - (346f * valume), 991f);
		if(BEAT_DETECTION_MODE) {
			vDemoPlayMp3WithBeatDetection.SetVolume(valume);
		}
		else {
			plugins.RandomMP3SetValume(valume);
		}

		Vector3 position = VolumeBar.transform.localPosition;
		// The bar's height scale is proportional to volume. Its centre is set half of 418 * volume
		// above -262, so the bar grows upward from a fixed base. For example, 0.5 gives length 209
		// and y -157.5.
		v2d.SetScale(VolumeBar, new Vector3(200f, 200f * valume, 200f));
		float length = 418f * valume;
		position.y = -262f + (length / 2f);
		VolumeBar.transform.localPosition = position;
	}

	private void set_volume2(float y) {
		Game.obj("Music screen/music valume ball").transform.localPosition = new Vector3(ValumeBallX, y, 991f);
		// Maps the clamped ball y in -226..120 to a volume of 0..1. For example, y -53 gives 173 /
		// 346 = 0.5.
		valume = (y - (-226f)) / 346f;
		if(BEAT_DETECTION_MODE) {
			vDemoPlayMp3WithBeatDetection.SetVolume(valume);
		}
		else {
			plugins.RandomMP3SetValume(valume);
		}

		Vector3 position = VolumeBar.transform.localPosition;
		v2d.SetScale(VolumeBar, new Vector3(200f, 200f * valume, 200f));
		float length = 418f * valume;
		position.y = -262f + (length / 2f);
		VolumeBar.transform.localPosition = position;
	}

	private void CheckTouch() {
		string touch_string = Game.get_touch();
		if("music touch play" == touch_string) {
			// The early return also skips the volume-ball check at the end of this method for that
			// frame.
			if(DemoVar.APP_BAD_VERSION == 1)
				return;
			start_play();
		}
		else if("Music screen BackMenu" == touch_string) {
			DemoVar.ScreenStatus = 8;
			gameObject.AddComponent("DemoChangeScreen");
		}
		else if("music touch song list" == touch_string) {
			if(DemoVar.APP_BAD_VERSION == 1)
				return;
			Game.obj("Music screen/music list bar effect").transform.localPosition = new Vector3(128f, -290f, 989f);
			if(DemoVar.DEBUG_MODE) {
			}
			else {
				SongNumber = plugins.GetSongNumber();
				// With zero songs, AddItem isn't called, so the list keeps whatever it last
				// showed.
				if(SongNumber != 0) {
					string[] filename = new string[SongNumber];
					for(int n = 0; n < SongNumber; n++) {
						filename[n] = plugins.GetName2(n);
					}
					listview.AddItem(filename);
				}
			}
			Game.obj("Music screen/music list bg").transform.localPosition = new Vector3(0f, -21f, 290f);
			SongListMode = true;
			// ButtonEffect(2) puts the highlight under the list button and hides it after 0.7 s.
			StartCoroutine(ButtonEffect(2));
		}

		if("music valume ball" == Game.get_touch_began()) {
			button_hold = true;
		}
	}

	private void CheckTouch2() {
		string touch_string = Game.get_touch();
		if("music touch play" == touch_string) {
			if(DemoVar.APP_BAD_VERSION == 1)
				return;
			// The same play button toggles between states: CheckTouch starts playback and this
			// handler stops it.
			stop_play();
		}
		else if("Music screen BackMenu" == touch_string) {
			DemoVar.ScreenStatus = 8;
			gameObject.AddComponent("DemoChangeScreen");
		}
		else if("music touch last song" == touch_string) {
			if(DemoVar.APP_BAD_VERSION == 1)
				return;
			Game.obj("Music screen/music list bar effect").transform.localPosition = new Vector3(-128f, -290f, 989f);
			LastSong();
			StartCoroutine(ButtonEffect(0));
		}
		else if("music touch next song" == touch_string) {
			if(DemoVar.APP_BAD_VERSION == 1)
				return;
			Game.obj("Music screen/music list bar effect").transform.localPosition = new Vector3(0f, -290f, 989f);
			NextSong();
			StartCoroutine(ButtonEffect(1));
		}
		else if("music touch song list" == touch_string) {
			if(DemoVar.APP_BAD_VERSION == 1)
				return;
			Game.obj("Music screen/music list bar effect").transform.localPosition = new Vector3(128f, -290f, 989f);
			if(DemoVar.DEBUG_MODE) {
				string[] filename = {
					"12345678.mp3",
					"12345678.mp3",
					"12345678.mp3",
					"12345678.mp3",
					"12345678.mp3",
					"12345678.mp3",
					"12345678.mp3",
					"12345678.mp3",
					"12345678.mp3",
					"12345678.mp3"
				};
				listview.AddItem(filename);
			}
			else {
				SongNumber = plugins.GetSongNumber();
				if(SongNumber != 0) {
					string[] filename = new string[SongNumber];
					for(int n = 0; n < SongNumber; n++) {
						filename[n] = plugins.GetName2(n);
					}
					listview.AddItem(filename);
				}
			}
			Game.obj("Music screen/music list bg").transform.localPosition = new Vector3(0f, -21f, 290f);
			SongListMode = true;
			StartCoroutine(ButtonEffect(2));
		}

		if("music valume ball" == Game.get_touch_began()) {
			button_hold = true;
		}
	}

	private void CheckTouch3() {
		string touch_string = Game.get_touch();
		if("music list cancel btn" == touch_string) {
			// The list closes only when the release lands on the cancel button and the press also
			// began there.
			if("music list cancel btn" == Touch3_BeginTouch) {
				Game.obj("Music screen/music list bg").transform.localPosition = new Vector3(2000f, 0f, 290f);
				ExitListDelayTime = 0.5f;
				Touch3_BeginTouch = string.Empty;
			}
		}

		// The press is recorded after the release check, so a press and a release in the same
		// frame don't both count.
		touch_string = Game.get_touch_began();
		if("music list cancel btn" == touch_string) {
			Touch3_BeginTouch = touch_string;
		}
	}

	private void touch_move_button() {
		// Any touch ending, or the left mouse button going up, ends volume dragging.
		foreach(Touch touch in Input.touches) {
			if(touch.phase == TouchPhase.Ended) {
				button_hold = false;
				return;
			}
		}

		if(Input.GetMouseButtonUp(0)) {
			button_hold = false;
			return;
		}

		Vector3 v = Game.get_touch_move();
		// Clamps the drag y to 4774..5120, then shifts it by 5000 into -226..120. For example,
		// 5200 becomes 120, which is full volume.
		if(v.y < 4774f) {
			v.y = 4774f;
		}
		if(v.y > 5120f) {
			v.y = 5120f;
		}
		v.y -= 5000f;
		set_volume2(v.y);
	}

	/// <summary>
	/// The parameter shadows the SongNumber field, so the field keeps the list's song count.
	/// </summary>
	public void ExitListViewPage(int SongNumber) {
		RecordSongNumber = SongNumber;
		Game.obj("Music screen/music list bg").transform.localPosition = new Vector3(2000f, 0f, 290f);
		ExitListDelayTime = 0.5f;
		if(BEAT_DETECTION_MODE) {
			music_on = false;
			StopSpeakerEffect();
			MusicEffectBarAction.flow = 99;
			vDemoPlayMp3WithBeatDetection.PlayMp3(RecordSongNumber);
			// A value of 2 means a failed load of the chosen song retries forward with NextSong.
			LastOrNextSong = 2;
			StartCoroutine(WaitSongInitOk());
		}
		else if(!DemoVar.DEBUG_MODE) {
			plugins.RandomPlayNumber(RecordSongNumber);
			MusicOnScreen();
		}
	}

	public void start_play() {
		// After the first successful start, pressing play resumes the paused song instead of
		// loading a new one.
		if(first_start) {
			MusicOnScreen();
			if(!DemoVar.DEBUG_MODE) {
				Resume();
			}
		}
		else if(!DemoVar.DEBUG_MODE) {
			int count = plugins.GetSongNumber();
			// With no songs on the device, nothing starts and the play icon stays unchanged.
			if(count == 0)
				return;
			if(BEAT_DETECTION_MODE) {
				vDemoPlayMp3WithBeatDetection.PlayMp3(0);
				// A value of 1 means that if song 0 fails to load, LastSong runs, which wraps to
				// the last song.
				LastOrNextSong = 1;
				StartCoroutine(WaitSongInitOk());
			}
			else if(plugins.RandomPlayMP3()) {
				MusicOnScreen();
				first_start = true;
			}
		}
		else {
			MusicOnScreen();
			first_start = true;
		}
	}

	private void MusicOnScreen() {
		music_on = true;
		v2d.ChangeSp(Game.obj("Music screen/music play icon"), "Music pause");
		// A new MusicEffectBarAction is added on every call. stop_play and song changes set its
		// static flow to 99.
		gameObject.AddComponent("MusicEffectBarAction");
	}

	public void stop_play() {
		v2d.ChangeSp(Game.obj("Music screen/music play icon"), "Music play");
		// The icon is always reset, but pausing and effect teardown happen only while music is
		// marked on.
		if(music_on) {
			Pause();
			music_on = false;
			StopSpeakerEffect();
			MusicEffectBarAction.flow = 99;
		}
	}

	private void RunSpeakerEffect() {
		switch(SpeakEccectFlow) {
			case 0: {
				// In beat-detection mode the wait state never times out, so a pulse starts only
				// when SpeakEccectFlow is set to 10.
				if(!BEAT_DETECTION_MODE) {
					SpeakerEffectTime += Time.deltaTime;
					if(SpeakerEffectTime > SpeakerEffectNextTime) {
						SpeakerEffectTime = 0f;
						SpeakEccectFlow++;
						SpeakerScaleSize = 200f;
						ScaleSpeed = 100f;
						MusicEffectBarAction.flow = 1;
					}
				}
			} break;
			case 1: {
				SpeakerScaleSize += ScaleSpeed * Time.deltaTime;
				// Speed grows by 40 per frame, not per second, so the pulse gets faster as the
				// frame rate rises. Starting from scale 200 at speed 100, it stops growing after
				// passing 220.
				ScaleSpeed += 40f;
				if(SpeakerScaleSize > 220f) {
					SpeakEccectFlow++;
				}
				v2d.SetScale(SpeakerMidIcon, new Vector3(SpeakerScaleSize, SpeakerScaleSize, SpeakerScaleSize));
			} break;
			case 2: {
				SpeakerScaleSize -= ScaleSpeed * Time.deltaTime;
				ScaleSpeed -= 40f;
				// The shrink speed has a floor of 100 so the icon always returns to 200.
				if(ScaleSpeed < 100f) {
					ScaleSpeed = 100f;
				}
				if(SpeakerScaleSize < 200f) {
					SpeakerScaleSize = 200f;
					SpeakEccectFlow = 0;
					SpeakerEffectNextTime = UnityEngine.Random.Range(SpeakerEffectMinTime, SpeakerEffectMaxTime);
				}
				v2d.SetScale(SpeakerMidIcon, new Vector3(SpeakerScaleSize, SpeakerScaleSize, SpeakerScaleSize));
			} break;
			case 10: {
				SpeakEccectFlow = 1;
				SpeakerScaleSize = 200f;
				ScaleSpeed = 100f;
				MusicEffectBarAction.flow = 1;
			} break;
		}
	}

	private void StopSpeakerEffect() {
		SpeakerScaleSize = 200f;
		v2d.SetScale(SpeakerMidIcon, new Vector3(SpeakerScaleSize, SpeakerScaleSize, SpeakerScaleSize));
		SpeakerEffectTime = 0f;
		SpeakerEffectNextTime = UnityEngine.Random.Range(SpeakerEffectMinTime, SpeakerEffectMaxTime);
		SpeakEccectFlow = 0;
	}

	private IEnumerator WaitSongInitOk() {
		// init_song sets Loading before its first yield, so Loading is already true here unless
		// the path was empty. Polling once per frame waits for the download to finish.
		while(vDemoPlayMp3WithBeatDetection.Loading) {
			yield return 0;
		}
		// On failure, the player steps again in the recorded direction and this coroutine starts
		// again for the new song.
		if(vDemoPlayMp3WithBeatDetection.init_ok) {
			MusicOnScreen();
			first_start = true;
		}
		else if(LastOrNextSong == 1) {
			LastSong();
		}
		else {
			NextSong();
		}
	}

	private void Pause() {
		if(BEAT_DETECTION_MODE) {
			vDemoPlayMp3WithBeatDetection.Pause();
		}
		else {
			plugins.RandomPauseMP3();
		}
	}

	private void Resume() {
		if(BEAT_DETECTION_MODE) {
			vDemoPlayMp3WithBeatDetection.Resume();
		}
		else {
			plugins.RandomResumeMP3();
		}
	}

	/// <summary>
	/// In plugin mode, the previous and next song are handled by the plugin's page calls, and the
	/// screen state is left as it is.
	/// </summary>
	private void LastSong() {
		if(BEAT_DETECTION_MODE) {
			music_on = false;
			StopSpeakerEffect();
			MusicEffectBarAction.flow = 99;
			vDemoPlayMp3WithBeatDetection.LastSong();
			LastOrNextSong = 1;
			StartCoroutine(WaitSongInitOk());
		}
		else {
			plugins.RandomPageUp();
		}
	}

	private void NextSong() {
		if(BEAT_DETECTION_MODE) {
			music_on = false;
			StopSpeakerEffect();
			MusicEffectBarAction.flow = 99;
			vDemoPlayMp3WithBeatDetection.NextSong();
			LastOrNextSong = 2;
			StartCoroutine(WaitSongInitOk());
		}
		else {
			plugins.RandomPageDown();
		}
	}

	/// <summary>
	/// n selects the highlight position under the three buttons: 0 is previous (-128), 1 is next
	/// (0), and 2 is list (128). After 0.7 s the highlight is hidden.
	/// </summary>
	private IEnumerator ButtonEffect(int n) {
		float x = 0f;
		switch(n) {
			case 0: x = -128f; break;
			case 1: x = 0f; break;
			case 2: x = 128f; break;
		}
		Game.obj("Music screen/music list bar effect").transform.localPosition = new Vector3(x, -290f, 989f);
		yield return new WaitForSeconds(0.7f);
		Game.obj_off("Music screen/music list bar effect");
	}
}
