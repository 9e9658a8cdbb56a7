/*
 * Runs the unattended demo: music starts on Start and stops on destroy, the face changes every 30
 * seconds, and a loop sends random moves.
 */
using System;
using System.Collections;
using UnityEngine;
public class DemoAutoRunScript : MonoBehaviour
{
	/// <summary>
	/// 0 picks the next move, 1–3 start forward, left or right, and 99 parks the switch while a
	/// coroutine runs.
	/// </summary>
	private int AutoControlFlow;
	private int AutoControlLastFlow;
	private float ChangeFaceTime;
	// Use this for initialization
	void Start () 
	{
		AutoControlFlow = 0;
		AutoControlLastFlow = 0;
		ChangeFaceTime = 0;
		
		DemoMusicControl vDemoMusicControl = Game.obj ("Music screen").GetComponent<DemoMusicControl> ();
		vDemoMusicControl.start_play ();
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		ChangeFaceTime += Time.deltaTime;
		if(ChangeFaceTime >= 30)
		{
			ChangeFaceTime = 0;
			GameObject face = Game.obj ("FaceControl");
			DemoFaceControl vDemoFaceControl = face.GetComponent<DemoFaceControl>();
			vDemoFaceControl.ChangeRandomFace();
		}
		
		
		switch(AutoControlFlow)
		{
		case 0:			
			AutoControlFlow = 99;
			// A delay of 1 to 2 seconds.
			float delaytime = UnityEngine.Random.Range(1f, 2f);
			// Yields 0, 1 or 2; the loop redraws until the value differs from the last one, so the
			// same move never runs twice in a row.
			int nextflow = UnityEngine.Random.Range(0, 3);
			while(nextflow == AutoControlLastFlow)
			{
				nextflow = UnityEngine.Random.Range(0, 3);
			}
			AutoControlLastFlow = nextflow;
			StartCoroutine(AutoDelay(delaytime, nextflow));
			break;	
		case 1:
			AutoControlFlow = 99;
			StartCoroutine(AutoForward());
			break;
		case 2:
			AutoControlFlow = 99;
			StartCoroutine(AutoLeft());
			break;
		case 3:
			AutoControlFlow = 99;
			StartCoroutine(AutoRight());
			break;
		case 4:
			break;
		case 5:
			break;
		}
	}
	
	void OnDestroy()
	{
		DemoMusicControl vDemoMusicControl = Game.obj ("Music screen").GetComponent<DemoMusicControl> ();
		vDemoMusicControl.stop_play ();
		// Sends the same command 9 that each move ends with, so leaving the demo does not leave a
		// move command active.
		demo_send_command.send (9, 0);
	}
	
	IEnumerator AutoDelay(float time, int NextFlow)
	{
		yield return new WaitForSeconds(time);
		// Maps 0–2 onto switch cases 1–3.
		AutoControlFlow = NextFlow + 1;
		yield break;
	}
	
	IEnumerator AutoForward()
	{
		demo_send_command.send_a_command(1, 0);
		yield return new WaitForSeconds(0.7f);
		demo_send_command.send_a_command(9, 0);
		yield return new WaitForSeconds(0.7f);
		demo_send_command.send_a_command(2, 0);
		yield return new WaitForSeconds(0.7f);
		demo_send_command.send_a_command(9, 0);
		AutoControlFlow = 0;
		yield break;
	}
	IEnumerator AutoRight()
	{
		// Integer arguments give 15–39, so the turn lasts 1.5 to 3.9 seconds after dividing by 10.
		float tenths = UnityEngine.Random.Range(15, 40);
		demo_send_command.send_a_command(3, 0);
		yield return new WaitForSeconds(tenths/10);
		demo_send_command.send_a_command(9, 0);
		AutoControlFlow = 0;
		yield break;
	}
	IEnumerator AutoLeft()
	{
		float tenths = UnityEngine.Random.Range(15, 40);
		demo_send_command.send_a_command(4, 0);
		yield return new WaitForSeconds(tenths/10);
		demo_send_command.send_a_command(9, 0);
		AutoControlFlow = 0;
		yield break;
	}
	
	
}
