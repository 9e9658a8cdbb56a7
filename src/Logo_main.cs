/*
 * Runs the logo splash as a frame-by-frame state machine held in `flow`. Even steps attach a
 * logo01_word_fade_in component to the next word object, and odd steps wait word_fade_in_time (0.2
 * s) before moving on. After the words, the "cover" object gets Logo_MoveWhiteCube, and a 3-second
 * hold follows. Step 15 then attaches FadeOut aimed at the "Demo" scene and removes this script. A
 * "LogoTouch" touch at any moment skips straight to step 15 after forcing all seven words fully
 * visible.
 */
using UnityEngine;

public class Logo_Main : MonoBehaviour {
	/// <summary>
	/// Static, so other code can read the current step; Start resets it to 0 each time the script
	/// starts.
	/// </summary>
	public static int flow;
	private float time;
	private float word_fade_in_time = 0.2f;
	/// <summary>
	/// Guards the skip branch so it runs only on the first matching touch.
	/// </summary>
	private bool touch = true;
	// Use this for initialization
	void Start () {
		plugins.init ();
		flow = 0;
		time = 0;
		touch = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (touch &&Game.get_touch () == "LogoTouch") {
			touch = false;
			logo01_word_fade_in log01;
			log01 = Game.obj("word01").GetComponent<logo01_word_fade_in>();
			if(log01 != null)
			{
				// Each running fade component is removed first, so a fade still in progress cannot
				// overwrite the forced alpha of 1 on later frames.
				Game.destroy_component(Game.obj ("word01"), "logo01_word_fade_in");
			}
			log01 = null;
			
			log01 = Game.obj("word02").GetComponent<logo01_word_fade_in>();
			if(log01 != null)
			{
				Game.destroy_component(Game.obj ("word02"), "logo01_word_fade_in");
			}
			log01 = Game.obj("word03").GetComponent<logo01_word_fade_in>();
			if(log01 != null)
			{
				Game.destroy_component(Game.obj ("word03"), "logo01_word_fade_in");
			}
			log01 = null;
			
			log01 = Game.obj("word04").GetComponent<logo01_word_fade_in>();
			if(log01 != null)
			{
				Game.destroy_component(Game.obj ("word04"), "logo01_word_fade_in");
			}
			log01 = null;
			
			log01 = Game.obj("word05").GetComponent<logo01_word_fade_in>();
			if(log01 != null)
			{
				Game.destroy_component(Game.obj ("word05"), "logo01_word_fade_in");
			}
			log01 = null;
			
			log01 = Game.obj("word06").GetComponent<logo01_word_fade_in>();
			if(log01 != null)
			{
				Game.destroy_component(Game.obj ("word06"), "logo01_word_fade_in");
			}
			log01 = null;
			
			log01 = Game.obj("word07").GetComponent<logo01_word_fade_in>();
			if(log01 != null)
			{
				Game.destroy_component(Game.obj ("word07"), "logo01_word_fade_in");
			}
			log01 = null;
			
			v2d.SetAlpha(Game.obj ("word01"), 1);
			v2d.SetAlpha(Game.obj ("word02"), 1);
			v2d.SetAlpha(Game.obj ("word03"), 1);
			v2d.SetAlpha(Game.obj ("word04"), 1);
			v2d.SetAlpha(Game.obj ("word05"), 1);
			v2d.SetAlpha(Game.obj ("word06"), 1);
			v2d.SetAlpha(Game.obj ("word07"), 1);
			// iTween.Stop() with no arguments halts every running tween, including the cover's
			// move, before the cover is hidden.
			iTween.Stop ();
			Game.obj_off("cover");
			// The switch below runs in the same frame, so the fade-out starts immediately rather
			// than on the next frame.
			flow = 15;
		}
		switch(flow)
		{
		case 0:
			Game.obj("word01").AddComponent("logo01_word_fade_in");
			flow ++;
			break;
		case 1:
			// Time is reset to 0 rather than reduced by 0.2, so any overshoot is dropped; at 60
			// fps this takes about 12 frames.
			time += Time.deltaTime;
			if(time >= word_fade_in_time)
			{
				time = 0;
				flow ++;
			}
			break;
		case 2:
			Game.obj("word02").AddComponent("logo01_word_fade_in");
			flow ++;
			break;
		case 3:
			time += Time.deltaTime;
			if(time >= word_fade_in_time)
			{
				time = 0;
				flow ++;
			}
			break;
		case 4:
			Game.obj("word03").AddComponent("logo01_word_fade_in");
			flow ++;
			break;
		case 5:
			time += Time.deltaTime;
			if(time >= word_fade_in_time)
			{
				time = 0;
				flow ++;
			}
			break;
		case 6:
			Game.obj("word04").AddComponent("logo01_word_fade_in");
			flow ++;
			break;
		case 7:
			time += Time.deltaTime;
			if(time >= word_fade_in_time)
			{
				time = 0;
				flow ++;
			}
			break;
		case 8:
			Game.obj("word05").AddComponent("logo01_word_fade_in");
			flow ++;
			break;
		case 9:
			time += Time.deltaTime;
			if(time >= word_fade_in_time)
			{
				time = 0;
				flow ++;
			}
			break;
		case 10:
			Game.obj("word06").AddComponent("logo01_word_fade_in");
			flow ++;
			break;
		case 11:
			time += Time.deltaTime;
			if(time >= word_fade_in_time)
			{
				time = 0;
				flow ++;
			}
			break;
		case 12:
			Game.obj("word07").AddComponent("logo01_word_fade_in");
			flow ++;
			break;
		case 13:
			Game.obj("cover").AddComponent("Logo_MoveWhiteCube");
			flow ++;
			break;
		case 14:
			time += Time.deltaTime;
			// Three-second hold after the cover starts moving and before fading out.
			if(time >= 3)
			{
				time = 0;
				flow ++;
			}
			break;
		case 15:
			// FadeOut is added and then fetched by name so its target scene can be set. flow moves
			// to 16, which matches no case, while Destroy removes this script.
			gameObject.AddComponent("FadeOut");
			FadeOut fade_out = (FadeOut)GetComponent("FadeOut");
			fade_out.setScreenNum(Game.get_scenes_id("Demo"));
			flow ++;
			Destroy(this);
			break;
		}
	}
}
