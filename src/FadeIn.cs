/*
 * Covers the screen with a texture whose alpha falls from 1 to 0 at fadeSpeed per second, drawn
 * from OnGUI. When it is fully clear, the component adds the component named by script_name to the
 * same object, if the name is non-empty, and removes itself.
 */
using UnityEngine;

public class FadeIn : MonoBehaviour
{
	float alpha = 1;
	public float fadeSpeed = 0.4f;
	
	public string script_name = string.Empty;
	
	Texture2D fadeTexture;
	int drawDepth;
	bool flag = true;
	
	void Awake()
	{
		fadeTexture = Game.get_sp("splash_bg");
		
		fadeSpeed = 0.4f;
		drawDepth = 0;
		alpha = 1;
		flag = true;
	}
	
	// Use this for initialization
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
			Color nc = GUI.color;			//取得現在的GUI顏色
			
			if(alpha > 0.0f)				//開始淡出
			{
				// At 0.4 per second, fully opaque to clear takes about 2.5 seconds of frame time.
				alpha -= fadeSpeed * Time.deltaTime;
				alpha = Mathf.Clamp01(alpha);//將數值夾入最大值與最小值之間，用來避免值溢出
				
				if(alpha <= 0)
				{
					flag = false;
					
					alpha = 0;
					nc.a = alpha;
					GUI.color = nc;
					GUI.depth = drawDepth;								//設定深度為0
								
					GUI.DrawTexture (new Rect(0,0, Screen.width, Screen.height), fadeTexture);
					
					// An empty script_name ends the fade without adding anything.
					if(script_name != string.Empty)
					{
						gameObject.AddComponent(script_name);
					}
					
					
					// Only this component is removed; the return skips the second draw below for
					// this call.
					Destroy(this);
					
					return;
				}
				
				nc.a = alpha;
				GUI.color = nc;
				GUI.depth = drawDepth;								//設定深度為0
							
				GUI.DrawTexture (new Rect(0,0, Screen.width, Screen.height), fadeTexture);
			}
		}
	}
}
