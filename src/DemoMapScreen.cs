/*
 * Shows the control-05 screen with a page05_test_draw component attached and returns to the main
 * menu when its back button is touched. Start adds that component and brings the screen and camera
 * to the origin, while moving the line effect to y = 3000. A back touch ends the drawing, asks
 * DemoChangeScreen for screen 8 and sets flow to 99, so the next Update destroys this component.
 * OnDestroy then moves the screen to y = 3000 and sends command 9.
 */
using UnityEngine;

public class DemoMapScreen : MonoBehaviour 
{
    private page05_test_draw vpage05_test_draw;
    private int flow;

	
    void Start () 
    {
        flow = 0;

        gameObject.AddComponent("page05_test_draw");
        vpage05_test_draw = gameObject.GetComponent<page05_test_draw>();

        Game.obj("Control 05 screen").transform.localPosition = new Vector3(0, 0f, 0);

        Game.obj("Main Camera").transform.localPosition = new Vector3(0, 0, 0);//初始化相机位置
        Game.obj("BT status").transform.localPosition = new Vector3(0, 0, 0);//初始化蓝牙位置
        Game.obj("LineEffect").transform.localPosition = new Vector3(0, 3000f, 0);
	}

    void Update () 
    {
        switch (flow)
        {
            case 0://主程序
                CheckTouch();
                break;

            case 1:

            break;

            case 2:

            break;

            case 3:

            break;
	
            case 4:

            break;

            case 99:
                flow++;
                Destroy(this);
            break;

        }
	}

    void OnDestroy()
    {
        Game.obj("Control 05 screen").transform.localPosition = new Vector3(0, 3000, 0);
        demo_send_command.send(9, 0);
    }

    private void CheckTouch()//触屏检测
    {
        string touch = Game.get_touch();
        if (touch == "Control 05 BackMenu")
        {
            if (flow == 0)
            {
                vpage05_test_draw.end();
            }
            flow = 99;
            DemoVar.ScreenStatus = 8; // mainmenu screen
            gameObject.AddComponent("DemoChangeScreen");
                
            return;
        }
    }
}
