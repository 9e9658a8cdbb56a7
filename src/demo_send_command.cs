/*
 * Runs a link opened by plugins.startBT and a ring buffer of int commands written to it through
 * plugins.write. Update steps a state machine in flow: it waits for plugins.BT_connected, then
 * after one second writes one command while a sound plays. In state 3 it writes at most one queued
 * command every 0.05 s and returns to state 1 if the link drops. send, send_a_command and
 * SendFaceCommand act only in state 3; send and send_a_command pack a command byte, a data byte
 * and a rotating two-bit counter into one int.
 */
using UnityEngine;

public class demo_send_command : MonoBehaviour
{
	
	public static int flow = 0;
	public static int SendCommandTimes = 2;
	private float time;
	
	/// <summary>
	/// OtherCommand is a ring of 255 slots. cnt1 is the write index and cnt2 the read index, and
	/// the ring reads as empty when they are equal. Queuing 255 entries ahead of the reader makes
	/// them equal again.
	/// </summary>
	public static int OtherCommandNum = 255;
	public static int[] OtherCommand;
	public static int OtherCommand_cnt1;
	public static int OtherCommand_cnt2;
	
	/// <summary>
	/// This counter runs 0..3, goes into each packed command, and advances after every send or
	/// send_a_command call that gets past its checks.
	/// </summary>
	public static int CheckSum;
	
	private AudioSource sound_face;
	private static bool CheckSumEnable = true;
	
	void Start ()
	{
		OtherCommand = new int[OtherCommandNum];
		OtherCommand_cnt1 = 0;
		OtherCommand_cnt2 = 0;
		
		time = 0;
		flow = 1;
		
		CheckSum = 0;
		
		sound_face = null;
		
		if(!DemoVar.DEBUG_MODE)
		{
			plugins.startBT();
		}
		else
		{
			// In DEBUG_MODE the link is not started and flow starts at 3, but Update then does
			// nothing.
			flow = 3;
		}
	}
	
	void OnApplicationPause(bool isPause)
	{
		if(isPause)
		{
		}
	}

	void OnApplicationFocus(bool isFocus)
	{
		
		if(isFocus)
		{
			// On regaining focus in state 3, the open sequence is written directly, bypassing the
			// queue.
			if(flow == 3)
			{
				AddOpenCOmmand();
			}
		}
		
	}
	
	void Update ()
	{
		if(!DemoVar.DEBUG_MODE)
		{
			switch(flow)
			{
			case 0:
				break;
				
			case 1:
				flow = 2;
				
				DemoBtStatusAction.BtStatus = false;
				break;
				
			case 2:
				if(plugins.BT_connected)
				{
					time = 0;
					flow = 10;
					// When DemoVar.ScreenStatus is 6, states 10 and 11 are skipped and queued
					// sending starts at once.
					if(DemoVar.ScreenStatus == 6)
					{
						DemoBtStatusAction.BtStatus = true;
						flow = 3;
					}
				}
				break;
				
			case 10:
				time += Time.deltaTime;
				if(time >= 1.0f)
				{
					time = 0.0f;
					
					DemoBtStatusAction.BtStatus = true;
					plugins.write(14976);
					DemoFaceControl.StartChangeFace01 = true;
					
					
					// The sound plays and state 11 waits until it stops before adding
					// DemoSendOpenCommand.
					sound_face = GameObject.Find("sound/sound face01").audio;
					sound_face.pan = 1;
					sound_face.volume = DemoMusicControl.valume;
					sound_face.Play();
					flow = 11;
				}
				break;
				
			case 11:
				
				if(!sound_face.isPlaying)
				{
					sound_face = null;
					gameObject.AddComponent("DemoSendOpenCommand");
					flow = 3;
				}
				
				break;
				
			case 3:
				
				if(!DemoVar.DEBUG_MODE)
				{
					if(!plugins.BT_connected)
					{
						// While DemoRecordScreen.isRecording2 is true, a lost link is ignored and
						// the early return also skips draining the queue this frame.
						if(DemoRecordScreen.isRecording2)
						{
							return;
						}
						
						flow = 1;
						Game.destroy_component(gameObject,"DemoSendOpenCommand");
					}
				}
				
				time += Time.deltaTime;
				if(time >= 0.05f)
				{
					time = 0;
					
					// At most one command leaves the queue per 0.05 s; the read index wraps at
					// 255.
					if(OtherCommand_cnt1 != OtherCommand_cnt2)
					{
						if(!DemoVar.DEBUG_MODE)
							plugins.write(OtherCommand[OtherCommand_cnt2]);
					
						OtherCommand_cnt2++;
						OtherCommand_cnt2 %= OtherCommandNum;
					}
				}
				break;
			}
		}
	}
	
	
	
	public static void SendOpenCommand()
	{
		if(DemoVar.APP_BAD_VERSION == 1)
		{
			return;
		}
		int cmd;
		cmd = 16256;
		
		for(int i=0;i<1;i++)
		{
			OtherCommand[OtherCommand_cnt1] = cmd;
			OtherCommand_cnt1++;
			OtherCommand_cnt1 %= OtherCommandNum;
		}
	}
	
	public static void SendFaceCommand(int n)
	{
		if(flow != 3)
		{
			return;
		}
		
		if(DemoVar.APP_BAD_VERSION == 1)
		{
			return;
		}
		int cmd;
		
		switch(n)
		{
			case 0:
				cmd = 16000;
				break;
			case 1:
				cmd = 15744;
				break;
			case 2:
				cmd = 15488;
				break;
			case 3:
				cmd = 15232;
				break;
			case 4:
				cmd = 14976;
				break;
			default:
				return;
		}
		
		// Each face command is queued SendCommandTimes times (2 by default); an n outside 0..4
		// queues nothing.
		for(int i=0;i<SendCommandTimes;i++)
		{
			OtherCommand[OtherCommand_cnt1] = cmd;
			OtherCommand_cnt1++;
			OtherCommand_cnt1 %= OtherCommandNum;
		}
	}
	
	public static void send(byte cmd,byte data)
	{
		if(flow != 3)
		{
			return;
		}
		if(cmd == 0x00)
		{
			return;
		}
		if(DemoVar.APP_BAD_VERSION == 1)
		{
			return;
		}
		
		int cmd2;
		
		// cmd is shifted left 8, data is ORed into the low bits, CheckSum is shifted left 14 and
		// bit 0x80 is set. The fields are ORed, so their bits can overlap. Example: cmd 9, data 0,
		// CheckSum 1 gives 2304 | 16384 | 128 = 18816.
		if(CheckSumEnable)
		{
			cmd2 = cmd;
			cmd2 <<= 8;
			cmd2 |= data;
			cmd2 |= (CheckSum <<14);
			cmd2 |= 0x80;
		}
		else
		{
			cmd2 = cmd;
		}
		
		for(int i=0;i<SendCommandTimes;i++)
		{
			OtherCommand[OtherCommand_cnt1] = cmd2;
			OtherCommand_cnt1++;
			OtherCommand_cnt1 %= OtherCommandNum;
		}
		
		// Command 9 is queued twice over, 4 entries with the default count.
		if(cmd == 0x09)
		{
			for(int i=0;i<SendCommandTimes;i++)
			{
				OtherCommand[OtherCommand_cnt1] = cmd2;
				OtherCommand_cnt1++;
				OtherCommand_cnt1 %= OtherCommandNum;
			}
		}
		
		CheckSum++;
		CheckSum %= 4;
	}
	public static void send_a_command(byte cmd,byte data)
	{
		if(flow != 3)
		{
			return;
		}
		if(cmd == 0x00)
		{
			return;
		}
		if(DemoVar.APP_BAD_VERSION == 1)
		{
			return;
		}
		int cmd2;
		
		if(CheckSumEnable)
		{
			cmd2 = cmd;
			cmd2 <<= 8;
			cmd2 |= data;
			cmd2 |= (CheckSum <<14);
			cmd2 |= 0x80;
		}
		else
		{
			cmd2 = cmd;
		}
		
		// This writes straight to plugins, skipping the queue and its 0.05 s spacing, so it can go
		// out ahead of commands still queued.
		plugins.write(cmd2);
		
		CheckSum++;
		CheckSum %= 4;
	}
	
	
	private void AddOpenCOmmand()
	{
		if(DemoVar.APP_BAD_VERSION == 1)
		{
			return;
		}
		
		// The seven-value sequence is written three times, 21 writes in all.
		for(int i=0;i<3;i++)
		{
			plugins.write(14208);
			plugins.write(14464);
			plugins.write(14464);
			plugins.write(14720);
			plugins.write(14720);
			
			plugins.write(16256);
			plugins.write(16256);
		}
	}
}
