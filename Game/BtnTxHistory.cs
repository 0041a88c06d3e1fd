/*
 * Shows one past result as either the Tai or the Xiu sprite, with an optional highlight, and on
 * click asks the shared session for the detail of the entry whose id is held in mIdPhien.
 */
using UnityEngine;

public class BtnTxHistory : MonoBehaviour
{
	public GameObject mGoSpriteTai;
	public GameObject mGoSpriteXiu;
	public GameObject mGoSpriteHighlight;

	/// <summary>
	/// Stays -1 until a caller assigns it; ButtonClick sends whatever value it holds.
	/// </summary>
	[HideInInspector]
	public int mIdPhien = -1;

	// Use this for initialization
	void Start ()
	{
	
	}

	public void SetTai(bool highlight)
	{
		mGoSpriteTai.SetActive(true);
		mGoSpriteXiu.SetActive(false);
		mGoSpriteHighlight.SetActive(highlight);
	}

	public void SetXiu(bool highlight)
	{
		mGoSpriteTai.SetActive(false);
		mGoSpriteXiu.SetActive(true);
		mGoSpriteHighlight.SetActive(highlight);
	}

	// Update is called once per frame
	void Update ()
	{
		
	}

	public void ButtonClick()
	{
		Debug.Log("------ Btn tx history click : "+ mIdPhien);
		BemContext.GetInstance().session.TaiXiuMiniGetPhienDetail(mIdPhien);
	}
}
