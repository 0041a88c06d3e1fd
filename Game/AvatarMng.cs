/*
 * Lazily created singleton that caches avatar textures in a Hashtable keyed by URL.
 * GetAvatarTexture returns null for a URL not yet stored. AddTexute keeps the first texture stored
 * for a URL and ignores later ones for the same key.
 */
using System.Collections;
using UnityEngine;

public class AvatarMng
{
    private static AvatarMng instance;
    private Hashtable htbTexture = new Hashtable();

    private AvatarMng()
    {
        htbTexture = new Hashtable();
    }

    public static AvatarMng GetInstance()
    {
        if (instance == null)
        {
            instance = new AvatarMng();
        }
        return instance;
    }

    public Texture2D GetAvatarTexture(string avtUrl)
    {
        object texture = htbTexture[avtUrl];
        if (texture != null)
        {
            return (Texture2D)texture;
        }
        return null;
    }

    public void AddTexute(string avtUrl, Texture2D texture)
    {
        object existing = htbTexture[avtUrl];
        if (existing == null)
        {
            htbTexture.Add(avtUrl, texture);
        }
    }
}
