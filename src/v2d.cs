/*
 * Sprite helpers over the tk2dSprite on an object: get it, change it by sprite name, and set its
 * alpha or scale.
 */
using UnityEngine;

public class v2d {

	public static tk2dSprite GetSp(GameObject obj)
	{
		return obj.GetComponent<tk2dSprite>();
	}

	public static void ChangeSp(GameObject obj, string name)
	{
		tk2dSprite sp = GetSp(obj);
		sp.spriteId = sp.GetSpriteIdByName(name);
	}

	public static void SetAlpha(GameObject obj, float a)
	{
		tk2dSprite sp = GetSp(obj);
		Color color = sp.color;
		color.a = a;
		sp.color = color;
	}

	public static void SetScale(GameObject obj, Vector3 scale)
	{
		GetSp(obj).scale = scale;
	}
}
