/*
 * On startup, sets ScreenStatus to 8 and adds DemoChangeScreen to show that screen. When APP_Type
 * is 1, it also swaps each screen's title sprite to "Seldetro title" at scale 60. It then removes
 * itself, so it runs once.
 */
using UnityEngine;

public class DemoInit : MonoBehaviour {

	// Use this for initialization
	void Start () {
		DemoVar.ScreenStatus = 8;
		gameObject.AddComponent ("DemoChangeScreen");
		
		if (DemoVar.APP_Type == 1) {
			v2d.ChangeSp(Game.obj ("Dj Screen/title"), "Seldetro title");
			v2d.SetScale (Game.obj ("Dj Screen/title"), new Vector3(60, 60, 60));
			
			v2d.ChangeSp(Game.obj ("Mainmenu screen/title"), "Seldetro title");
			v2d.SetScale (Game.obj ("Mainmenu screen/title"), new Vector3(60, 60, 60));
			
			v2d.ChangeSp(Game.obj ("Control 01 screen/title"), "Seldetro title");
			v2d.SetScale (Game.obj ("Control 01 screen/title"), new Vector3(60, 60, 60));
			
			v2d.ChangeSp(Game.obj ("Control 05 screen/title"), "Seldetro title");
			v2d.SetScale (Game.obj ("Control 05 screen/title"), new Vector3(60, 60, 60));
			
			v2d.ChangeSp(Game.obj ("Control 02 screen/title"), "Seldetro title");
			v2d.SetScale (Game.obj ("Control 02 screen/title"), new Vector3(60, 60, 60));
			
			v2d.ChangeSp(Game.obj ("Music screen/title"), "Seldetro title");
			v2d.SetScale (Game.obj ("Music screen/title"), new Vector3(60, 60, 60));
			
			v2d.ChangeSp(Game.obj ("Record screen/title"), "Seldetro title");
			v2d.SetScale (Game.obj ("Record screen/title"), new Vector3(60, 60, 60));
			
			v2d.ChangeSp(Game.obj ("DemoShow screen/title"), "Seldetro title");
			v2d.SetScale (Game.obj ("DemoShow screen/title"), new Vector3(60, 60, 60));
			
		}
		Destroy (this);
	}
}
