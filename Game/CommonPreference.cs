/*
 * Lazily created singleton that keeps login data, the server address, user settings and
 * server-supplied config in Unity PlayerPrefs, with one fixed key per value. Each Save method
 * writes a single key, and its Get partner reads that key back with a default for when it is
 * missing. Boolean settings are stored as the ints 1 and 0 through VALUE_ON and VALUE_OFF.
 */
using UnityEngine;

public class CommonPreference 
{
	/// <summary>
	/// Private constructor; obtain the shared object through GetInstance.
	/// </summary>
	private CommonPreference(){}
	private static CommonPreference mInstance = null;
	public static CommonPreference GetInstance() {
		if (mInstance == null) {
			mInstance = new CommonPreference();
		}
		return mInstance;
	}

	//key
	private const string KEY_TOPUP = "key_topup";
	/// <summary>
	/// Lookups go by exact key, so changing any key string makes values saved under the old string
	/// unreadable.
	/// </summary>
	private const string KEY_SOUND = "key_sound";
	private const string KEY_VIBRATION = "key_vibration";
	private const string KEY_ONLY_FRIEND_MSG = "key_receive_msg";
	private const string KEY_SHOW_TX_MINI = "key_show_tx_mini";
	private const string KEY_USERNAME = "key_username";
	private const string KEY_PASSWORD = "key_password";
	private const string KEY_GUID = "key_guid";
	private const string KEY_DEVICE_ID = "key_device_id";
	private const string KEY_CONFIG_VERSION = "key_config_vs";
	private const string KEY_SUPPORT_PHONES = "key_support_phone";
	private const string KEY_URL_ERROR_FB = "key_fb_error";
	private const string KEY_URL_PREFIX_AVATAR = "key_pfx_avt";
	private const string KEY_USERID_FB = "key_usid_fb";
	private const string KEY_USERID_QUICK = "key_usid_quick";
	private const string KEY_PASS_FB = "key_pass_fb";
	private const string KEY_PLAYER_LOGIN_TYPE = "key_player_login_type";
	private const string KEY_PLAYER_IMG_AVATAR_NAME = "key_player_avt_name";
	private const string KEY_PLAYER_SCREEN_NAME = "key_player_screen_name";
	private const string KEY_PLAYER_USER_NAME = "key_player_user_name";
	

	//value
	private const int VALUE_ON = 1;
	private const int VALUE_OFF = 0;

	private const string KEY_LAST_CONNECTED_SERVER = "key_last_connected_server";

	/// <summary>
	/// Saved as one string in whatever ip and port form the caller passes; nothing here splits or
	/// checks it.
	/// </summary>
	public void SaveLastConnectedServer (string ipAndPort) {
		PlayerPrefs.SetString (KEY_LAST_CONNECTED_SERVER, ipAndPort);
	}

	/// <summary>
	/// Returns an empty string when nothing has been saved yet.
	/// </summary>
	public string LoadLastConnectedServer() {
		return PlayerPrefs.GetString (KEY_LAST_CONNECTED_SERVER, string.Empty);
	}

	public void SaveLoginType (int type) {
		PlayerPrefs.SetInt (KEY_PLAYER_LOGIN_TYPE, type);
	}

	/// <summary>
	/// -1 means no login type has been saved.
	/// </summary>
	public int GetLoginType() {
		return PlayerPrefs.GetInt (KEY_PLAYER_LOGIN_TYPE, -1);
	}

	public void SaveImageAvatarName (string avtName) {
		PlayerPrefs.SetString (KEY_PLAYER_IMG_AVATAR_NAME, avtName);
	}

	public string GetImageAvatarName() {
		return PlayerPrefs.GetString (KEY_PLAYER_IMG_AVATAR_NAME, string.Empty);
	}

	public void SaveScreenName (string screenName) {
		PlayerPrefs.SetString (KEY_PLAYER_SCREEN_NAME, screenName);
	}

	public string GetScreenName() {
		return PlayerPrefs.GetString (KEY_PLAYER_SCREEN_NAME, string.Empty);
	}

	public void SaveUsername(string usn) {
		PlayerPrefs.SetString (KEY_USERNAME, usn);
	}
	
	public string GetUsername() {
		return PlayerPrefs.GetString (KEY_USERNAME, string.Empty);
	}

	public void SaveDeviceId(string deviceId) {
		PlayerPrefs.SetString (KEY_DEVICE_ID, deviceId);
	}
	
	public string GetDeviceId() {
		return PlayerPrefs.GetString (KEY_DEVICE_ID, string.Empty);
	}

	public void SaveGUID(string guid) {
		PlayerPrefs.SetString(KEY_GUID, guid);
	}
	
	public string GetGUID() {
		return PlayerPrefs.GetString (KEY_GUID, string.Empty);
	}

	public void SavePassword (string pwd) {
		PlayerPrefs.SetString (KEY_PASSWORD, pwd);
	}

	public string GetPassword() {
		return PlayerPrefs.GetString (KEY_PASSWORD, string.Empty);
	}

	public void SaveSoundSetting(bool soundOn) {
		PlayerPrefs.SetInt (KEY_SOUND, soundOn ? VALUE_ON : VALUE_OFF);
	}

	/// <summary>
	/// Defaults to on, because a missing key reads as VALUE_ON. Any stored value other than 1 reads
	/// as off.
	/// </summary>
	public bool GetSoundSetting() {
		int val = PlayerPrefs.GetInt (KEY_SOUND, VALUE_ON);
		return (val == VALUE_ON);
	}

	public void SaveShowTxMiniSetting(bool vOn) {
		PlayerPrefs.SetInt (KEY_SHOW_TX_MINI, vOn ? VALUE_ON : VALUE_OFF);
	}
	/// <summary>
	/// Also defaults to on when the key is absent.
	/// </summary>
	public bool GetShowTxMiniSetting() {
		int val = PlayerPrefs.GetInt (KEY_SHOW_TX_MINI, VALUE_ON);
		return (val == VALUE_ON);
	}

	public void SaveVibrationSetting(bool vOn) {
		PlayerPrefs.SetInt (KEY_VIBRATION, vOn ? VALUE_ON : VALUE_OFF);
	}

	public bool GetVibrationSetting() {
		int val = PlayerPrefs.GetInt (KEY_VIBRATION, VALUE_ON);
		return (val == VALUE_ON);
	}

	public void SaveOnlyFriendMessage (bool vOn) {
		PlayerPrefs.SetInt (KEY_ONLY_FRIEND_MSG, vOn ? VALUE_ON : VALUE_OFF);
	}
	
	/// <summary>
	/// Unlike the other switches, this one defaults to off, because the fallback -1 never equals
	/// VALUE_ON.
	/// </summary>
	public bool GetOnlyFriendMessage() {
		int val = PlayerPrefs.GetInt (KEY_ONLY_FRIEND_MSG, -1);
		return (val == VALUE_ON);
	}

	public void SaveTopupType(int topupType) {
		PlayerPrefs.SetInt(KEY_TOPUP, topupType);
	}

	/// <summary>
	/// Returns 0 when no topup type has been stored.
	/// </summary>
	public int GetTopupType() {
		return PlayerPrefs.GetInt(KEY_TOPUP, 0);
	}

	public void SaveConfigVersion (string configVersion) {
		PlayerPrefs.SetString(KEY_CONFIG_VERSION, configVersion);
	}
	
	/// <summary>
	/// A missing version reads as the string "0", not as an empty string.
	/// </summary>
	public string GetConfigVersion () {
		return PlayerPrefs.GetString(KEY_CONFIG_VERSION, "0");
	}

	public void SaveSupportPhones(string strLstPhones) {
		PlayerPrefs.SetString (KEY_SUPPORT_PHONES, strLstPhones);
	}
	
	public string GetSupportPhones() {
		return PlayerPrefs.GetString (KEY_SUPPORT_PHONES, string.Empty);
	}

	public void SaveUrlFbError(string strUrl) {
		PlayerPrefs.SetString (KEY_URL_ERROR_FB, strUrl);
	}
	
	/// <summary>
	/// Returns a built-in fallback address when nothing has been saved.
	/// </summary>
	public string GetUrlFbError() {
		return PlayerPrefs.GetString (KEY_URL_ERROR_FB, "http://gameportal.example/fb");
	}

	public void SavePrefixUrlAvatar(string strUrl) {
		PlayerPrefs.SetString (KEY_URL_PREFIX_AVATAR, strUrl);
	}
	
	public string GetPrefixUrlAvatar() {
		return PlayerPrefs.GetString (KEY_URL_PREFIX_AVATAR, "http://avatars.gameportal.example");
	}

	public void SavePassFb(string userId) {
		PlayerPrefs.SetString (KEY_PASS_FB, userId);
	}
	
	public string GetPassFb() {
		return PlayerPrefs.GetString (KEY_PASS_FB, string.Empty);
	}

	public void SaveUserIdFb(string userId) {
		PlayerPrefs.SetString (KEY_USERID_FB, userId);
	}
	
	public string GetUserIdFb() {
		return PlayerPrefs.GetString (KEY_USERID_FB, string.Empty);
	}
	
	public void SaveUserIdQuick(string userId) {
		PlayerPrefs.SetString (KEY_USERID_QUICK, userId);
	}
	
	public string GetUserIdQuick() {
		return PlayerPrefs.GetString (KEY_USERID_QUICK, string.Empty);
	}
}
