/*
 * Loads a WAV file from a device path and plays it on the attached AudioSource; the component
 * removes itself once a started clip finishes.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]
public class PlayWavFromDevice : MonoBehaviour {
  public bool Playing;

  void Start () {
    Playing = false;
  }

  void Update () {
    if (Playing) {
      if (!this.audio.isPlaying) {
        Playing = false;
  Destroy(this);
      }
    }
  }

  IEnumerator PlayWav (string file_path) {
    Playing = false;

    //再生
    if (this.audio.isPlaying) this.audio.Stop();
    // The path becomes a file URL with spaces encoded as %20 for WWW; Playing is set only after a
    // non-empty load starts playback.
    string path = "file://" + file_path;
    path = path.Replace(" ", "%20");
    WWW www = new WWW( path );
    yield return www;
    if( www.size > 0 ){
      this.audio.clip = www.GetAudioClip( false, true, AudioType.WAV );
      audio.pan = 1.0f;
      audio.volume = 1.0f;
      audio.Play();
      Playing = true;
    }
  }

  public void InitAndPlay(string PathName){
    StartCoroutine(PlayWav(PathName));
  }

  /// <summary>
  /// StopWav does nothing unless Playing; end stops whatever is playing.
  /// </summary>
  public void StopWav(){
    if (Playing) {
      this.audio.Stop();
      Playing = false;
    }
  }

  public void end(){
    if ( this.audio.isPlaying) {
      this.audio.Stop();
    }
    Playing = false;
  }
}
