/*
 * Replays the path in page05_test_draw.record_xy on this object. For each segment it turns toward
 * the next point and then moves there with iTween, while sending matching commands through
 * demo_send_command. The static flow steps through the run: 0 plans a segment, 1 starts the
 * rotation tween, 2 starts the move tween, and 97 waits for RunTurn or move_robot_end. After the
 * last point, 3 waits 2 s and 99 sets page05_test_draw.flow to 96. Start reads point 1, so the
 * list needs at least two points.
 */
using UnityEngine;
using System.Collections;

public class page05_move_robot : MonoBehaviour
{
	public static int flow = 0;
	
	private float robot_angle;
	private float move_distance;
	
	private int move_cnt;
	private float time;

	private float RotateTime;
	
	private float StartTime = 0.2f;
	private float ForwardTime = 0.007f;
	private float TurnTime = 280;
	private bool StartForwardFlag = true;
	
	
	void Start ()
	{
		flow = 0;
		
		move_cnt = 0;
		time = 0.0f;
		StartForwardFlag = true;
		
		gameObject.transform.localPosition = new Vector3(page05_test_draw.record_xy[0].x, page05_test_draw.record_xy[0].y, 400);
		count_angle(0);
		gameObject.transform.localEulerAngles = new Vector3(0, 180, robot_angle);
		
		
	}
	
	void Update ()
	{
		switch(flow)
		{
			case 0:
				if(move_cnt < page05_test_draw.record_xy.Count - 1)
				{
					count_angle(move_cnt);
					// This is the wanted heading minus the current z rotation, wrapped into
					// -180..180 so the turn takes the short way; for example, 350 becomes -10.
					float n = robot_angle - gameObject.transform.localEulerAngles.z;
					
					float angel_n = n;
					while(angel_n > 360) angel_n -= 360;
					while(angel_n < -360) angel_n += 360;
					
					if(angel_n > 180) angel_n -= 360;
					if(angel_n < -180) angel_n += 360;

					
					// Differences of 10 degrees or less either way are not turned; the heading is
					// snapped and the move starts. RotateTime is degrees over 280 per second, so
					// 140 degrees take 0.5 s.
					if(angel_n > 10)
					{
						angel_n = Mathf.Abs(angel_n);
						RotateTime = angel_n / TurnTime;
						// A positive difference runs RunTurn with isLeft true (command 3), and a
						// negative one with false (command 4).
						StartCoroutine(RunTurn(true,RotateTime));
						
						flow = 1;
					}
					else if(angel_n < -10)
					{
						angel_n = Mathf.Abs(angel_n);
						RotateTime = angel_n / TurnTime;
						StartCoroutine(RunTurn(false,RotateTime));
						
						flow = 1;
					}
					
					else
					{
						gameObject.transform.localEulerAngles = new Vector3(0, 180, robot_angle);
						flow = 2;
					}
				}
				else
				{
					
					// After the last segment command 9 is written at once, and state 99 queues it
					// again after the 2 s wait.
					demo_send_command.send_a_command(9,0);
					
					flow = 3;
				}
				break;
			case 1:
				rotate_robot(move_cnt);
				break;
			case 2:
				move_robot(move_cnt);
				break;
			case 3:
				time += Time.deltaTime;;
				if(time >= 2)
				{
					time = 0;
					flow = 99;
				}
				break;
			case 99:
				
				demo_send_command.send(9,0);
				Destroy(this);
				page05_test_draw.flow = 96;
				flow = 100;
				break;
			case 98:
				
				demo_send_command.send(9,0);
				Destroy(this);
				flow = 100;
				break;
		}
	}
	
	/// <summary>
	/// This aborts from outside; setting the static flow to 100 also makes move_robot_end ignore
	/// any late completion.
	/// </summary>
	public void end()
	{
		demo_send_command.send(9,0);
		iTween.Stop();
		Destroy(this);
		flow = 100;
	}
	
	void count_angle(int list_cnt)
	{
		// The heading in degrees is 90 minus the atan2 angle of the segment. A segment pointing
		// along +x gives 90, and one along +y gives 0. list_cnt + 1 must be a valid index.
		robot_angle = 90 - Mathf.Atan2(page05_test_draw.record_xy[list_cnt +1].y - page05_test_draw.record_xy[list_cnt].y, page05_test_draw.record_xy[list_cnt +1].x - page05_test_draw.record_xy[list_cnt].x)* 180 / 3.1415926f;
	}
	void count_distance(int list_cnt)
	{
		move_distance = Vector3.Distance(page05_test_draw.record_xy[list_cnt], page05_test_draw.record_xy[list_cnt +1]);
	}
	
	void move_robot(int move_cnt)
	{
		Vector3 target = new Vector3(page05_test_draw.record_xy[move_cnt+1].x, page05_test_draw.record_xy[move_cnt+1].y, 400);
		
		count_distance(move_cnt);
		
		// The move takes 0.007 s per unit of distance. The first move after Start or a turn adds
		// 0.3 s (StartTime x 1.5), so 100 units take 0.7 + 0.3 = 1.0 s.
		float time = move_distance * ForwardTime;
		if(StartForwardFlag)
		{
			StartForwardFlag =false;
			time += StartTime *1.5f;
		}
		
		demo_send_command.send_a_command(1,0);
		
		
		Hashtable move_h = new Hashtable();
		move_h.Add("easeType", iTween.EaseType.linear);
		move_h.Add("time", time);
		move_h.Add("delay", 0f);
		move_h.Add("loopType", "none");
		move_h.Add("oncomplete", "move_robot_end");
		move_h.Add("oncompleteparams", "end");
		move_h.Add("oncompletetarget", gameObject);
		move_h.Add("x", target.x);
		move_h.Add("y", target.y);
		move_h.Add("z", target.z);
		
		iTween.MoveTo(gameObject, move_h);
		
		// No case handles 97, so Update idles until move_robot_end sets flow back to 0.
		flow = 97;
	}
	
	void move_robot_end(string f)
	{
		// A completion that arrives after the run ended (flow 98 or higher) does not advance the
		// segment.
		if(flow >= 98)
			return;
		move_cnt++;
		flow = 0;
	}
	
	
	void rotate_robot(int move_cnt)
	{
		// The tween aims 0.4 degrees past robot_angle. rotate_robot_end does nothing, because
		// RunTurn sets flow to 2 on its own.
		iTween.RotateTo(gameObject,iTween.Hash("rotation",new Vector3(0,180,robot_angle+0.4f),"easetype",iTween.EaseType.easeInOutSine,"time",RotateTime,"oncomplete","rotate_robot_end","oncompleteparams","end","oncompletetarget",gameObject));
		flow = 97;
	}
	
	void rotate_robot_end(string f)
	{
	}
	
	
	 IEnumerator RunTurn(bool isLeft, float time) 
	{
		demo_send_command.send_a_command(9,0);
		yield return new WaitForSeconds(0.4f);
		
		if(isLeft)
		{
			demo_send_command.send_a_command(3,0);
		}
		else
		{
			demo_send_command.send_a_command(4,0);
		}
		
		// The turn command is held for the tween time plus a third of StartTime, so a 0.5 s turn
		// is held about 0.567 s. There is a 0.4 s pause on each side with command 9.
		float time2 = time + StartTime/3f;
		yield return new WaitForSeconds(time2);
		demo_send_command.send_a_command(9,0);
		yield return new WaitForSeconds(0.4f);
		// This makes the next move_robot add the start time again.
		StartForwardFlag = true;
		
		flow = 2;
	}
}
