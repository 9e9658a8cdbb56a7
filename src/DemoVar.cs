/*
 * Holds static state shared by the screens. ScreenStatus is set before DemoChangeScreen is added,
 * KeepSendCommandTime is the resend timer, and ForwardBackwardDelayTime is BackwardDelay's wait.
 */
using UnityEngine;

public class DemoVar {
	public static int ScreenStatus = 2 ;

	public static int CommandType = 1 ;
	public static float KeepSendCommandTime;
	public static string RecordFileName = string.Empty ;
	public static string RecordPath = string.Empty ;
	public static bool MainmenuAlreadyInit = false;
	public static int RecordMainmenuLastStatus = 0;
	public static float OrthographicSize = 384f;
	public static int SleepStatus=0;
	public static bool DEBUG_MODE = false ;

		public static int APP_Type ;
		public static int APP_BAD_VERSION ;
		public static float ForwardBackwardDelayTime=0.5f;
}
