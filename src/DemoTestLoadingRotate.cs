using UnityEngine;

public class DemoTestLoadingRotate : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		gameObject.transform.localEulerAngles = new Vector3(0,0,gameObject.transform.localEulerAngles.z + 100f * Time.deltaTime ) ;
	}
}
