/*
 * Fades its tk2dSprite from alpha 0 to 1 at 2 per second, about 0.5 s, clamping at 1 and removing
 * itself once fully opaque.
 */
using UnityEngine;

public class logo01_word_fade_in : MonoBehaviour {
	tk2dSprite sprite; 
	private int flow;
	private Color color;
	// Use this for initialization
	void Start () 
	{
		sprite = v2d.GetSp (this.gameObject);
		color = sprite.color;
		// Only the copy color starts transparent; the sprite itself is first written on the next
		// Update.
		color.a = 0;
		flow = 0;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (color.a >= 1) 
		{
			flow = 1;
			Destroy (this);
		}
		if (flow == 0) 
		{
			
			color.a += Time.deltaTime * 2;
			if (color.a > 1) 
			{
				color.a = 1;
				sprite.color = color;
				flow = 1;
				Destroy (this);
			}
			sprite.color = color;
		} 
		if (color.a >= 1) 
		{
			flow = 1;
			Destroy (this);
		}
	}
}
