/*
 * Shows the splash for 5 seconds, or until a "LogoTouch" touch, then attaches FadeOut targeting
 * the "Demo" scene and removes itself.
 */
using UnityEngine;

public class Seldetro_Logo_main : MonoBehaviour {
	public static int flow;
	private float time;
	private float word_fade_in_time = 0.2f;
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
			// Setting flow to 1 directly lets the fade start in this same frame; the touch flag
			// keeps this from repeating.
			flow = 1;
		}
		switch(flow)
		{
		case 0:
			time += Time.deltaTime;
			if(time >= 5)
			{
				time = 0;
				flow ++;
			}
			break;
		case 1:
			gameObject.AddComponent("FadeOut");
			FadeOut fade_out = (FadeOut)GetComponent("FadeOut");
			fade_out.setScreenNum(Game.get_scenes_id("Demo"));
			flow ++;
			Destroy(this);
			break;
		}
	}
}
