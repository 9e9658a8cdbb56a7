/*
 * Animates three bar objects like level meters by sliding each one's x position. The static flow
 * is set from outside: 1 restarts each bar's own step machine, 2 runs the three machines every
 * frame, and 99 puts the bars back at level 0 and removes the component. In each machine a bar
 * climbs at growing speed to a random target, then falls to 0 at shrinking speed, and then rests
 * in step 3 until flow is set to 1 again.
 */
using UnityEngine;

public class MusicEffectBarAction : MonoBehaviour
{
	/// <summary>
	/// This is static so other scripts can start (1) or end (99) the animation; Start resets it to
	/// 0.
	/// </summary>
	public static int flow = 0;
	
	private GameObject line01, line02, line03;
	
	private float Line01ScaleVal, Line02ScaleVal, Line03ScaleVal;
	private float Line01ScaleNextVal, Line02ScaleNextVal, Line03ScaleNextVal;
	private int Line01ActinFlow, Line02ActinFlow, Line03ActinFlow;
	
	/// <summary>
	/// This is speed in level units per second. It is reset to 300 before each climb, rises by 40
	/// per frame while climbing, and drops by 90 per frame while falling, never below 50.
	/// </summary>
	private int Line01ActinSpeed = 300, Line02ActinSpeed = 300, Line03ActinSpeed = 300;
	
	// Use this for initialization
	void Start ()
	{
		flow=0;
	
		line01 = Game.obj("Music screen/music valume effect 01");
		line02 = Game.obj("Music screen/music valume effect 02");
		line03 = Game.obj("Music screen/music valume effect 03");
		
		Line01ScaleVal = 0;
		Line02ScaleVal = 0;
		Line03ScaleVal = 0;
		
		Line01ScaleNextVal = 0;
		Line02ScaleNextVal = 0;
		Line03ScaleNextVal = 0;
		
		Line01ActinFlow = 0;
		Line02ActinFlow = 0;
		Line03ActinFlow = 0;
			
		SetLineScale(0,Line01ScaleVal);
		SetLineScale(1,Line02ScaleVal);
		SetLineScale(2,Line03ScaleVal);
	}
	
	// Update is called once per frame
	void Update ()
	{
		switch(flow)
		{
			case 0:
				break;
			// Putting every bar back at step 0 makes each pick a new random target on the next
			// frame, starting from its current level.
			case 1:
				Line01ActinFlow = 0;
				Line02ActinFlow = 0;
				Line03ActinFlow = 0;
				flow++;
				break;
			
			case 2:
				RunLine01Action();
				RunLine02Action();
				RunLine03Action();
				break;
			case 3:
				break;
			// All bars are drawn at level 0 before the component is removed; flow then becomes
			// 100, which no case handles.
			case 99:
				Line01ScaleVal = 0;
				Line02ScaleVal = 0;
				Line03ScaleVal = 0;
				SetLineScale(0,Line01ScaleVal);
				SetLineScale(1,Line02ScaleVal);
				SetLineScale(2,Line03ScaleVal);
		
				Destroy(this);
				flow++;
			break;
		}
	}
	
	void SetLineScale(int line, float ScaleY)
	{
		// Level 0..100 maps linearly to x: 0 gives 80, 50 gives 80 - 170 = -90, and 100 gives
		// -260, so higher levels sit further left.
		float py = 80 - ((340 * (ScaleY/100)));
		
		SetLineX(line,py);
			
	}
	
	void RunLine01Action()
	{
		switch(Line01ActinFlow)
		{
			case 0:
				// Random.Range with int arguments yields 10..99. If that is below the current
				// level, the bar skips the climb and falls straight to 0 in step 2.
				Line01ScaleNextVal = Random.Range(10,100);
				if(Line01ScaleNextVal < Line01ScaleVal)
				{
					Line01ScaleNextVal = 0;
					Line01ActinFlow = 2;
				}
				else
				{
					Line01ActinSpeed = 300;
					Line01ActinFlow ++;
				}
				break;
				
			case 1:
					Line01ScaleVal += Line01ActinSpeed * Time.deltaTime;
					// The speed grows every frame, so the climb accelerates; an overshoot is
					// clamped back to the target.
					Line01ActinSpeed += 40;
					
					if(Line01ScaleVal > Line01ScaleNextVal)
					{
						Line01ScaleVal = Line01ScaleNextVal;
						// Zeroing the target makes step 2 fall to level 0.
						Line01ScaleNextVal = 0;
						Line01ActinFlow ++;
					}
					
					SetLineScale(0,Line01ScaleVal);
				break;
				
			case 2:
					Line01ScaleVal -= Line01ActinSpeed * Time.deltaTime;
					// The fall decelerates, but the floor of 50 keeps the bar moving until it
					// reaches 0.
					Line01ActinSpeed -= 90;
					
					if(Line01ActinSpeed < 50)
						Line01ActinSpeed = 50;
					
					if(Line01ScaleVal < Line01ScaleNextVal)
					{
						Line01ScaleVal = Line01ScaleNextVal;
						Line01ActinFlow ++;
					}
					
					SetLineScale(0,Line01ScaleVal);
				break;
			
			case 3:
				break;
		}
	}
	
	/// <summary>
	/// This is the same step machine as RunLine01Action, applied to the second bar.
	/// </summary>
	void RunLine02Action()
	{
		switch(Line02ActinFlow)
		{
			case 0:
				Line02ScaleNextVal = Random.Range(10,100);
				if(Line02ScaleNextVal < Line02ScaleVal)
				{
					Line02ScaleNextVal = 0;
					Line02ActinFlow = 2;
				}
				else
				{
					Line02ActinSpeed = 300;
					Line02ActinFlow ++;
				}
				break;
			
			
			case 1:
					Line02ScaleVal += Line02ActinSpeed * Time.deltaTime;
					Line02ActinSpeed += 40;
					
					if(Line02ScaleVal > Line02ScaleNextVal)
					{
						Line02ScaleVal = Line02ScaleNextVal;
						Line02ScaleNextVal = 0;
						Line02ActinFlow ++;
					}
					
					SetLineScale(1,Line02ScaleVal);
				break;
				
			case 2:
					Line02ScaleVal -= Line02ActinSpeed * Time.deltaTime;
					Line02ActinSpeed -= 90;
					
					if(Line02ActinSpeed < 50)
						Line02ActinSpeed = 50;
					
					if(Line02ScaleVal < Line02ScaleNextVal)
					{
						Line02ScaleVal = Line02ScaleNextVal;
						Line02ActinFlow ++;
					}
					
					SetLineScale(1,Line02ScaleVal);
				break;
			
			case 3:
				break;
		}
	}
	
	/// <summary>
	/// This is the same step machine as RunLine01Action, applied to the third bar.
	/// </summary>
	void RunLine03Action()
	{
		switch(Line03ActinFlow)
		{
			case 0:
				Line03ScaleNextVal = Random.Range(10,100);
				if(Line03ScaleNextVal < Line03ScaleVal)
				{
					Line03ScaleNextVal = 0;
					Line03ActinFlow = 2;
				}
				else
				{
					Line03ActinSpeed = 300;
					Line03ActinFlow++;
				}
				break;
				
			case 1:
					Line03ScaleVal += Line03ActinSpeed * Time.deltaTime;
					Line03ActinSpeed += 40;
					
					if(Line03ScaleVal > Line03ScaleNextVal)
					{
						Line03ScaleVal = Line03ScaleNextVal;
						Line03ScaleNextVal = 0;
						Line03ActinFlow ++;
					}
					
					SetLineScale(2,Line03ScaleVal);
				break;
				
			case 2:
					Line03ScaleVal -= Line03ActinSpeed * Time.deltaTime;
					Line03ActinSpeed -= 90;
					
					if(Line03ActinSpeed < 50)
						Line03ActinSpeed = 50;
					
					if(Line03ScaleVal < Line03ScaleNextVal)
					{
						Line03ScaleVal = Line03ScaleNextVal;
						Line03ActinFlow ++;
					}
					
					SetLineScale(2,Line03ScaleVal);
				break;
			
			case 3:
				break;
		}
	}
	
	/// <summary>
	/// type picks the bar, and each bar keeps its own fixed y (99, -8, -116) and z 996, so only x
	/// changes; any other type is ignored.
	/// </summary>
	void SetLineX(int type, float x)
	{
		
		switch(type)
		{
		case 0:
			line01.transform.localPosition = new Vector3(x, 99.0f, 996);
			break;
		case 1:
			line02.transform.localPosition = new Vector3(x, -8.0f, 996);
			break;
		case 2:
			line03.transform.localPosition = new Vector3(x, -116.0f, 996);
			break;
		}
		
	}
}
