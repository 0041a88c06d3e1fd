/*
 * Files a report against one user, whose name the opener writes into mUsernameReported after
 * creating the panel. The checked toggles are reduced to a single reason code, which is sent
 * through the session together with the free-text reason, and then the panel closes. If no toggle
 * is checked, a toast asks for a reason and nothing is sent.
 */
using UnityEngine;

public class PanelReport : MonoBehaviour {
	
	private const int REPORT_SEX_AVATAR = 1;
	private const int REPORT_QUAY_SML = 2;
	private const int REPORT_DIRTY_TALK = 3;
	
	public UIToggle mToggleSexAvt;
	public UIToggle mToggleQuay;
	public UIToggle mToggleDirtyTalk;
	public UIInput mInputReason;
	
	/// <summary>
	/// This field is filled in by code, not the Inspector; if it is never set, the report goes out
	/// with an empty username.
	/// </summary>
	[HideInInspector]
	public string mUsernameReported = string.Empty;
	
	public void Start() {
	}
	
	public void ButtonCloseClick() {
		Destroy(gameObject);
	}
	
	public void ButtonReportClick() {
		
		bool isAvtt  = mToggleSexAvt.value;
		bool isQuay  = mToggleQuay.value;
		bool isTalk  = mToggleDirtyTalk.value;
		
		// At least one reason must be checked.
		if(!isAvtt && !isQuay && !isTalk) {
			BemContext.GetInstance().mCurrentScence.ShowToastMessage("Bạn hãy chọn lý do tố cáo");
			return;
		}
		
		// The reason text is sent as typed, untrimmed, even when empty.
		string reason = mInputReason.value;

		// Only one code is sent: dirty talk wins over everything, then sex avatar, then quay.
		int behavior = REPORT_SEX_AVATAR;
		
		if(isAvtt) {
			behavior = REPORT_SEX_AVATAR;			
		} else if(isQuay) {
			behavior = REPORT_QUAY_SML;
		}
		
		if(isTalk) {
			behavior = REPORT_DIRTY_TALK;
		}
		
		BemContext.GetInstance().session.ReportBadBehavior(mUsernameReported, behavior, reason);
		
		ButtonCloseClick();
	}
	
}
