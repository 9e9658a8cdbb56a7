/*
 * Places the "Connect screen" at the camera's position and sweeps its "Connect line" child back
 * and forth between x −231 and 231. The line moves at 400 units per second, so each pass takes
 * about 1.16 s. It keeps going until other code sets the static flow to 99, which stops iTween,
 * hides the screen and removes this script.
 */
using UnityEngine;

public class DemoConnectWindows : MonoBehaviour
{
	public static int flow = 0;
	float move_x;
	float speed = 400;
	Vector3 position ;
	// Use this for initialization
	void Start () 
	{
		move_x = 231;
		flow = 0;
		
		position = Game.obj ("Main Camera").transform.localPosition ;
		Game.obj ("Connect screen/Connect line").transform.localPosition = new Vector3(-231, -56, 690);
		Game.obj ("Connect screen").transform.localPosition = position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		switch (flow) 
		{
		case 0 :
			position = Game.obj ("Connect screen/Connect line").transform.localPosition ;
			if(position.x < 231)
			{
				position.x += Time.deltaTime * speed;
				Game.obj ("Connect screen/Connect line").transform.localPosition = position;
			}
			else
			{
				// Clamping to exactly 231 discards overshoot before reversing direction.
				position.x = 231;
				Game.obj ("Connect screen/Connect line").transform.localPosition = position;
				flow = 1;
			}
			break;
		case 1:
			position = Game.obj ("Connect screen/Connect line").transform.localPosition ;
			if(position.x > -231)
			{
				position.x -= Time.deltaTime * speed;
				Game.obj ("Connect screen/Connect line").transform.localPosition = position;
			}
			else
			{
				position.x = -231;
				Game.obj ("Connect screen/Connect line").transform.localPosition = position;
				flow = 0;
			}
			break;
		case 99:
			// Moves flow to 100 so this case cannot run again before Destroy takes effect.
			flow ++;
			iTween.Stop ();
			Game.obj_off("Connect screen");
			Destroy(this);
			break;
		}
	}
	
	void move_line_end(string f)
	{
		flow = 0;
		// Flips the sign of move_x, e.g. 231 becomes −231.
		move_x = -move_x;
	}
}
