/*
 * Moves its object once with Game.move_to and removes itself when the "move_end" callback arrives.
 */
using UnityEngine;

public class Logo_MoveWhiteCube : MonoBehaviour {
	// Use this for initialization
	void Start () 
	{
		Game.move_to(this.gameObject, 0.7f, 600, -190, 290, "move_end");	
	}
	
	void move_end()
	{
		Destroy(this);
	}
}
