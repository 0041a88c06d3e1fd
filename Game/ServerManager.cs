using System;
using System.Collections;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game servers the client may connect to, read from StreamingAssets/servers.txt: one server a
/// line, "host port id name status".
/// </summary>
public class ServerManager
{
	public const string SERVER_FILE = "servers.txt";

	private static ServerManager instance;

	public bool mConfigLoaded = false;
	public bool mErrorLoadingConfig = false;
	/// <summary>
	/// True when the file names more than one server, so the player picks one.
	/// </summary>
	public bool mAllowSelectServer = false;

	private List<ServerInfo> mLstServer = new List<ServerInfo>();
	private int mSelectedIndex = 0;

	public static ServerManager GetInstance()
	{
		if (instance == null)
		{
			instance = new ServerManager();
		}
		return instance;
	}

	/// <summary>
	/// Sets mConfigLoaded, or mErrorLoadingConfig when the file can't be read or names no server.
	/// </summary>
	public void LoadConfig(MonoBehaviour scene)
	{
		string path = Path.Combine(Application.streamingAssetsPath, SERVER_FILE);
		// Inside an app package (a "jar:" or web URL) the file can only be read through WWW.
		if (path.Contains("://"))
		{
			scene.StartCoroutine(LoadServerList(path));
			return;
		}
		mErrorLoadingConfig = !ReadServerList(null);
		mConfigLoaded = !mErrorLoadingConfig;
	}

	private IEnumerator LoadServerList(string path)
	{
		WWW www = new WWW(path);
		yield return www;
		mErrorLoadingConfig = www.error != null || !ReadServerList(www.text);
		mConfigLoaded = !mErrorLoadingConfig;
	}

	/// <summary>
	/// Reads the file again; when that fails too, the last list read stays.
	/// </summary>
	public void SetDefaultConfig()
	{
		ReadServerList(null);
		mConfigLoaded = true;
	}

	/// <summary>
	/// Reads the list from text, or from the file when text is null.
	/// </summary>
	private bool ReadServerList(string text)
	{
		try
		{
			List<ServerInfo> lstServer = new List<ServerInfo>();
			string[] lines = text != null ? text.Split('\n') : File.ReadAllLines(Path.Combine(Application.streamingAssetsPath, SERVER_FILE));
			foreach (string line in lines)
			{
				string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (parts.Length == 5)
				{
					lstServer.Add(new ServerInfo(parts[0], int.Parse(parts[1]), int.Parse(parts[2]), parts[3], int.Parse(parts[4])));
				}
			}
			if (lstServer.Count == 0)
			{
				return false;
			}
			mLstServer = lstServer;
			mSelectedIndex = 0;
			mAllowSelectServer = lstServer.Count > 1;
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log("------ Error reading server list: " + ex.Message);
			return false;
		}
	}

	public List<ServerInfo> GetListServerInfo()
	{
		return mLstServer;
	}

	public void SelectServer(int index)
	{
		mSelectedIndex = index;
	}

	/// <summary>
	/// Null while no server is known.
	/// </summary>
	public ServerInfo GetServerInfo()
	{
		if (mSelectedIndex < 0 || mSelectedIndex >= mLstServer.Count)
		{
			return null;
		}
		return mLstServer[mSelectedIndex];
	}
}
