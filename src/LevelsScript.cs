/*
 * Shows the level-select screen: a background, nine level buttons in a three-by-three grid and a
 * back button, all sized from the screen size read in Start. Saved progress comes from PlayerPrefs
 * into the static highest_level_achieved. Each level after the first is drawn as a locked picture
 * with a lock icon until that value reaches the level number plus one. A click plays the menu
 * click unless MainMenu.Is_sound_mute is set, stores the target build index in level_loading and
 * sets isLoading. OnGUI then swaps the menu for the loading picture and loads that scene. Escape
 * and the back button both return to the main-menu scene.
 */
using System;
using UnityEngine;

[Serializable]
public class LevelsScript : MonoBehaviour
{
	/// <summary>
	/// Screen size in pixels, captured once in Start; every rectangle in OnGUI is a fraction of
	/// these, so a later resize is not picked up.
	/// </summary>
	private int w;

	private int h;

	public GUIStyle mLevelBgStyle;

	/// <summary>
	/// Styles for the nine level buttons; Start fills their normal and hover backgrounds from
	/// Resources, and the same style also draws the locked picture of that level.
	/// </summary>
	public GUIStyle mLevel1Style;

	public GUIStyle mLevel2Style;

	public GUIStyle mLevel3Style;

	public GUIStyle mLevel4Style;

	public GUIStyle mLevel5Style;

	public GUIStyle mLevel6Style;

	public GUIStyle mLevel7Style;

	public GUIStyle mLevel8Style;

	public GUIStyle mLevel9Style;

	public GUIStyle mBackButtonStyle;

	/// <summary>
	/// Lock icon laid over a locked level picture.
	/// </summary>
	public GUIStyle mLockStyle;

	public GUIStyle mLockLevelStyle;

	/// <summary>
	/// Level button size as fractions of the screen width and height, set in the constructor.
	/// </summary>
	private float mLevelWidth;

	private float mLevelHeight;

	private float mLockWidth;

	private float mLockHeight;

	/// <summary>
	/// Saved progress shared through the class; the button for level N opens once it is at least N
	/// + 1. NonSerialized keeps it out of the scene data.
	/// </summary>
	[NonSerialized]
	public static int highest_level_achieved;

	public AudioSource mAudioSource;

	private AudioClip mAudioClip;

	public Texture LoadingTexture;

	/// <summary>
	/// Set by a level click; while true, OnGUI draws only the loading picture and calls
	/// showLoading.
	/// </summary>
	private bool isLoading;

	/// <summary>
	/// Build index of the scene to load, always the level number plus one: level 1 gives 2, level 9
	/// gives 10.
	/// </summary>
	private int level_loading;

	public LevelsScript()
	{
		// A level button takes 16% by 15% of the screen and the lock icon 6% by 6%; on 1280x720 a
		// level button is 204.8 by 108 pixels.
		this.mLevelWidth = 0.16f;
		this.mLevelHeight = 0.15f;
		this.mLockWidth = 0.06f;
		this.mLockHeight = 0.06f;
	}

	public virtual void Start()
	{
		this.w = Screen.width;
		this.h = Screen.height;
		// Each time the scene opens it starts on the menu, not on the loading picture.
		this.isLoading = false;
		this.mLevelBgStyle.normal.background = Resources.Load<Texture2D>("levels-bg");
		this.mLevel1Style.normal.background = Resources.Load<Texture2D>("level1-button-normal");
		this.mLevel1Style.hover.background = Resources.Load<Texture2D>("level1_btn_hover");
		this.mLevel2Style.normal.background = Resources.Load<Texture2D>("level2-button-normal");
		this.mLevel2Style.hover.background = Resources.Load<Texture2D>("level2_btn_hover");
		this.mLevel3Style.normal.background = Resources.Load<Texture2D>("level3-button-normal");
		this.mLevel3Style.hover.background = Resources.Load<Texture2D>("level3_btn_hover");
		this.mLevel4Style.normal.background = Resources.Load<Texture2D>("level4-button-normal");
		this.mLevel4Style.hover.background = Resources.Load<Texture2D>("level4_btn_hover");
		this.mLevel5Style.normal.background = Resources.Load<Texture2D>("level5-button-normal");
		this.mLevel5Style.hover.background = Resources.Load<Texture2D>("level5_btn_hover");
		this.mLevel6Style.normal.background = Resources.Load<Texture2D>("level6-button-normal");
		this.mLevel6Style.hover.background = Resources.Load<Texture2D>("level6_btn_hover");
		this.mLevel7Style.normal.background = Resources.Load<Texture2D>("level7-button-normal");
		this.mLevel7Style.hover.background = Resources.Load<Texture2D>("level7_btn_hover");
		this.mLevel8Style.normal.background = Resources.Load<Texture2D>("level8-button-normal");
		this.mLevel8Style.hover.background = Resources.Load<Texture2D>("level8_btn_hover");
		this.mLevel9Style.normal.background = Resources.Load<Texture2D>("level9-button-normal");
		this.mLevel9Style.hover.background = Resources.Load<Texture2D>("level9_btn_hover");
		this.mLockLevelStyle.normal.background = Resources.Load<Texture2D>("lock-level");
		this.mLockStyle.normal.background = Resources.Load<Texture2D>("lock");
		this.mBackButtonStyle.normal.background = Resources.Load<Texture2D>("back-btn-normal");
		this.mBackButtonStyle.hover.background = Resources.Load<Texture2D>("back-btn-hover");
		this.LoadingTexture = Resources.Load<Texture>("loading_1");
		// Progress is read here, before the first OnGUI pass, so the lock state is right on the
		// first frame.
		this.getHightestLevel();
		this.mAudioClip = Resources.Load("menu_click") as AudioClip;
		// Takes the AudioSource on this GameObject and replaces any inspector value; without one,
		// the clip assignment below throws.
		this.mAudioSource = this.transform.GetComponent<AudioSource>();
		this.mAudioSource.clip = this.mAudioClip;
	}

	/// <summary>
	/// Reads HighestLevelAchieved from PlayerPrefs, which gives 0 when the key was never saved, so
	/// with 0 or 1 only level 1 is open. A stored 1 is written back unchanged, and the second read
	/// gives the same value as the first.
	/// </summary>
	public virtual void getHightestLevel()
	{
		LevelsScript.highest_level_achieved = PlayerPrefs.GetInt("HighestLevelAchieved");
		if (LevelsScript.highest_level_achieved == 1)
		{
			PlayerPrefs.SetInt("HighestLevelAchieved", 1);
		}
		LevelsScript.highest_level_achieved = PlayerPrefs.GetInt("HighestLevelAchieved");
	}

	public virtual void Update()
	{
		// Escape goes straight to the main menu, even while the loading picture is up.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("main-menu");
		}
	}

	/// <summary>
	/// Lays out three rows with tops at 27%, 46% and 65% of the height and three columns at 19%,
	/// 42% and 65% of the width; on 1280x720, level 1 sits at (243.2, 194.4). Level 1 is always a
	/// live button. For every other level, a failed progress check draws the picture as an inert
	/// box plus a lock icon set 9% right and 8–9% down, and a passing check draws a real button.
	/// Example: progress 5 opens levels 1 to 4, and level 5 stays locked until progress reaches 6.
	/// </summary>
	public virtual void LevelsWithLocks()
	{
		if (GUI.Button(new Rect(this.w * 0.19f, this.h * 0.27f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel1Style))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			// Level 1 loads build index 2.
			this.level_loading = 2;
			this.isLoading = true;
		}
		// Level N opens at saved progress N + 1 and loads scene N + 1; level 2 opens at 3.
		if (LevelsScript.highest_level_achieved < 3)
		{
			GUI.Box(new Rect(this.w * 0.42f, this.h * 0.27f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel2Style);
			GUI.Box(new Rect(this.w * 0.51f, this.h * 0.36f, this.w * this.mLockWidth, this.h * this.mLockWidth), string.Empty, this.mLockStyle);
		}
		else if (GUI.Button(new Rect(this.w * 0.42f, this.h * 0.27f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel2Style))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			if (LevelsScript.highest_level_achieved >= 3)
			{
				this.level_loading = 3;
				this.isLoading = true;
			}
		}
		if (LevelsScript.highest_level_achieved < 4)
		{
			GUI.Box(new Rect(this.w * 0.65f, this.h * 0.27f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel3Style);
			GUI.Box(new Rect(this.w * 0.74f, this.h * 0.36f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
		}
		else if (GUI.Button(new Rect(this.w * 0.65f, this.h * 0.27f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel3Style))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			if (LevelsScript.highest_level_achieved >= 4)
			{
				this.level_loading = 4;
				this.isLoading = true;
			}
		}
		// Level 4 opens at 5.
		if (LevelsScript.highest_level_achieved < 5)
		{
			GUI.Box(new Rect(this.w * 0.19f, this.h * 0.46f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel4Style);
			GUI.Box(new Rect(this.w * 0.28f, this.h * 0.54f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
		}
		else if (GUI.Button(new Rect(this.w * 0.19f, this.h * 0.46f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel4Style))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			if (LevelsScript.highest_level_achieved >= 5)
			{
				this.level_loading = 5;
				this.isLoading = true;
			}
		}
		if (LevelsScript.highest_level_achieved < 6)
		{
			GUI.Box(new Rect(this.w * 0.42f, this.h * 0.46f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel5Style);
			GUI.Box(new Rect(this.w * 0.51f, this.h * 0.54f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
		}
		else if (GUI.Button(new Rect(this.w * 0.42f, this.h * 0.46f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel5Style))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			if (LevelsScript.highest_level_achieved >= 6)
			{
				this.level_loading = 6;
				this.isLoading = true;
			}
		}
		if (LevelsScript.highest_level_achieved < 7)
		{
			GUI.Box(new Rect(this.w * 0.65f, this.h * 0.46f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel6Style);
			GUI.Box(new Rect(this.w * 0.74f, this.h * 0.54f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
		}
		else if (GUI.Button(new Rect(this.w * 0.65f, this.h * 0.46f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel6Style))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			if (LevelsScript.highest_level_achieved >= 7)
			{
				this.level_loading = 7;
				this.isLoading = true;
			}
		}
		// Level 7 opens at 8.
		if (LevelsScript.highest_level_achieved < 8)
		{
			GUI.Box(new Rect(this.w * 0.19f, this.h * 0.65f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel7Style);
			GUI.Box(new Rect(this.w * 0.28f, this.h * 0.74f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
		}
		else if (GUI.Button(new Rect(this.w * 0.19f, this.h * 0.65f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel7Style))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			if (LevelsScript.highest_level_achieved >= 8)
			{
				this.level_loading = 8;
				this.isLoading = true;
			}
		}
		if (LevelsScript.highest_level_achieved < 9)
		{
			GUI.Box(new Rect(this.w * 0.42f, this.h * 0.65f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel8Style);
			GUI.Button(new Rect(this.w * 0.51f, this.h * 0.74f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
		}
		else if (GUI.Button(new Rect(this.w * 0.42f, this.h * 0.65f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel8Style))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			if (LevelsScript.highest_level_achieved >= 9)
			{
				this.level_loading = 9;
				this.isLoading = true;
			}
		}
		// Level 9 opens at 10 and loads scene index 10.
		if (LevelsScript.highest_level_achieved < 10)
		{
			GUI.Box(new Rect(this.w * 0.65f, this.h * 0.65f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel9Style);
			GUI.Button(new Rect(this.w * 0.74f, this.h * 0.74f, this.w * this.mLockWidth, this.h * this.mLockHeight), string.Empty, this.mLockStyle);
		}
		else if (GUI.Button(new Rect(this.w * 0.65f, this.h * 0.65f, this.w * this.mLevelWidth, this.h * this.mLevelHeight), string.Empty, this.mLevel9Style))
		{
			if (!MainMenu.Is_sound_mute)
			{
				this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
			}
			if (LevelsScript.highest_level_achieved >= 10)
			{
				this.level_loading = 10;
				this.isLoading = true;
			}
		}
	}

	/// <summary>
	/// Draws the loading picture at 30% across and 40% down, half the width and 15% of the height,
	/// then requests the scene by build index; the picture shows until the new scene replaces this
	/// one.
	/// </summary>
	public virtual void showLoading()
	{
		GUI.DrawTexture(new Rect(this.w * 0.3f, this.h * 0.4f, this.w * 0.5f, this.h * 0.15f), this.LoadingTexture);
		Application.LoadLevel(this.level_loading);
	}

	public virtual void OnGUI()
	{
		// A level click sets isLoading partway through this pass, but the switch to showLoading
		// waits for the next OnGUI call.
		if (!this.isLoading)
		{
			// The background is drawn first so the grid and the back button appear over it.
			GUI.Box(new Rect(0, 0, this.w, this.h), string.Empty, this.mLevelBgStyle);
			this.LevelsWithLocks();
			if (GUI.Button(new Rect(this.w * 0.15f, this.h * 0.85f, this.w * 0.24f, this.h * 0.16f), string.Empty, this.mBackButtonStyle))
			{
				if (!MainMenu.Is_sound_mute)
				{
					this.mAudioSource.PlayOneShot(this.mAudioClip, 1f);
				}
				// The back button loads the main menu by scene name rather than by index.
				Application.LoadLevel("main-menu");
			}
		}
		else
		{
			this.showLoading();
		}
	}
}
