using UnityEngine;

/// <summary>
/// Seat button that reports its server seat index, -1 if none set, to whoever set the callback.
/// </summary>
public class SitDownScript : MonoBehaviour {

	public delegate void SitDownClickDelegate( int serverPos );
	
	public SitDownClickDelegate callback = null;
	public int serverPos = -1;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void ButtonClick(){
		if(callback != null){
			callback(serverPos);
		}
	}

	public void SetPosition( Vector2 pos ){
		this.gameObject.transform.localPosition = pos;
	}
}
