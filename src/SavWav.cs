/*
 * Saves an AudioClip as a 16-bit PCM WAV file named <name>.wav in persistentDataPath and puts its
 * path into DemoVar.RecordPath; returns false when the file can't be written.
 */
using System;
using System.IO;
using UnityEngine;

public static class SavWav {

	public static bool Save(string filename, AudioClip clip)
	{
		string path = Path.Combine(Application.persistentDataPath, filename + ".wav");
		float[] samples = new float[clip.samples * clip.channels];
		clip.GetData(samples, 0);
		try {
			using (BinaryWriter w = new BinaryWriter(File.Create(path))) {
				w.Write(new char[] {'R','I','F','F'});
				w.Write(36 + samples.Length * 2);
				w.Write(new char[] {'W','A','V','E','f','m','t',' '});
				w.Write(16);
				w.Write((short)1);
				w.Write((short)clip.channels);
				w.Write(clip.frequency);
				w.Write(clip.frequency * clip.channels * 2);
				w.Write((short)(clip.channels * 2));
				w.Write((short)16);
				w.Write(new char[] {'d','a','t','a'});
				w.Write(samples.Length * 2);
				foreach (float s in samples) {
					w.Write((short)(Mathf.Clamp01((s + 1f) / 2f) * 65535f - 32768f));
				}
			}
		}
		catch (Exception e) {
			Debug.Log("SavWav: " + e.Message);
			return false;
		}
		DemoVar.RecordPath = path;
		return true;
	}
}
