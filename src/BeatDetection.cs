/*
 * Beat detection for beat-detection mode: while DemoPlayMp3WithBeatDetection.SongWithBeatDetection
 * plays, compares the energy of the samples at the play position with the average of the last
 * second, and on a beat sets DemoMusicControl.SpeakEccectFlow to 10 to start a speaker pulse.
 */
using UnityEngine;

public class BeatDetection : MonoBehaviour {
	private int window = 1024;
	private float threshold = 1.4f;
	private float[] history = new float[60];
	private int history_cnt = 0;

	void Update () {
		AudioSource song = DemoPlayMp3WithBeatDetection.SongWithBeatDetection;
		if (song == null || song.clip == null || !song.isPlaying) {
			return;
		}
		AudioClip clip = song.clip;
		float[] samples = new float[window * clip.channels];
		clip.GetData(samples, (int)(song.time * clip.frequency));
		float energy = 0;
		foreach (float s in samples) {
			energy += s * s;
		}
		energy /= samples.Length;

		float average = 0;
		foreach (float e in history) {
			average += e;
		}
		average /= history.Length;

		// A beat: the energy now stands well above the recent average, once the history is full.
		if (history_cnt >= history.Length && energy > threshold * average && energy > 0.0001f) {
			if (DemoMusicControl.SpeakEccectFlow == 0) {
				DemoMusicControl.SpeakEccectFlow = 10;
			}
		}
		history[history_cnt % history.Length] = energy;
		history_cnt++;
	}
}
