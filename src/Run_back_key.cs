/*
 * Calls plugins.show_dialog whenever Escape, which Android's back key reports as, is pressed.
 */
using UnityEngine;

public class Run_back_key : MonoBehaviour {

	void Start () {
  }

  void Update () {
    if(Input.GetKeyDown(KeyCode.Escape))
    {
      plugins.show_dialog();
    }
  }

}
