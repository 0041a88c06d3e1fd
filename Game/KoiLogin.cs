/*
 * Parses a "state|deviceId" reply to the read-phone-state permission request and hands it to the
 * scene chosen by mKoiMode. In login mode it shows a toast when the state is "not_allow" or the id
 * is empty. Otherwise it stores the id in the shared context and in preferences, then starts a
 * quick login. In register mode it passes the id to the register scene.
 */
using UnityEngine;
public class KoiLogin : MonoBehaviour {

    public enum KoiMode
    {
        SCENE_LOGIN,
        SCENE_REGISTER
    }
    public KoiMode mKoiMode;

    private const string STATE_CONFIRM_NONE = "none";
    private const string STATE_CONFIRM_ALLOW = "allow";
    private const string STATE_CONFIRM_NOT_ALLOW = "not_allow";

    public void PermissionReadPhoneStateConfirm(string ret)
    {
        Debug.Log("-------- Permission confirm AAAAAAAAA: " + ret);
        // For example, "allow|abc123" gives state "allow" and id "abc123"; any reply that does not
        // split into exactly two parts is ignored.
        string[] arrays = ret.Split('|');
        if(arrays.Length != 2)
        {
            return;
        }

        string state = arrays[0];
        string deviceId = arrays[1];

        GameObject gameScene = GameObject.Find("UI Root");
        if(gameScene == null)
        {
            return;
        }

        if(mKoiMode == KoiMode.SCENE_LOGIN)
        {
            LoginScene scriptLogin = gameScene.GetComponent<LoginScene>();
            if(scriptLogin == null)
            {
                return;
            }


            if (state.Equals(STATE_CONFIRM_NOT_ALLOW))
            {
                scriptLogin.ShowToastMessage("Bạn cần phải cho phép quyền truy cập để chơi ngay");
            }
            else if (deviceId.Equals(string.Empty))
            {
                scriptLogin.ShowToastMessage("Thiết bị không hỗ trợ chức năng này");
            }
            else
            {
                BemContext.GetInstance().deviceId = deviceId;
                CommonPreference.GetInstance().SaveDeviceId(deviceId);
                scriptLogin.DoLoginQuick(deviceId);
            }
        }
        else
        {
            // Register mode ignores the state and forwards the id even when it is empty or
            // permission was refused.
            RegisterScene scriptRegister = gameScene.GetComponent<RegisterScene>();
            if(scriptRegister == null)
            {
                return;
            }
            scriptRegister.RegisterWithPreInputInformation(deviceId);
        }

    }

}
