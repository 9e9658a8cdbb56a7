/*
 * Places every screen's back button 50 units inside the left edge of the camera view, computed
 * once in Awake from the screen's aspect ratio.
 */
using UnityEngine;

public class DemoInitBackKeyLocation : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		//v2d camera size=180. camera window size is 400. back key is 90x40 base on v2d size, So.
		float width = DemoVar.OrthographicSize * 2 *((float)Screen.width/Screen.height);
		float x = -(width/2);
		x+=50;
		Game.obj ("Control 01 screen/Control 01 BackMenu").transform.localPosition = new Vector3 (x, 357, 900);
		Game.obj ("Control 05 screen/Control 05 BackMenu").transform.localPosition = new Vector3 (x, 357, 900);
		Game.obj ("Control 02 screen/Control 02 BackMenu").transform.localPosition = new Vector3 (x, 357, 900);
		Game.obj ("Dj Screen/Dj Screen BackMenu").transform.localPosition = new Vector3 (x, 357, 900);
		Game.obj ("Music screen/Music screen BackMenu").transform.localPosition = new Vector3 (x, 357, 900);
		Game.obj ("Record screen/Record screen BackMenu").transform.localPosition = new Vector3 (x, 357, 900);
		Game.obj ("DemoShow screen/DemoShow BackMenu").transform.localPosition = new Vector3 (x, 357, 900);	
	}
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
