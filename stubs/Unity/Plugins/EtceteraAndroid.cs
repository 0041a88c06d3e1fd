// Stand-in for the Etcetera Android plug-in's image calls: reads the picture file; no image codec here to shrink it.
using System.IO;
using UnityEngine;

public class EtceteraAndroid
{
	public static void scaleImageAtPath(string path, float scale)
	{
		Debug.Log("[EtceteraAndroid] scaleImageAtPath " + path + " x" + scale + ": left as it is");
	}

	/// <summary>The picture at that path as a texture; null when there is no such file.</summary>
	public static Texture2D textureFromFileAtPath2(string path)
	{
		if (!File.Exists(path)) return null;
		Texture2D t = new Texture2D(2, 2);
		t.LoadImage(File.ReadAllBytes(path));
		return t;
	}
}
