/*
 * Lets the user pick one of three carriers and reports the choice as code 1, 2 or 3 through the
 * callback registered with onComplete. A click does nothing if no callback is set, and picking
 * does not close the panel; only cancelClick destroys it.
 */
using UnityEngine;

public class PanelExchangeCard : MonoBehaviour {

    private const int VINA = 1;
    private const int MOBI = 2;
    private const int VIETTEL = 3;

    public delegate void CallBack(int data);
    public CallBack mCallBack;
    
    public void vinaClick() {

        if (mCallBack != null)
        {
            mCallBack(VINA);
        }
    }

    public void mobiClick()
    {
        if (mCallBack != null)
        {
            mCallBack(MOBI);
        }
    }

    public void viettelClick()
    {
        if (mCallBack != null)
        {
            mCallBack(VIETTEL);
        }
    }

    public void cancelClick()
    {
        GameObject.Destroy(gameObject);
    }

    public void onComplete(CallBack callBack)
    {
        mCallBack = callBack;
    }

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
