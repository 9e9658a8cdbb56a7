/*
 * Lets the user draw a path with the first touch inside a fixed rectangle, shows it with a
 * LineRenderer and stores each point in the static record_xy. When the touch ends with more than
 * one point, it waits one second and adds page05_move_robot to the robot object, which replays the
 * list. The static flow also drives cleanup: 99 removes everything including this component. 96,
 * set by the robot when it finishes, clears the drawing; 97 waits 0.5 s and 98 sets up a fresh
 * drawing.
 */
using System.Collections.Generic;
using UnityEngine;

public class page05_test_draw : MonoBehaviour
{
	public static int flow = 0;
	
	public static List<Vector3> record_xy;
	
	/// <summary>
	/// These are the drawing bounds in world units: min x, min y, max x, max y. Points on or
	/// outside an edge are dropped.
	/// </summary>
	private float[] draw_size = {-467,-348,467,224};
	private int line_cnt = 0;
	private float time = 0.0f;
	
	string LineMaterials = "Materials/LineColor";		//線條材質
	Color LineColor = Color.white;						//畫線色
		
	private GameObject LineObj;					//線物件
	private LineRenderer line;					//線物件
	
	private bool first_record = true;
	
	/// <summary>
	/// When true, mouse clicks also add points, and more than five points start the replay.
	/// </summary>
	private bool DEBUG = false;
	
	
	void Start ()
	{
		line_cnt = 0;
		flow = 0;
		
		time = 0.0f;
		first_record = true;
		
		record_xy = new List<Vector3>();
		
		LineObj = Game.obj("Control 05 screen/Control 05 line");
		line = LineObj.AddComponent<LineRenderer>();
		// Each LineRenderer gets its own Material copy; state 96 destroys it along with the
		// renderer.
		line.material = new Material(Resources.Load<Material>(LineMaterials));
		line.SetColors(LineColor, LineColor);
		line.SetWidth(7f, 7f);
		line.SetVertexCount(1);
	}
	
	void Update ()
	{
		switch(flow)
		{
		case 0:
			test_draw_line();
			break;
			
		case 1:
			time += Time.deltaTime;
			if(time >= 1)
			{
				time = 0f;
				flow = 2;
			}
			break;
			
		case 2:
			// State 3 idles while the robot runs; the robot later sets flow to 96.
			Game.obj("Control 05 screen/Control 05 robot").AddComponent("page05_move_robot");
			flow = 3;
			break;
			
		case 3:
			break;
		
		case 99:
			iTween.Stop();
			
			Game.destroy_component(Game.obj("Control 05 screen/Control 05 robot"),"page05_move_robot");
			line = null;
			
			record_xy.Clear();
			record_xy = null;
			
			// x 2000 puts the robot far outside the drawing bounds.
			Game.obj("Control 05 screen/Control 05 robot").transform.localPosition = new Vector3(2000,0,990);
			Game.destroy_component(LineObj,"LineRenderer");
			
			Destroy(this);
			flow ++;
			break;
			
		case 96:
			
			record_xy.Clear();
			record_xy = null;
			
			Game.obj("Control 05 screen/Control 05 robot").transform.localPosition = new Vector3(2000,0,990);
			Destroy(line.material);
			Game.destroy_component(LineObj,"LineRenderer");
			
			flow ++;
			break;
		case 97:
			time += Time.deltaTime;
			if(time >= 0.5f)
			{
				time = 0f;
				flow ++;
			}
			break;
		// This rebuilds the same state Start sets up, so the user can draw again.
		case 98:
			
			line_cnt = 0;
			flow = 0;
			
			time = 0.0f;
			first_record = true;
			
			record_xy = new List<Vector3>();
				
			line = LineObj.AddComponent<LineRenderer>();
			line.material = new Material(Resources.Load<Material>(LineMaterials));
			line.SetColors(LineColor, LineColor);
			line.SetWidth(7f, 7f);
			line.SetVertexCount(1);
			break;
		}

		if(DEBUG)
		{
			if(Input.GetMouseButtonDown(0))
			{
				Vector3 mPosition = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0);
				Vector3 mouse_point = Camera.main.ScreenToWorldPoint(mPosition);
				
				mouse_point.z = 995;
				
				test_draw(mouse_point);
			}
		}
	}
	
	public void end()
	{
		iTween.Stop();
		
		Game.destroy_component(Game.obj("Control 05 screen/Control 05 robot"),"page05_move_robot");
		
		line = null;
		Game.destroy_component(LineObj,"LineRenderer");
		Game.obj("Control 05 screen/Control 05 robot").transform.localPosition = new Vector3(2000,0,990);
			
		record_xy.Clear();
		record_xy = null;
		
		flow = 100;
		Destroy(this);
	}
	
	void test_draw_line()
	{
	
		// Only the first touch is read. Both Began and Moved add a point on every frame they occur
		// inside the bounds, so points are as dense as the frame rate.
		if(Input.touches.Length > 0)
		{
			
			if(Input.touches[0].phase == TouchPhase.Began)
			{
				Vector3 mouse_point = Camera.main.ScreenToWorldPoint(new Vector3 (Input.touches[0].position.x, Input.touches[0].position.y, 0));
				mouse_point.z = 995;
				
				if(mouse_point.x > draw_size[0] && mouse_point.x < draw_size[2] && mouse_point.y > draw_size[1] && mouse_point.y < draw_size[3])
				{	
					test_draw(mouse_point);
				}
				
			}
			
			if(Input.touches[0].phase == TouchPhase.Moved)
			{
				Vector3 mouse_point = Camera.main.ScreenToWorldPoint(new Vector3 (Input.touches[0].position.x, Input.touches[0].position.y, 0));
				mouse_point.z = 995;
				
				if(mouse_point.x > draw_size[0] && mouse_point.x < draw_size[2] && mouse_point.y > draw_size[1] && mouse_point.y < draw_size[3])
				{
					
					test_draw(mouse_point);
				}
			}
			
			// A touch that ends with one point or none keeps flow at 0, so drawing simply
			// continues.
			if(Input.touches[0].phase == TouchPhase.Ended && record_xy.Count > 1)
			{
				flow = 1;
			}
		}
	}
	
	/// <summary>
	/// Each call sets the new point, then from the second call on adds the previous point and the
	/// new point again. Three calls give vertices p0, p1, p0, p1, p2, p1, p2. The vertex count
	/// always stays one past the last set position, and the next call fills that slot.
	/// </summary>
	void test_draw(Vector3 point)
	{
		line.SetPosition(line_cnt, point);
	
		line_cnt ++;
		
		line.SetVertexCount(1+line_cnt);
		
		record_xy.Add(point);
		
		if(!first_record)
		{
			line.SetPosition(line_cnt,record_xy[record_xy.Count -2]);
			line_cnt ++;
	
			line.SetVertexCount(1+line_cnt);
			
			line.SetPosition(line_cnt,point);
			line_cnt ++;
			
			line.SetVertexCount(1+line_cnt);
		}
		
		first_record = false;
		
		// In DEBUG mode more than five points start the replay without waiting for the touch to
		// end.
		if(DEBUG)
		{
			if(record_xy.Count > 5)
			{
				flow = 1;
			}
		}
	}
}
