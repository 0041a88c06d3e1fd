/*
 * Plays named sound effects through one shared instance. Each public Play method passes a fixed
 * resource name to PlaySound, which returns early when the sound setting is off. Otherwise it
 * loads the clip from the Resources "Sounds/" folder on first request, keeps it in a hashtable
 * keyed by name, and hands it to NGUITools.PlaySound. Clips that load are reused from the table on
 * later calls for the same name, for as long as the shared instance lives.
 */
using UnityEngine;
using System.Collections;

public class SoundMng
{
	/// <summary>
	/// The string values are asset names under SOUND_PATH, so each must match a file in the
	/// Resources "Sounds" folder; some differ from their constant names, for example SOUND_PING
	/// loads "notice".
	/// </summary>
	private const string SOUND_AN_QUAN = "sound_an_quan";
	private const string SOUND_BLIND_CHANGE = "sound_blind_changed";
	private const string SOUND_CARD_FLIP = "sound_card_flip";
	private const string SOUND_CHANGE_SCENE = "sound_change_screen";
	private const string SOUND_CHAT = "sound_chat";
	private const string SOUND_DANH_BAI = "sound_danh_bai";
	private const string SOUND_DEAL_3 = "sound_deal_3";
	private const string SOUND_DEAL_10 = "sound_deal_10";
	private const string SOUND_DEAL_13 = "sound_deal_13";
	private const string SOUND_PHOM_HA = "sound_phom_ha_bai";
	private const string SOUND_PHOM_BOC = "sound_phom_rut_bai";
	private const string SOUND_WIN = "sound_win";
	private const string SOUND_POP = "sound_pop";
	private const string SOUND_CHIP_FLY = "poker_chip_fly";
	private const string SOUND_PING = "notice";
	private const string SOUND_TING = "sound_ting";
	private const string SOUND_CHIP_STACK = "sound_chip_stack";
	private const string SOUND_DICE_OPEN = "sound_dice_open";
	private const string SOUND_PLATE_SLIDE = "sound_plate_slide";
	private const string SOUND_KOIN_POUR_OUT = "sound_koin_pour_out";
	private const string SOUND_JACKPOT_BINGO = "sound_jackpot_bingo";
	private const string SOUND_JACKPOT_SLAP = "sound_jackpot_slap";
	private const string SOUND_PATH = "Sounds/";
	
	/// <summary>
	/// Created lazily by GetInstance; the private constructor keeps other code from making a second
	/// instance with its own clip cache.
	/// </summary>
	private static SoundMng instance;
	
	//tao mang chua sound
	private Hashtable htbAudioClip = new Hashtable ();

	private SoundMng ()
	{
		htbAudioClip = new Hashtable ();
	}
	
	/// <summary>
	/// Creates the instance on the first call and returns that same object on every later call.
	/// </summary>
	public static SoundMng GetInstance ()
	{
		if (instance == null) {
			instance = new SoundMng ();
		}
		return instance;
	}
	
	public void PlaySoundWin ()
	{
		this.PlaySound (SOUND_WIN);
	}
	
	public void PlaySoundAnQuan ()
	{
		this.PlaySound (SOUND_AN_QUAN);
	}
	
	public void PlaySoundBlindChange ()
	{
		this.PlaySound (SOUND_BLIND_CHANGE);
	}
	
	public void PlaySoundFlipCard ()
	{
		this.PlaySound (SOUND_CARD_FLIP);
	}
	
	public void PlaySoundChangeScene ()
	{
		this.PlaySound (SOUND_CHANGE_SCENE);
	}
	
	public void PlaySoundChipFly ()
	{
		this.PlaySound (SOUND_CHIP_FLY);
	}
	
	public void PlayPing ()
	{
		this.PlaySound (SOUND_PING);
	}
	
	public void PlaySoundChat ()
	{
		this.PlaySound (SOUND_CHAT);
	}
	
	public void PlaySoundDanhBai ()
	{
		this.PlaySound (SOUND_DANH_BAI);
	}
	
	public void PlaySoundDeal3 ()
	{
		this.PlaySound (SOUND_DEAL_3);
	}
	
	public void PlaySoundDeal10 ()
	{
		this.PlaySound (SOUND_DEAL_10);
	}
	
	public void PlaySoundDeal13 ()
	{
		this.PlaySound (SOUND_DEAL_13);
	}
	
	public void PlaySoundTing ()
	{
		this.PlaySound (SOUND_TING);
	}
	
	public void PlaySoundHaBai ()
	{
		this.PlaySound (SOUND_PHOM_HA);
	}
	
	public void PlaySoundBocBai ()
	{
		this.PlaySound (SOUND_PHOM_BOC);
	}
	
	public void PlaySoundPop ()
	{
		this.PlaySound (SOUND_POP);
	}
	
	public void PlaySoundChipStack ()
	{
		this.PlaySound (SOUND_CHIP_STACK);
	}

	public void PlaySoundDiceOpen ()
	{
		this.PlaySound (SOUND_DICE_OPEN);
	}

	public void PlaySoundPlateSlide ()
	{
		this.PlaySound (SOUND_PLATE_SLIDE);
	}
	
	public void PlaySoundJackpotBingo ()
	{
		this.PlaySound (SOUND_JACKPOT_BINGO);
	}
	
	public void PlaySoundJackpotSlap ()
	{
		this.PlaySound (SOUND_JACKPOT_SLAP);
	}
	
	public void PlaySoundKoinPourOut ()
	{
		this.PlaySound (SOUND_KOIN_POUR_OUT);
	}
	
	//play tieng cho cac su kien
	private void PlaySound (string name)
	{
		// Checked before any loading, so while sound is off no clip is loaded or added to the
		// cache.
		bool isSound = CommonPreference.GetInstance ().GetSoundSetting ();
		if (!isSound)
			return;
		// A Hashtable indexer returns null for a missing key instead of throwing, which is how a
		// first request for a name is detected.
		AudioClip audioClip = (AudioClip)htbAudioClip [name];
		if (audioClip == null) {
			// Example: name "sound_win" loads the Resources path "Sounds/sound_win".
			audioClip = (AudioClip)Resources.Load (SOUND_PATH + name);
			htbAudioClip.Add (name, audioClip);
		}
		NGUITools.PlaySound (audioClip);
	}
}
