/*
 * Runs a horizontally swiped carousel of six main-menu items and turns a tap on the centred item
 * into a screen change. Start looks up the six frame children under one parent frame, lays them
 * out on first entry, and restores the highlighted index from DemoVar on later entries. Each
 * Update, while no tween is running, CheckTouch drags the parent frame with the pointer and then
 * either snaps it back or commits a 560-unit slide. After a slide, UpdateIcon2 returns the parent
 * to its place and shifts the children so the ring stays within fixed slots. Choosing a screen
 * sets flow to 99, which hands over to DemoChangeScreen and destroys this component.
 */
using UnityEngine;
using System.Collections;


public class DemoMainmenuMain : MonoBehaviour {

    /// <summary>
    /// State of Update: 0 handles input and 99 starts the screen change. Case 99 bumps it to 100 so
    /// the hand-over runs only once.
    /// </summary>
    private int flow = 0;

    /// <summary>
    /// Drag threshold in world units along x. A press that has shifted the frame by more than this
    /// commits a slide, and anything less snaps back.
    /// </summary>
    private float MoveMinLenth = 170; //运动最小距离

    /// <summary>
    /// Index 0–5 of the highlighted, centred item. It matches the frame_array order and the case
    /// numbers in UpdateIcon, AddScaleEffect and CheckTouchIcon.
    /// </summary>
    private int   IconSelect;         //图标序列

    private GameObject frame;       //frame对象
    private GameObject frame01;      //frame01对象
    private GameObject frame02;      //frame02对象
    private GameObject frame03;      //frame03对象
    private GameObject frame04;      //frame04对象
    private GameObject frame05;      //frame05对象
    private GameObject frame06;      //frame06对象

    /// <summary>
    /// Holds the same six children in index order, so UpdateIcon2 can shift and wrap them in a
    /// loop.
    /// </summary>
    private GameObject[] frame_array = new GameObject[6];

    /// <summary>
    /// True from press until the gesture is resolved. It is cleared after a mid-drag commit, so the
    /// rest of that press and its release are ignored.
    /// </summary>
    private bool  touched;              //点击标志
    /// <summary>
    /// Sum of absolute x steps rather than net displacement, so a back-and-forth wiggle still rules
    /// out a tap.
    /// </summary>
    private float moved;                //已经运动距离
    private float RecordTouchX;         //记录上一时刻点击位置

    private float RecordFirstX;         //记录第一次点击位置

    /// <summary>
    /// Set while an iTween move of the frame runs. Update skips all input until the tween's
    /// oncomplete callback clears it.
    /// </summary>
    private bool  Moving;               //移动标志
    /// <summary>
    /// Set to ±560, the slide just made, with the sign opposite to the frame's motion. UpdateIcon2
    /// uses it to undo the slide on the parent and apply it to the children.
    /// </summary>
    private float MoveLenth;            //移动距离

    private int   NextScreenId;         //下一个画面
    private int   DemoShowTouchNum;     //演示触屏点击个数
    private float DemoShowTouchTime;    //演示触屏点击时间
    /// <summary>
    /// Mirrors whether EnableAutoRun has added DemoAutoRunScript to the main camera. Both toggles
    /// check it, so a repeated call does nothing.
    /// </summary>
    private bool  AutoRunFlag;          //自动运行标志

    private float RecordTouchDownTime;  //记录点击时间
	
	void Start () 
    {
        flow = 0;
        touched = false;
        moved   = 0;
        Moving  = false;
        AutoRunFlag = false;
        DemoShowTouchNum = 0;
        DemoShowTouchTime = 0;


        frame = Game.obj("Mainmenu screen/frame");
        frame01 = Game.obj("Mainmenu screen/frame/frame01");
        frame02 = Game.obj("Mainmenu screen/frame/frame02");
        frame03 = Game.obj("Mainmenu screen/frame/frame03");
        frame04 = Game.obj("Mainmenu screen/frame/frame04");
        frame05 = Game.obj("Mainmenu screen/frame/frame05");
        frame06 = Game.obj("Mainmenu screen/frame/frame06");

        frame_array[0] = frame01;
        frame_array[1] = frame02;
        frame_array[2] = frame03;
        frame_array[3] = frame04;
        frame_array[4] = frame05;
        frame_array[5] = frame06;

        // The flag in DemoVar is set here after the first layout. Later entries skip
        // InitIconLocation and only restore the highlight saved by case 99 of Update.
        if(DemoVar.MainmenuAlreadyInit == false)
        {
            IconSelect = 0;
            
            InitIconLocation();//初始化图片位置
            UpdateIcon(IconSelect);//更新按键显示

            DemoVar.MainmenuAlreadyInit = true;
        }
        else
        {
            IconSelect = DemoVar.RecordMainmenuLastStatus;
            UpdateIcon(IconSelect);//更新按键显示
        }

        // The camera and these two objects go to y=1000, the same y value the frame tweens below
        // move to.
        Game.obj("Main Camera").transform.localPosition = new Vector3(0,1000,0);//初始化相机位置
        Game.obj("BT status").transform.localPosition = new Vector3(0, 1000, 0);
        Game.obj("LineEffect").transform.localPosition = new Vector3(0, 1000, 0);
	}

    void Update () 
    {
        switch (flow)
        {
            case 0://主程序
                // Input and the hidden demo-show counter both pause during a snap or slide tween,
                // so a new press cannot start mid-animation.
                if(Moving == false)
                {
                    CheckTouch();//检测触屏
                    RunDemoShowTouch();
                }
            break;

            case 1:

            break;

            case 2:

            break;

            case 3:

            break;

            // Destroy takes effect at the end of the frame, so flow is advanced first to keep this
            // case from running again. IconSelect is saved so the next entry can restore it.
            case 99:
                flow++;

                DemoVar.ScreenStatus = NextScreenId; 
                gameObject.AddComponent("DemoChangeScreen");
                DemoVar.RecordMainmenuLastStatus = IconSelect;
                Destroy(this);
            break;

        }
	}

    /// <summary>
    /// Places the six children 560 apart in slots from -1680 to 1120, with item 0 at the centre.
    /// frame02 and frame03 sit to the right at 560 and 1120, while frame06, frame05 and frame04 sit
    /// to the left at -560, -1120 and -1680.
    /// </summary>
    private void InitIconLocation()
    {
        frame.transform.localPosition = new Vector3(0,0,0);
        frame01.transform.localPosition = new Vector3(0, 0, 0);
        frame02.transform.localPosition = new Vector3(1680-1120, 0, 0);
        frame03.transform.localPosition = new Vector3(1680-560, 0, 0);
        frame04.transform.localPosition = new Vector3(-3360+1680, 0, 0);
        frame05.transform.localPosition = new Vector3(-1680+560, 0, 0);
        frame06.transform.localPosition = new Vector3(-1680+1120, 0, 0);
    }

    /// <summary>
    /// Dims every background and icon to alpha 0.2, then raises only item cnt to 1. A cnt outside
    /// 0–5 leaves all six dimmed.
    /// </summary>
    private void UpdateIcon(int cnt)//更新按键显示
    {
        float change_value = 0.2f;
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame01/Mainmenu bg 01"), change_value);
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame02/Mainmenu bg 02"), change_value);
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame03/Mainmenu bg 03"), change_value);
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame04/Mainmenu bg 04"), change_value);
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame05/Mainmenu bg 05"), change_value);
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame06/Mainmenu bg 06"), change_value);

        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame01/Mainmenu icon 01"), change_value);
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame02/Mainmenu icon 02"), change_value);
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame03/Mainmenu icon 03"), change_value);
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame04/Mainmenu icon 04"), change_value);
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame05/Mainmenu icon 05"), change_value);
        v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame06/Mainmenu icon 06"), change_value);

        switch (cnt)
        {
            case 0:
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame01/Mainmenu bg 01"), 1);
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame01/Mainmenu icon 01"), 1);
            break;

            case 1:
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame02/Mainmenu bg 02"), 1);
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame02/Mainmenu icon 02"), 1);
            break;

            case 2:
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame03/Mainmenu bg 03"), 1);
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame03/Mainmenu icon 03"), 1);
            break;

            case 3:
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame04/Mainmenu bg 04"), 1);
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame04/Mainmenu icon 04"), 1);
            break;

            case 4:
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame05/Mainmenu bg 05"), 1);
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame05/Mainmenu icon 05"), 1);
            break;

            case 5:
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame06/Mainmenu bg 06"), 1);
                v2d.SetAlpha(Game.obj("Mainmenu screen/frame/frame06/Mainmenu icon 06"), 1);
            break;

        }
    }

    /// <summary>
    /// Only a tap on the centred item acts. Each branch checks that the hit background belongs to
    /// IconSelect, so tapping a side item does nothing.
    /// </summary>
    private void CheckTouchIcon(string colliderName)//检测触摸按键
    {
        if(colliderName == "Mainmenu bg 01")
        {
            if (IconSelect == 0)
            {
                NextScreenId = 2;//map screen
                flow = 99;
            }
        }

        if (colliderName == "Mainmenu bg 02")
        {
            if (IconSelect == 1)
            {
                NextScreenId = 0;//editor screen
                flow = 99;
            }
        }

        // Item 2 does not leave the menu. It toggles auto-run and eases the frame back to the
        // press position, which blocks input until that tween ends. When DemoVar.APP_BAD_VERSION
        // is 1, the tap is ignored.
        if (colliderName == "Mainmenu bg 03")
        {
            if ((DemoVar.APP_BAD_VERSION == 1))
            {
                return;
            }

            if (IconSelect == 2)
            {
                if (AutoRunFlag == true)
                {
                    DisableAutoRun();
                }
                else
                {
                    EnableAutoRun();
                }
                MoveFrameBack();
            }
        }

        if (colliderName == "Mainmenu bg 04")
        {
            if (IconSelect == 3)
            {
                NextScreenId = 5;//language screen
                flow = 99;
            }
        }

        if (colliderName == "Mainmenu bg 05")
        {
            if (IconSelect == 4)
            {
                NextScreenId = 6;//maintain screen
                flow = 99;
            }
        }

        if (colliderName == "Mainmenu bg 06") 
        {
            if (IconSelect == 5)
            {
                NextScreenId = 7;//help screen
                flow = 99;
            }
        }

    }

    /// <summary>
    /// Handles pointer button 0 in three phases per frame. A press records the start, a hold drags
    /// the frame and may commit early, and a release resolves a tap, a snap-back or a slide.
    /// </summary>
    private void CheckTouch()//检测触屏
    {
        if (Input.GetMouseButtonDown(0))
        {
            touched = true;
            moved = 0;

            Vector3 p = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            // Pointer x is taken in world space through the main camera, and the frame is moved by
            // the same world deltas.
            RecordTouchX = Camera.main.ScreenToWorldPoint(p).x;

            // Frame x at press is the base for the commit threshold and for both the snap-back and
            // slide targets.
            RecordFirstX = frame.transform.localPosition.x; 

            RecordTouchDownTime = Time.time;
        }

        if (Input.GetMouseButton(0) && touched == true)
        {
            Vector3 p = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
            float TouchX = Camera.main.ScreenToWorldPoint(p).x;
            float moveAdd = TouchX - RecordTouchX;
            // For example, steps of +30, -10 and +30 give moved = 70 but a net shift of only 50.
            moved += Mathf.Abs(moveAdd);

            MoveFrame(moveAdd);

            RecordTouchX = TouchX;

            // Early commit: once the frame is more than 170 from its press position, the slide
            // starts without waiting for release. For example, a drag to +180 calls
            // MoveFrameNext(180) and selects the previous item.
            float allmoved = frame.transform.localPosition.x - RecordFirstX;
            if (Mathf.Abs(allmoved) > MoveMinLenth)
            {
                // Any committed slide turns auto-run off first.
                DisableAutoRun();
                MoveFrameNext(allmoved);
                touched = false;
                moved = 0;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // Runs on every release before the touched check, including releases that follow an
            // early commit.
            plugins.write_open_command();

            if (touched == false)
            {
                return;
            }

            float ControlTime = Time.time - RecordTouchDownTime;

            // A tap means under 20 world units of total movement and under 0.4 s held. The
            // collider under the pointer picks the action, and a ray that hits nothing does
            // nothing.
            if ((moved < 20) && (ControlTime < 0.4f))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    CheckTouchIcon(hit.collider.name);
                }
                return;
            }

            // Released below the threshold, for example at 100 units, the frame eases back. At 170
            // or more, the slide is committed with auto-run turned off first, as in the hold
            // phase.
            float allmoved = frame.transform.localPosition.x - RecordFirstX;
            if (Mathf.Abs(allmoved) < MoveMinLenth)
            {
                MoveFrameBack();
            }
            else
            {
                DisableAutoRun();
                MoveFrameNext(allmoved);
            }
            

            touched = false;
            moved = 0;
        }
    }

    /// <summary>
    /// Translate moves along the frame's own x axis.
    /// </summary>
    private void MoveFrame(float add_x)//运动frame
    {
        frame.transform.Translate(add_x,0,0);
    }

    /// <summary>
    /// Eases the frame to the x recorded at press over 0.1 s. iTween then calls MoveFrameBackEnd by
    /// name on this object, so the string must match that method name.
    /// </summary>
    private void MoveFrameBack()//运动frame
    {
        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", 0.1f);
        args.Add("delay", 0f);
        args.Add("loopType", "none");
        args.Add("oncomplete", "MoveFrameBackEnd");
        args.Add("oncompletetarget", this.gameObject);
        args.Add("x", RecordFirstX);
        args.Add("y", 1000);//屏幕下面
        args.Add("z", 0);
        iTween.MoveTo(frame, args);
        Moving = true;
    }

    private void MoveFrameBackEnd()
    {
        Moving = false;
    }

    /// <summary>
    /// Slides one item in the direction of the drag. A positive shift moves the frame +560 and
    /// selects the previous item, wrapping 0 to 5; otherwise the frame moves -560 and the next item
    /// is selected, wrapping 5 to 0. For example, IconSelect 5 dragged by -200 targets RecordFirstX
    /// - 560 and becomes 0. Highlight and effects change at once, before the tween runs.
    /// </summary>
    private void MoveFrameNext(float add)
    {
        float target_x;

        // Kept so that AddScaleEffect can give the outgoing item its own effect.
        int LastIconSelect = IconSelect;

        if (add > 0)
        {
            target_x = RecordFirstX + 560;

            MoveLenth = -560;

            IconSelect--;
            if (IconSelect < 0)
            {
                IconSelect = 5;
            }
        }
        else
        {
            target_x = RecordFirstX - 560;

            MoveLenth = 560;

            IconSelect++;
            if (IconSelect >= 6)
            {
                IconSelect = 0;
            }
        }

        UpdateIcon(IconSelect);//更新按键显示


        AddScaleEffect(IconSelect, LastIconSelect);//增加特效

        Hashtable args = new Hashtable();
        args.Add("easeType", iTween.EaseType.linear);
        args.Add("time", 0.1f);
        args.Add("delay", 0f);
        args.Add("loopType", "none");
        args.Add("oncomplete", "MoveFrameNextEnd");
        args.Add("oncompletetarget", this.gameObject);
        args.Add("x", target_x);
        args.Add("y", 1000);//屏幕下面
        args.Add("z", 0);
        iTween.MoveTo(frame, args);
        Moving = true;
    }

    /// <summary>
    /// Called by iTween through the oncomplete name set in MoveFrameNext. Input resumes on the next
    /// Update, after the ring has been re-laid.
    /// </summary>
    private void MoveFrameNextEnd()
    {
        Moving = false;

        UpdateIcon2();
    }

    /// <summary>
    /// Moves the parent back by MoveLenth and moves every child the other way by the same amount.
    /// It then wraps any child that left the slot range by 3360 (six slots of 560). For example,
    /// after a left slide (MoveLenth 560) from the start layout, the children become -560, 0, 560,
    /// 1120, -1680 and -1120 once frame04 at -2240 wraps to 1120, so frame02 sits at the centre.
    /// </summary>
    private void UpdateIcon2()
    {
        frame.transform.Translate(MoveLenth, 0, 0);

        for (int i = 0; i < 6; i++)
        {
            Vector3 position = frame_array[i].transform.localPosition;
            position.x -= MoveLenth;
            frame_array[i].transform.localPosition = position;
        }
        
        for(int i=0;i<6;i++)
        {
            // The range kept is -1680 to 1120 inclusive, the same six slots that InitIconLocation
            // uses.
            if (frame_array[i].transform.localPosition.x < (-1680))//换位置
            {
                Vector3 position = frame_array[i].transform.localPosition;
                position.x += (1680*2);
                frame_array[i].transform.localPosition = position;
            }
            else if (frame_array[i].transform.localPosition.x > (1120))//换位置
            {
                Vector3 position = frame_array[i].transform.localPosition;
                position.x -= (1680*2);
                frame_array[i].transform.localPosition = position;
            }
        }
    }

    /// <summary>
    /// Adds DemoMainmenuEffect01 to the newly selected frame and DemoMainmenuEffect02 to the frame
    /// it replaces. An index outside 0–5 adds nothing for that side.
    /// </summary>
    private void AddScaleEffect(int cnt, int LastCnt)//增加特效
    {
        GameObject show_pic= null;
        switch (cnt)
        {
            case 0:
                show_pic = Game.obj("Mainmenu screen/frame/frame01");
                break;

            case 1:
                show_pic = Game.obj("Mainmenu screen/frame/frame02");
                break;

            case 2:
                show_pic = Game.obj("Mainmenu screen/frame/frame03");
                break;

            case 3:
                show_pic = Game.obj("Mainmenu screen/frame/frame04");
                break;

            case 4:
                show_pic = Game.obj("Mainmenu screen/frame/frame05");
                break;

            case 5:
                show_pic = Game.obj("Mainmenu screen/frame/frame06");
                break;

        }

        if (show_pic != null)
        {
            show_pic.AddComponent("DemoMainmenuEffect01");
        }

        show_pic = null;
        switch (LastCnt)
        {
            case 0:
                show_pic = Game.obj("Mainmenu screen/frame/frame01");
                break;

            case 1:
                show_pic = Game.obj("Mainmenu screen/frame/frame02");
                break;

            case 2:
                show_pic = Game.obj("Mainmenu screen/frame/frame03");
                break;

            case 3:
                show_pic = Game.obj("Mainmenu screen/frame/frame04");
                break;

            case 4:
                show_pic = Game.obj("Mainmenu screen/frame/frame05");
                break;

            case 5:
                show_pic = Game.obj("Mainmenu screen/frame/frame06");
                break;
        }

        if (show_pic != null)
        {
            show_pic.AddComponent("DemoMainmenuEffect02");
        }
        show_pic = null;
    }

    /// <summary>
    /// Hidden gesture: five touches reported as "Mainmenu Touch demo show" within 10 s of the first
    /// one switch to screen 9. The timer runs every idle frame but restarts on the first touch, and
    /// after the fifth touch the count resets whether or not it was in time. For example, touches
    /// at 0, 2, 4, 6 and 12 s fail, and the next touch starts a new series.
    /// </summary>
    private void RunDemoShowTouch()//运行演示触屏
    {
        DemoShowTouchTime += Time.deltaTime;

        string touch = Game.get_touch();

        if (touch == "Mainmenu Touch demo show")
        {
            if (DemoShowTouchNum == 0)
            {
                DemoShowTouchTime = 0;
            }
            DemoShowTouchNum++;

            if (DemoShowTouchNum >= 5)
            {
                if (DemoShowTouchTime < 10)
                {
                    NextScreenId = 9; //demo show screen
                    flow = 99;
                }
                DemoShowTouchNum = 0;
            }
        }
    }

    /// <summary>
    /// Swaps item 2's icon sprite and adds DemoAutoRunScript to the main camera. DisableAutoRun
    /// restores the sprite and removes the script.
    /// </summary>
    private void EnableAutoRun()//使能自动运行
    {
        if (AutoRunFlag == true)
        {
            return;
        }

        v2d.ChangeSp(Game.obj("Mainmenu screen/frame/frame03/Mainmenu icon 03"), "PATH BTN_on");

        Game.obj("Main Camera").AddComponent("DemoAutoRunScript");

        AutoRunFlag = true;
    }

    private void DisableAutoRun()//禁止自动运行
    {
        if (AutoRunFlag == false)
        {
            return;
        }

        v2d.ChangeSp(Game.obj("Mainmenu screen/frame/frame03/Mainmenu icon 03"), "btn path");

        Game.destroy_component(Game.obj("Main Camera"), "DemoAutoRunScript");

        AutoRunFlag = false;
    }
}
