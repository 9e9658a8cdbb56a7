/*
 * Loads a device song file through WWW into an AudioSource and plays it, reporting the load result
 * through the static flow fields of the DJ controls. init starts the load coroutine. Once the load
 * succeeds and CanStart is set, Update calls play whenever the clip's time is 0, which both starts
 * playback and restarts it. Stop tears down the clip, the source and this component.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;

public class DemoPlayDeviceMp3 : MonoBehaviour {
	public AudioSource song;
	private bool init_ok;
	private bool stop_flag;
	public bool CanStart;
	
	private void Start() {
		init_ok = false;
		stop_flag = false;
		CanStart = false;
	}
	// Update is called once per frame
	private void Update() {
		if(init_ok) {
			if(!stop_flag && CanStart) {
				// Any time the playhead is at 0, the clip is restarted, unless Stop has set
				// stop_flag.
				if(song.time == 0f) {
					play();
				}
			}
		}
	}

	private IEnumerator init_song(string FileName) {
		if(song == null)
			song = gameObject.AddComponent<AudioSource>();
		string getPath = string.Empty;
		if(DemoMusicControl.BEAT_DETECTION_MODE)
			getPath = plugins.RandomGetPath2(DemoPlayMp3WithBeatDetection.PlayNumber);
		else
			getPath = plugins.RandomGetPath2(DemoDJControl2.PlaySong);
		string path = "file://" + getPath;
		// Spaces are escaped so the file URL is valid.
		path = path.Replace(" ", "%20");
		WWW www = new WWW(path);
		yield return www;
		Debug.Log(string.Empty + www.size);
		if(www.size > 0) {
			song.clip = www.GetAudioClip(false, false, AudioType.MPEG);
			Debug.Log("init OK");
			Debug.Log("song.length = " + song.clip.length);
			init_ok = true;
			DemoDJControl2.flow = 4;
			DemoDJControl.flow = 1;
		}
		else {
			// A download of size 0 is treated as failure. flow 82 is reported and this component
			// removes itself.
			DemoDJControl2.flow = 82;
			Destroy(this);
		}
	}

	public void init(string FileName) {
		StartCoroutine(init_song(FileName));
	}

	public void play() {
		song.pan = 1f;
		song.volume = 0.5f;
		stop_flag = false;
		song.Play();
	}

	public void Stop() {
		stop_flag = true;
		song.Stop();
		Destroy(song.clip);
		Destroy(song);
		song = null;
		Destroy(this);
	}

	public void NormalPlay() {
		song.pitch = 1f;
	}

	public void FastPlay() {
		song.pitch = 2f;
	}

	public void BackwardPlay() {
		// A negative pitch makes the AudioSource play the clip in reverse.
		song.pitch = -1f;
	}

	public void SetPitch(float pitch) {
		song.pitch = pitch;
	}

	public float GetPitch() {
		return song.pitch;
	}

	public void SetVolume(float v) {
		song.volume = v;
	}
}
