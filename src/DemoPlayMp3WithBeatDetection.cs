using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

public class DemoPlayMp3WithBeatDetection : MonoBehaviour {
	/// <summary>
	/// Static step value. It is 2 while a loaded clip plays, and 0 is set by LastSong and NextSong.
	/// Update acts only on 99.
	/// </summary>
	public static int flow;
	public int SongNumber;
    public static int PlayNumber;
	public bool init_ok;
	public bool Loading;
	
	public static AudioSource SongWithBeatDetection = null;

	private void Start() {
		flow = 0;
		PlayNumber = 0;
		SongNumber = plugins.GetSongNumber();
		Loading = false;
	}
	
	private void Update() {
		switch(flow) {
			case 0: {

			} break;
			case 1: {

			} break;
			case 2: {

			} break;
			case 3: {

			} break;
			case 4: {

			} break;
			case 5: {

			} break;
			case 6: {

			} break;
			case 7: {

			} break;
			case 8: {

			} break;
			case 9: {

			} break;
			case 10: {

			} break;
			case 99: {
				Destroy(this);
				// Moving flow past 99 stops Destroy from being requested again on the following
				// frames before the component is removed.
				flow++;
			} break;
			default: {

			} break;
		}
	}

	/// <summary>
	/// Sets the same state Start does, so the component is ready as soon as it is added, before
	/// Start has run.
	/// </summary>
	public void InitThis() {
		flow = 0;
		PlayNumber = 0;
		SongNumber = plugins.GetSongNumber();
		Loading = false;
	}

	private IEnumerator init_song(int num) {
		// The shared source is recreated if an earlier song change destroyed it.
		if(SongWithBeatDetection == null)
			SongWithBeatDetection = gameObject.AddComponent<AudioSource>();

		//loading text
		Game.obj("Music screen/music load").transform.localPosition = new Vector3(0f, 0f, 0f);
		//init data
		Loading = true;
		string getPath = string.Empty;
		getPath = plugins.RandomGetPath2(num);
		// An empty path counts as a failed load. Loading is cleared at once so waiting callers see
		// the failure without a download.
		if(getPath.Equals(string.Empty)) {
			init_ok = false;
			Game.obj("Music screen/music load").transform.localPosition = new Vector3(2000f, 0f, 0f);
			Loading = false;
			yield break;
		}
		string path = "file://" + getPath;
		path = path.Replace(" ", "%20");
		WWW www = new WWW(path);
		yield return www;
		if(www.size > 0) {
			// The previous clip is released before a new one is assigned, because the source may
			// outlive a clip that was stopped.
			if(SongWithBeatDetection.clip != null)
				Destroy(SongWithBeatDetection.clip);
			SongWithBeatDetection.clip = www.GetAudioClip(false, false, AudioType.MPEG);
			init_ok = true;
			SongWithBeatDetection.pan = 1f;
			// The new clip starts at the volume last set on the music screen.
			SongWithBeatDetection.volume = DemoMusicControl.valume;
			SongWithBeatDetection.Play();
			// Setting flow to 2 enables DemoMusicControl's check for the end of the song.
			flow = 2;
		}
		else {
			init_ok = false;
		}

		//loading text
		Game.obj("Music screen/music load").transform.localPosition = new Vector3(2000f, 0f, 0f);
		Loading = false;
	}

	public void PlayMp3(int num) {
		// The old source is destroyed only if it is still playing. A paused or finished source is
		// kept and reused by init_song.
		if(SongWithBeatDetection != null) {
			if(SongWithBeatDetection.isPlaying) {
				SongWithBeatDetection.Stop();
				Destroy(SongWithBeatDetection.clip);
				Destroy(SongWithBeatDetection);
				SongWithBeatDetection = null;
			}
		}
		PlayNumber = num;
		StartCoroutine(init_song(num));
	}

	public void SetVolume(float vol) {
		if(SongWithBeatDetection == null)
			return;
		// When there is no source yet, the method returns before updating the shared volume.
		DemoMusicControl.valume = vol;
		SongWithBeatDetection.volume = vol;
	}

	public void Pause() {
		if(SongWithBeatDetection == null)
			return;
		if(SongWithBeatDetection.isPlaying) {
			SongWithBeatDetection.Pause();
		}
	}

	public void Resume() {
		if(SongWithBeatDetection == null)
			return;
		if(!SongWithBeatDetection.isPlaying) {
			SongWithBeatDetection.Play();
		}
	}

	public void LastSong() {
		// Clearing flow stops the end-of-song check until the new clip plays.
		flow = 0;
		if(SongWithBeatDetection.isPlaying) {
			SongWithBeatDetection.Stop();
			Destroy(SongWithBeatDetection.clip);
			Destroy(SongWithBeatDetection);
			SongWithBeatDetection = null;
		}
		PlayNumber--;
		// Wraps backward. With 5 songs, index 0 becomes 4.
		if(PlayNumber < 0)
			PlayNumber = SongNumber - 1;
		StartCoroutine(init_song(PlayNumber));
	}

	public void NextSong() {
		flow = 0;
		if(SongWithBeatDetection.isPlaying) {
			SongWithBeatDetection.Stop();
			Destroy(SongWithBeatDetection.clip);
			Destroy(SongWithBeatDetection);
			SongWithBeatDetection = null;
		}
		PlayNumber++;
		// Wraps forward. With 5 songs, index 4 becomes 0.
		if(PlayNumber >= SongNumber)
			PlayNumber = 0;
		StartCoroutine(init_song(PlayNumber));
	}
}
