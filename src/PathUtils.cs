using System.IO;
using UnityEngine;

public class PathUtils
{
	public const string WEB_SERVER = "127.0.0.1";
	
	
	public static string GetResourceResourcePath(eAssetType type, string name)
	{
		return "." + PathUtils.GetResourceLocalPath(type, name);
	}
	
	public static string GetResourceLocalPath(eAssetType type, string name)
	{
		string dir = "";
		switch(type)
		{
			case eAssetType.Prefab:
				dir = "Prefabs/";
				break;
			case eAssetType.Text:
				dir = Application.persistentDataPath + "/";
				break;
			case eAssetType.Texture:
				dir = "Images/";
				break;
			case eAssetType.Audio:
				dir = "Sounds/";
				break;
		}
		return "file://" + dir + name;
	}
	
	public static string GetResourceLocalPath(string name)
	{
		string dir = Application.persistentDataPath;
		return "file://" + dir + "/" + name;
	}
	
	/// <summary>
	/// The file that keeps the UTC time the game was last seen (OfflineTimeCounter's stamp).
	/// </summary>
	public static string GetPath_SaveFile_Time()
	{
		return Path.Combine(Application.persistentDataPath, "SaveFile_Time.txt");
	}

	public static string GetResourceWebPath(eAssetType type, string name)
	{
		string dir = "";
		switch(type)
		{
		case eAssetType.Prefab:
			dir = "Prefabs/";
			break;
		case eAssetType.Text:
			dir = "Csv/";
			break;
		case eAssetType.Texture:
			dir = "Images/";
			break;
		case eAssetType.Audio:
			dir = "Sounds/";
			break;
		}
		return "http://" + WEB_SERVER + "/MarbleCatch/" + dir + name;
	}
	
	public static string GetResourceWebPath(string name)
	{
		return "http://" + WEB_SERVER + "/MarbleCatch/" + name;
	}
	
	public static string GetFileName(string path)
	{

		// With no slash LastIndexOf gives -1, and the whole path is returned.
		string fileName = path.Substring(path.LastIndexOf("/") + 1);
		return fileName;
	}
	
	public static void CheckPath(string path)
	{
		SoLogger.Log(path);
		// The path needs at least one slash: everything before the last one is taken as the
		// folder.
		string filedir = path.Substring(0, path.LastIndexOf("/"));
		if(!Directory.Exists(filedir)){
			Directory.CreateDirectory(filedir);
		}
	}
}
