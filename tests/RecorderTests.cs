/*
 * Reaches the recorder with two right swipes and a tap on icon 5, records through the microphone,
 * and checks the WAV file in the storage folder, the flags in DataInMemory and where the record
 * and play icons sit. Passing the same storage folder to a second Play.ToMenu makes a new launch
 * that keeps its files. The other two tests seed a saved flag whose file is missing, or place a
 * folder where the WAV would be written.
 */
using System.IO;
using UnityEngine;
using Xunit;

// Job 11, the voice recorder, and the branch of job 8 that plays a face's saved recording; the
// microphone hears tests/data/voice.wav.
public class RecorderTests
{
    /// <summary>
    /// Two right swipes step the selection from icon 1 through 6 to 5, whose bg is then tapped.
    /// </summary>
    const string ToRecorder = "1 down 0 400,360|1.1 move 0 800,360|1.3 up 0|2 down 0 400,360|2.1 move 0 800,360|2.3 up 0|3 tap Mainmenu bg 05";

    [Fact]
    public void RecordsAFaceSavesItAsWavKeepsItAcrossRunsPlaysAndDeletesIt()
    {
        // The one temporary folder serves both launches, so the second run finds the first run's
        // file.
        string storage = Directory.CreateTempSubdirectory().FullName;
        Play.ToMenu(storage: storage);
        string log = Play.Run((ToRecorder + "|4 tap Record screen face 02|5 tap record icon record|6 tap record icon stop record|7 show Main Camera").Split('|'));
        Assert.Contains("camera at (0, 6000, 0)", log);
        Assert.Contains("microphone: start", log);
        string wav = Path.Combine(storage, "RecordFace02.wav");
        Assert.Equal(wav, DemoVar.RecordPath);
        // The file is read back through WWW as WAV. Recording from 5 to 6 s should give about
        // 44100 samples (±5%) with a peak between 0.9 and 1.
        AudioClip saved = new WWW("file://" + wav).GetAudioClip(false, false, AudioType.WAV);
        Assert.InRange(saved.samples, 44100 * 0.95, 44100 * 1.05);
        float[] data = new float[saved.samples];
        saved.GetData(data, 0);
        Assert.InRange(System.Linq.Enumerable.Max(data), 0.9f, 1f);
        // The play button comes into view, below x 2000.
        Assert.True(Play.Obj("record icon play record").transform.localPosition.x < 2000);

        // A new run finds the recording and plays it, in the recorder and from the face panel.
        Play.ToMenu(storage: storage);
        log = Play.Run((ToRecorder + "|4 tap Record screen face 02|5 tap record icon play record|6 show Main Camera").Split('|'));
        Assert.Contains("Main Camera: play RecordFace02.wav", log);
        // Two left swipes step from icon 5 through 6 to 1, whose tap opens the face panel.
        log = Play.Run("7 tap Record screen BackMenu", "8 down 0 900,360", "8.1 move 0 500,360", "8.3 up 0", "9 down 0 900,360",
            "9.1 move 0 500,360", "9.3 up 0", "10 tap Mainmenu bg 01", "11 tap face icon face02", "12 show Main Camera");
        Assert.Contains("Main Camera: play RecordFace02.wav", log);
        // The face's saved recording plays on Main Camera in place of the face's own sound.
        Assert.DoesNotContain("sound face02: play", log);

        // Deleted, the face is free to record again, and the panel plays the face's own sound.
        log = Play.Run("13 tap Control 01 BackMenu", "14 down 0 400,360", "14.1 move 0 800,360", "14.3 up 0", "15 down 0 400,360",
            "15.1 move 0 800,360", "15.3 up 0", "16 tap Mainmenu bg 05", "17 tap Record screen face 02", "18 tap record icon del record", "19 show Main Camera");
        // Delete clears the flag to 0, brings the record button into view and moves the play
        // button past x 4000.
        Assert.Equal(0, DataInMemory.LoadInt("RecordFlag02"));
        Assert.True(Play.Obj("record icon record").transform.localPosition.x < 2000);
        Assert.True(Play.Obj("record icon play record").transform.localPosition.x > 4000);
    }

    [Fact]
    public void AFaceWhoseRecordingFileIsGoneIsFreeToRecordAgain()
    {
        // The flag and path are saved before any level-1 script runs. The path names a file that
        // was never written.
        Play.ToMenu(atLaunch: () =>
        {
            DataInMemory.SaveInt("RecordFlag01", 1);
            DataInMemory.SaveString("RecordPath01", Path.Combine(Application.persistentDataPath, "gone.wav"));
        });
        Play.Run((ToRecorder + "|4 show Main Camera").Split('|'));
        // Entering the recorder finds the file missing, resets the flag to 0 and shows the record
        // button.
        Assert.Equal(0, DataInMemory.LoadInt("RecordFlag01"));
        Assert.True(Play.Obj("record icon record").transform.localPosition.x < 2000);
    }

    [Fact]
    public void ARecordingThatCannotBeSavedKeepsTheLastPathAndFreesTheScreen()
    {
        string storage = Directory.CreateTempSubdirectory().FullName;
        // A directory at the WAV's own path makes the save fail.
        Directory.CreateDirectory(Path.Combine(storage, "RecordFace01.wav"));
        Play.ToMenu(storage: storage);
        DemoVar.RecordPath = "kept";
        string log = Play.Run((ToRecorder + "|4 tap record icon record|5 tap record icon stop record|6 show Main Camera").Split('|'));
        // The failure appears as a SavWav line in the log, yet no line contains "error:", so
        // Play.Run's check passes. RecordPath keeps its earlier value and the flag stays 0.
        Assert.Contains("SavWav: ", log);
        Assert.Equal("kept", DemoVar.RecordPath);
        Assert.Equal(0, DataInMemory.LoadInt("RecordFlag01"));
        Assert.True(Play.Obj("record icon record").transform.localPosition.x < 2000);
        // The stop button moves away and the record button returns, so the screen can be used and
        // left as normal.
        Assert.True(Play.Obj("record icon stop record").transform.localPosition.x > 4000);
        log = Play.Run("7 tap Record screen BackMenu", "8 show Main Camera");
        Assert.Contains("camera at (0, 1000, 0)", log);
    }
}
