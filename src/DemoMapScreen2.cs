/*
 * Shows the same control-05 screen but drives its robot figure by itself. After a 3 s wait, it
 * repeatedly picks a random move, animates the robot with iTween and sends matching commands
 * through demo_send_command. RunPlayControl is a small state machine polled each Update: state 0
 * picks a move and a delay, 99 waits, and 1–3 start the move coroutines, each of which sets the
 * state back to 0 when it ends. Touching the back button hands over to DemoChangeScreen with
 * screen 8 and destroys the component, whose OnDestroy moves the screen away and sends command 9.
 */
using UnityEngine;
using System.Collections;

public class DemoMapScreen2 : MonoBehaviour 
{
    private int flow;
    private float time;
    /// <summary>
    /// States: 0 picks, 1 moves forward and back, 2 turns left, 3 turns right, and 99 waits for a
    /// coroutine.
    /// </summary>
    private int AutoControlFlow;
    /// <summary>
    /// Holds the last pick in the range 0–2. It starts at 0, so the first move is never
    /// forward-and-back.
    /// </summary>
    private int AutoControlLastFlow;
	
    void Start () 
    {
        flow = 0;

        time = 0;

        AutoControlFlow = 0;
        AutoControlLastFlow = 0;

        Game.obj("Control 05 screen").transform.localPosition = new Vector3(0, 0, 0);

        Game.obj("Main Camera").transform.localPosition = new Vector3(0, 0, 0);
        Game.obj("BT status").transform.localPosition = new Vector3(0, 0, 0);
        Game.obj("LineEffect").transform.localPosition = new Vector3(0, 0, 0);
	}

    void Update () 
    {
        switch (flow)
        {
            case 0://主程序

                time += Time.deltaTime;
                // Neither the back button nor the robot responds during the first 3 s.
                if(time >= 3)
                {
                    time = 0;
                    flow = 1;
                }

            break;

            case 1:
                CheckTouch();
                RunPlayControl();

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

    /// <summary>
    /// Destroying the component also stops any move coroutine midway, before that coroutine's own
    /// send_a_command(9, 0) runs.
    /// </summary>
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
            flow = 99;
            DemoVar.ScreenStatus = 8; // mainmenu screen
            gameObject.AddComponent("DemoChangeScreen");

            return;
        }
    }

    private void RunPlayControl()//运行自动控制
    {
        switch (AutoControlFlow)
        {
            case 0://选择动作
                
                // Set before the coroutine starts, so the following Updates fall into the idle 99
                // case instead of picking again.
                AutoControlFlow = 99;
                // Uses the float overload, so the pause can be anywhere from 1 to 2 s.
                float delaytime = Random.Range(1f, 2f);
                int  nextflow = 0;

                // Random.Range with ints excludes the upper bound, giving 0, 1 or 2. AutoDelay
                // adds 1 to map the pick to states 1–3.
                nextflow = Random.Range(0, 3);
                while(nextflow == AutoControlLastFlow)//保证2次动作不一样
                {
                    nextflow = Random.Range(0, 3);
                }
                AutoControlLastFlow = nextflow;
                StartCoroutine(AutoDelay(delaytime, nextflow));//用协程等待

                break;

            case 1://前进和后退

                AutoControlFlow = 99;
                StartCoroutine(AutoForward());
                break;

            case 2://左转

                AutoControlFlow = 99;
                StartCoroutine(AutoLeft());
                break;

            case 3://右转

                AutoControlFlow = 99;
                StartCoroutine(AutoRight());
                break;

            case 4:

                break;

            case 5:

                break;

            case 99:

                break;
        }
    }

    IEnumerator AutoDelay(float time, int NextFlow) //自动延时
    {
        yield return new WaitForSeconds(time);
        AutoControlFlow = NextFlow + 1;
    }

    /// <summary>
    /// Moves forward and then back, 2.1 s in all. Each tween lasts 0.6 s, so it ends 0.1 s before
    /// its 0.7 s wait, and command 9 is sent between the two moves and after them.
    /// </summary>
    IEnumerator AutoForward() //自动前进
    {
        RunForward(0.7f + 0.0f);
        demo_send_command.send_a_command(1, 0);
        yield return new WaitForSeconds(0.7f);

        demo_send_command.send_a_command(9, 0);
        yield return new WaitForSeconds(0.7f);

        // The return does not retrace the forward step, because RunBackward always targets x 0, y
        // -45.
        RunBackward(0.7f + 0.0f);
        demo_send_command.send_a_command(2, 0);
        yield return new WaitForSeconds(0.7f);

        demo_send_command.send_a_command(9, 0);

        AutoControlFlow = 0;
    }

    IEnumerator AutoRight()//自动右转
    {
        // Both arguments are ints, so the result is a whole number from 15 to 39, giving a turn of
        // 1.5 to 3.9 s.
        float tenths = Random.Range(15, 40);
        RunRight(tenths / 10.0f);
        demo_send_command.send_a_command(3, 0);
        yield return new WaitForSeconds(tenths / 10.0f);

        demo_send_command.send_a_command(9, 0);

        AutoControlFlow = 0;

        //避免右边差别累加
        Vector3 angles = Game.obj("Control 05 screen/Control 05 robot").transform.localEulerAngles;
        // The angle is read after the wait, when the tween (0.1 s shorter) has finished. These
        // loops fold z back into the range 0–360.
        while(angles.z > 360)
        {
            angles.z -= 360;
        }
        while (angles.z < 0)
        {
            angles.z += 360;
        }
        Game.obj("Control 05 screen/Control 05 robot").transform.localEulerAngles = angles;
    }

    IEnumerator AutoLeft()//自动左转
    {
        float tenths = Random.Range(15, 40);
        RunLeft(tenths / 10.0f);
        demo_send_command.send_a_command(4, 0);
        yield return new WaitForSeconds(tenths / 10.0f);

        demo_send_command.send_a_command(9, 0);

        AutoControlFlow = 0;

        //避免右边差别累加
        Vector3 angles = Game.obj("Control 05 screen/Control 05 robot").transform.localEulerAngles;
        while (angles.z > 360)
        {
            angles.z -= 360;
        }
        while (angles.z < 0)
        {
            angles.z += 360;
        }
        Game.obj("Control 05 screen/Control 05 robot").transform.localEulerAngles = angles;
    }

    /// <summary>
    /// Targets a point 100 units ahead along the robot's heading, with z = 0 meaning +y. For
    /// example, z = 0 raises y by 100, and z = 90 raises x by 100. The tween is 0.1 s shorter than
    /// time.
    /// </summary>
    private void RunForward(float time)//前进
    {
        Vector3 Currentpos = Game.obj("Control 05 screen/Control 05 robot").transform.localPosition;
        float AngleValue = Game.obj("Control 05 screen/Control 05 robot").transform.localEulerAngles.z;

        float GoX = Currentpos.x + 100.0f * Mathf.Sin(3.1415926f/180.0f * AngleValue);
        float GoY = Currentpos.y + 100.0f * Mathf.Cos(3.1415926f / 180.0f * AngleValue);

        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", time - 0.1f);
        args.Add("delay", 0f);
        args.Add("loopType", "none");
        args.Add("x", GoX);
        args.Add("y", GoY);
        args.Add("z", 90 * 11);
        iTween.MoveTo(Game.obj("Control 05 screen/Control 05 robot"), args);

    }

    private void RunBackward(float time)//后退
    {
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", time - 0.1f);
        args.Add("delay", 0f);
        args.Add("loopType", "none");
        args.Add("x", 0);
        args.Add("y", -45);
        args.Add("z", 90 * 11);
        iTween.MoveTo(Game.obj("Control 05 screen/Control 05 robot"), args);
    }

    /// <summary>
    /// Sets the target z to the current angle plus time × 360 and tweens over time - 0.1 s. For
    /// example, time 2.0 asks for +720 degrees in 1.9 s. RunLeft subtracts the same amount.
    /// </summary>
    private void RunRight(float time)//右转
    {
        iTween.RotateTo(Game.obj("Control 05 screen/Control 05 robot"), iTween.Hash("z", Game.obj("Control 05 screen/Control 05 robot").transform.localEulerAngles.z + time * 360, "time", time - 0.1f, "easeType", iTween.EaseType.linear));
    }

    private void RunLeft(float time)//左转
    {
        iTween.RotateTo(Game.obj("Control 05 screen/Control 05 robot"), iTween.Hash("z", Game.obj("Control 05 screen/Control 05 robot").transform.localEulerAngles.z - time * 360, "time", time - 0.1f, "easeType", iTween.EaseType.linear));
    }
}
