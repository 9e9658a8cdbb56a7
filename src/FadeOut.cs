/*
 * Covers the screen with a texture whose alpha rises from 0 to 1, drawn from OnGUI. When it is
 * fully opaque, it waits 0.2 seconds and then loads the scene whose index is in the static
 * next_screen_name. setScreenNum must set that index before the fade ends.
 */
using UnityEngine;
using System.Collections;


public class FadeOut: MonoBehaviour
{
	float alpha;
	float fadeSpeed = 0.2f; 
	
	Texture2D fadeTexture;
	int drawDepth;
	bool flag=true;
	
	public static int next_screen_name;
	
	void Awake()
	{
		flag = false;
		fadeTexture = Game.get_sp("splash_bg");
		
		fadeSpeed = 0.4f;
		drawDepth = 0;
		alpha = 0;
		flag = true;
	
	}
	
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void OnGUI()
	{
		if(flag)
		{
			if(alpha < 1.0f)
			{
				alpha += fadeSpeed * Time.deltaTime;
				alpha = Mathf.Clamp01(alpha);
				
				
				if(alpha >= 1)
				{
					alpha = 1;
					
					// Clearing flag before starting the coroutine means DelayToExit starts only
					// once.
					flag = false;
					
					StartCoroutine(DelayToExit ());
				}
				
				Color nc = GUI.color;
				
				nc.a = alpha;
				GUI.color = nc;
				GUI.depth = drawDepth;
			}
		}
		
		// This draws on every OnGUI call, even after the fade, so the screen stays covered while
		// DelayToExit waits.
		GUI.DrawTexture (new Rect(0,0, Screen.width, Screen.height), fadeTexture);
	}
	
	
	IEnumerator DelayToExit ()
	{
		yield return new WaitForSeconds(0.2f);

		Application.LoadLevel(next_screen_name);
	}
	
	public void setScreenNum (int num)
	{
		next_screen_name = num;
	}
}
