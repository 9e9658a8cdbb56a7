/*
 * Records up to ten seconds from the default microphone at 44100 Hz, then pre-emphasises and
 * normalises the samples, saves them with SavWav.Save and sets DemoRecordScreen's flags. Update
 * steps through mic_status: 1 starts, 2 records, 3 stops early when set from outside, 4 processes
 * and saves, 5 signals the end and removes the component.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MicrophoneInput : MonoBehaviour
{
  private float record_length = 10f;
  private int hz = 44100;

  public int mic_status;
  float time;
  int LastSample;

  void Start()
  {
    mic_status = 1;
  }

  void Update()
  {
    switch(mic_status){
    case 0: // none
      break;
    case 1: // start
      time = 0; // init time.
      audio.clip = Microphone.Start(null, false, (int)record_length, hz);
      mic_status++;
      break;
    case 2: // recording
      time += Time.deltaTime;
      // Stops 0.3 s before the ten-second clip would fill; the sample position is read before End
      // stops the device.
      if (time >= record_length-0.3f){
        LastSample = Microphone.GetPosition(null);
        Microphone.End(null);
        mic_status = 4;
      }
      break;
    case 3: // end
      LastSample = Microphone.GetPosition(null);
      Microphone.End(null);
      mic_status = 4;
      break;
    case 4: // end
      if (LastSample == 0) { DemoRecordScreen.RecoedSuccess = false; mic_status++; break; }
      //データ切り出し
      float[] Wav_data1 = new float[LastSample * audio.clip.channels];
      float[] Wav_data2 = new float[LastSample * audio.clip.channels];
      audio.clip.GetData(Wav_data1, 0);
      Wav_data2[0]=Wav_data1[0];
      //プリエンファシス処理
      for(int i = 1; i < Wav_data1.Length; i++){
        Wav_data2[i]= Wav_data1[i]-0.95f*Wav_data1[i-1];
      }
      float max = 0;
      for(int i = 0; i < Wav_data2.Length; i++){
        if (Mathf.Abs(Wav_data2[i]) > max) {
          max = Mathf.Abs(Wav_data2[i]);
        }
      }
      // Scales the peak to 1 with gain capped at 50: a peak of 0.01 would need 100, so it gets 50
      // and reaches 0.5; silence gives infinity, capped to 50, and stays zero.
      float ratio = 1.0f/Mathf.Abs( max );
      if( ratio > 50.0f ) ratio = 50.0f;
      for(int i = 0; i < Wav_data2.Length; i++){
        Wav_data2[i] *= ratio;
      }

      AudioClip clip_now_tmp = AudioClip.Create("MyRecord", Wav_data1.Length, audio.clip.channels, hz, false, false);
      clip_now_tmp.SetData(Wav_data2, 0);

      if(SavWav.Save(DemoVar.RecordFileName, clip_now_tmp)){
        DemoRecordScreen.RecoedSuccess = true;
      }else{
        DemoRecordScreen.RecoedSuccess = false;
      }

      mic_status++;
      break;
    case 5: // done
      DemoRecordScreen.RecoedEnd = true;
      mic_status++;
      Destroy(this);
      break;
    default: // none
      break;
    }
  }
}
