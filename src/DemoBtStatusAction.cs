/*
 * While the static BtStatus is true, cycles the icon from bt_off through bt_on01, 02 and 03 every
 * 0.5 s. When it is false, the icon is forced back to bt_off.
 */
using UnityEngine;

public class DemoBtStatusAction : MonoBehaviour {
	
	private float EffectTime;
	/// <summary>
	/// Static, so other code switches the animation; Start resets it to false.
	/// </summary>
	public static bool BtStatus = false;
	private GameObject obj;
	
	// Use this for initialization
	void Start () 
	{
		BtStatus = false;
		EffectTime = 0;
		obj = Game.obj ("BT status/bt icon");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (BtStatus) 
		{	
			EffectTime += Time.deltaTime;
			if(EffectTime > 0.5f)
			{
				EffectTime = 0;
				
			tk2dSprite sprite = v2d.GetSp(obj);
			// A sprite matching none of these names is left unchanged.
			if(sprite.spriteId == sprite.GetSpriteIdByName("bt_off")) {
				
				v2d.ChangeSp(obj, "bt_on01");
			}
			else if(sprite.spriteId == sprite.GetSpriteIdByName("bt_on01")) {
					v2d.ChangeSp(obj, "bt_on02");
				}
				else if(sprite.spriteId == sprite.GetSpriteIdByName("bt_on02")) {
					v2d.ChangeSp(obj, "bt_on03");
				}
				else if(sprite.spriteId == sprite.GetSpriteIdByName("bt_on03")) {
					v2d.ChangeSp(obj, "bt_on01");
				}
			}
		} 
		else 
		{
			tk2dSprite sprite = v2d.GetSp(obj);
			if(sprite.spriteId != sprite.GetSpriteIdByName("bt_off")) {
				
				v2d.ChangeSp(obj, "bt_off");
			}
		}
	}
}
