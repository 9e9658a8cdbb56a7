/*
 * On start, chooses which screen controller to attach from DemoVar.ScreenStatus, then removes
 * itself.
 */
using UnityEngine;

public class DemoChangeScreen : MonoBehaviour {
	
	// Use this for initialization
	void Start () 
	{
		// Statuses 3 and 1 are remapped to 8, so their empty cases never run and the main menu
		// controller is attached instead.
		if (DemoVar.ScreenStatus == 3)
		{
			DemoVar.ScreenStatus = 8;
		}
		if (DemoVar.ScreenStatus == 1)
		{
			DemoVar.ScreenStatus = 8;
		}	
		
		switch(DemoVar.ScreenStatus)
		{
		case 0:
			this.gameObject.AddComponent("DemoGSensorModeTouch");
			break;
		case 1:
			break;
		case 2:
			gameObject.AddComponent("DemoDirectionModeTouch");
			break;
		case 3:
			break;
		case 4:
			Game.obj ("Mainmenu screen").AddComponent("DemoMapScreen2");
			break;
		case 5:
			// Instead of attaching a component, this case moves the camera, BT status and
			// LineEffect objects up to y 5000.
			Game.obj ("Main Camera").transform.localPosition = new Vector3 (0, 5000, 0);
			Game.obj ("BT status").transform.localPosition = new Vector3 (0, 5000, 0);
			Game.obj ("LineEffect").transform.localPosition = new Vector3 (0, 5000, 0);
			break;
		case 6:
			gameObject.AddComponent("DemoRecordScreen");
			break;
		case 7:
			Game.obj ("Dj Screen").AddComponent("DemoDJControl2");
			break;
		case 8:
			Game.obj ("Mainmenu screen").AddComponent("DemoMainmenuMain");
			break;			
		case 9:
			Game.obj ("DemoShow screen").AddComponent("DemoShowMain");
			break;
		default:
			break;
		}	
		Destroy(this);
	}
}
