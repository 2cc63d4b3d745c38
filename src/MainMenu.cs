/*
 * Runs the main menu. Start resets the time scale, shows a display ad on the first visit only,
 * loads the button textures from Resources and lays out each button as a fraction of the screen
 * size. OnGUI draws the sound toggle, which writes the static Is_sound_mute that other menus check
 * before playing their click. It also draws buttons that load the levels or vehicles scene or open
 * a web page. Escape in Update flips ISExit; while it is set, OnGUI also draws the quit dialog,
 * where No clears the flag and Yes quits.
 */
using System;
using UnityEngine;

[Serializable]
public class MainMenu : MonoBehaviour
{
	private int w;

	public Type a;

	private int h;

	public GUIStyle mPlayStyle;

	public GUIStyle mVehicleStyle;

	public GUIStyle mShareStyle;

	public GUIStyle mMoreGamesStyle;

	public GUIStyle mSoundStyle;

	public GUIStyle mYesButtonStyle;

	public GUIStyle mNoButtonStyle;

	private Texture SoundOnTexture;

	private Texture SoundOffTexture;

	private Texture ExitDialogTexture;

	public Rect PlayRect;

	public Rect VehicleRect;

	public Rect ShareRect;

	public Rect MoreGamesRect;

	public Rect SoundRect;

	private Rect ExitDialogRect;

	public Rect YesButtonRect;

	public Rect NoButtonRect;

	/// <summary>
	/// Whether the quit dialog is shown; Escape toggles it and No clears it.
	/// </summary>
	private bool ISExit;

	/// <summary>
	/// Static, so the mute choice lasts across scene loads for the rest of the run; nothing here
	/// saves it to PlayerPrefs.
	/// </summary>
	[NonSerialized]
	public static bool Is_sound_mute;

	public AudioSource mAudioSource;

	private AudioClip mAudioClip;

	public MainMenu()
	{
		this.a = typeof(float);
	}

	[NonSerialized]
	public static bool isMenuAds = true;

	public virtual void Start()
	{
		// The pause menu in the play HUD stops time, and its main-menu button does not restart it,
		// so this puts time back to normal speed.
		Time.timeScale = 1f;
		this.w = Screen.width;
		this.h = Screen.height;
		// Cleared on the first menu visit, so only the first Start loads the display ad.
		if (MainMenu.isMenuAds)
		{
			MainMenu.isMenuAds = false;
			this.loadDisplayAd();
		}
		this.mPlayStyle.normal.background = Resources.Load<Texture2D>("play-btn-normal");
		this.mPlayStyle.hover.background = Resources.Load<Texture2D>("play-btn-hover");
		this.mVehicleStyle.normal.background = Resources.Load<Texture2D>("vehicle-btn-normal");
		this.mVehicleStyle.hover.background = Resources.Load<Texture2D>("vehicle-btn-hover");
		this.mShareStyle.normal.background = Resources.Load<Texture2D>("share-btn-normal");
		this.mShareStyle.hover.background = Resources.Load<Texture2D>("share-btn-hover");
		this.mMoreGamesStyle.normal.background = Resources.Load<Texture2D>("moregames-btn-normal");
		this.mMoreGamesStyle.hover.background = Resources.Load<Texture2D>("moregames-btn-hover");
		// The toggle's normal and hover backgrounds are the on and off pictures; OnGUI also draws
		// the matching picture over the rect on every pass.
		this.mSoundStyle.normal.background = Resources.Load<Texture2D>("sound-btn-normal");
		this.mSoundStyle.hover.background = Resources.Load<Texture2D>("sound-btn-mute");
		this.SoundOnTexture = Resources.Load<Texture>("sound-btn-normal");
		this.SoundOffTexture = Resources.Load<Texture>("sound-btn-mute");
		this.ExitDialogTexture = Resources.Load<Texture>("quit_dialougbox");
		this.mYesButtonStyle.normal.background = Resources.Load<Texture2D>("yes_btn_normal");
		this.mYesButtonStyle.hover.background = Resources.Load<Texture2D>("yes_btn_hover");
		this.mNoButtonStyle.normal.background = Resources.Load<Texture2D>("no_btn_normal");
		this.mNoButtonStyle.hover.background = Resources.Load<Texture2D>("no_btn_hover");
		// The left column sits at 5% of the width, with top edges at 10%, 27%, 42% and 57% of the
		// height, and each button is 23% by 15%. On 1280x720, Play sits at (64, 72) and measures
		// 294.4 by 108.
		this.PlayRect = new Rect(this.w * 0.05f, this.h * 0.1f, this.w * 0.23f, this.h * 0.15f);
		this.VehicleRect = new Rect(this.w * 0.05f, this.h * 0.27f, this.w * 0.23f, this.h * 0.15f);
		this.MoreGamesRect = new Rect(this.w * 0.05f, this.h * 0.57f, this.w * 0.23f, this.h * 0.15f);
		this.ShareRect = new Rect(this.w * 0.05f, this.h * 0.42f, this.w * 0.23f, this.h * 0.15f);
		this.SoundRect = new Rect(this.w * 0.75f, this.h * 0.86f, this.w * 0.17f, this.h * 0.13f);
		// The dialog covers the middle 60% by 70% of the screen; No sits on the left at 33% and
		// Yes on the right at 53%, both inside it.
		this.ExitDialogRect = new Rect(this.w * 0.2f, this.h * 0.15f, this.w * 0.6f, this.h * 0.7f);
		this.YesButtonRect = new Rect(this.w * 0.53f, this.h * 0.6f, this.w * 0.15f, this.h * 0.13f);
		this.NoButtonRect = new Rect(this.w * 0.33f, this.h * 0.6f, this.w * 0.15f, this.h * 0.13f);
		this.mAudioClip = Resources.Load("menu_click") as AudioClip;
		this.mAudioSource = this.transform.GetComponent<AudioSource>();
		this.mAudioSource.clip = this.mAudioClip;
	}

	public virtual void loadDisplayAd()
	{
		AdController.initAdWithSectionId("YOUR_AD_SECTION_ID", AdController.TYPE_DISPLAY);
		AdController.loadAdToCache();
		AdController.loadAd();
	}

	public virtual void Update()
	{
		// Each Escape press flips ISExit, so a second press hides the dialog again.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (this.ISExit)
			{
				this.ISExit = false;
			}
			else
			{
				this.ISExit = true;
			}
		}
	}

	public virtual void OnGUI()
	{
		// GUI.Toggle returns the new state after a click, so this assignment flips the shared flag
		// in place.
		MainMenu.Is_sound_mute = GUI.Toggle(this.SoundRect, MainMenu.Is_sound_mute, string.Empty, this.mSoundStyle);
		if (MainMenu.Is_sound_mute)
		{
			// The picture is drawn after the toggle so it covers the style background and shows
			// the current state.
			GUI.DrawTexture(this.SoundRect, this.SoundOffTexture);
		}
		else
		{
			GUI.DrawTexture(this.SoundRect, this.SoundOnTexture);
		}
		if (GUI.Button(this.PlayRect, string.Empty, this.mPlayStyle))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			Application.LoadLevel("levels");
		}
		if (GUI.Button(this.VehicleRect, string.Empty, this.mVehicleStyle))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			Application.LoadLevel("vehicles");
		}
		if (GUI.Button(this.MoreGamesRect, string.Empty, this.mMoreGamesStyle))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			Application.OpenURL("https://play.google.com/store/search?q=mimera");
		}
		if (GUI.Button(this.ShareRect, string.Empty, this.mShareStyle))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
		}
		// The dialog is drawn last so it lies over the menu buttons, which still take clicks
		// beneath it.
		if (this.ISExit)
		{
			this.showExitDialog();
		}
	}

	public virtual void showExitDialog()
	{
		GUI.DrawTexture(this.ExitDialogRect, this.ExitDialogTexture);
		if (GUI.Button(this.NoButtonRect, string.Empty, this.mNoButtonStyle))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			this.ISExit = false;
		}
		if (GUI.Button(this.YesButtonRect, string.Empty, this.mYesButtonStyle))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			// Application.Quit has no effect in the editor.
			Application.Quit();
		}
	}
}
