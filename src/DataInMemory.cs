/*
 * Thin static wrappers: CheckFile reports whether a file exists at a path, and DataInMemory saves,
 * loads and deletes string, int and float values by key through Unity PlayerPrefs.
 */
using UnityEngine;

public static class CheckFileExists 
{
	public static bool CheckFile(string path)
	{
		if (System.IO.File.Exists(path))
			return true;
		return false;
	}
}

public static class DataInMemory
{
	//内存写入
	public static void SaveString(string Key,string value)
	{
		PlayerPrefs.SetString(Key, value);
	}
	
	//内存读取
	public static string LoadString(string Key)
	{
		// A key that was never saved returns the PlayerPrefs default rather than throwing.
		return PlayerPrefs.GetString(Key);
	}
	
	//int
	public static void SaveInt(string Key,int value)
	{
		PlayerPrefs.SetInt(Key, value);
	}
	
	public static int LoadInt(string Key)
	{
		return PlayerPrefs.GetInt(Key);
	}
	//float
	public static void SaveFloat(string Key,float value)
	{
		PlayerPrefs.SetFloat(Key, value);
	}
	
	public static float LoadFloat(string Key)
	{
		return PlayerPrefs.GetFloat(Key);
	}
	//删除内存
	public static void DelKey(string Key)
	{
		PlayerPrefs.DeleteKey(Key);
	}
}
