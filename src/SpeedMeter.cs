/*
 * Draws the in-game HUD: a score label from GameConstants.DistanceCovered, a speed dial whose
 * needle turns with GameConstants.PlayerCarSpeed, a life bar whose width follows
 * GameConstants.LifeBarWidth, and a pause button. Start sets LifeBarWidth to the full bar size and
 * lays out each rectangle from the screen size. Pressing pause sets the time scale to 0 and sets
 * isPause. OnGUI then draws the pause menu, whose Resume and Restart buttons set time back to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class SpeedMeter : MonoBehaviour
{
	public Texture2D SpeedMeterTexture;

	public Texture2D Needle;

	public Texture2D LifeBarBg;

	public Texture2D LifeBar;

	public Texture2D PauseButton;

	public GUIStyle PauseMenuBgStyle;

	public GUIStyle ResumeStyle;

	public GUIStyle RestartStyle;

	public GUIStyle MainMenuStyle;

	public Rect PauseMenuRect;

	public Rect groupRect;

	public Rect ResumeButtonPosRect;

	public Rect RestartButtonPosRect;

	public Rect MainMenuButtonPosRect;

	public Rect SpeedMeterPosRect;

	public Rect NeedlePosRect;

	public Rect LifeBarBgPosRect;

	public Rect LifeBarPosRect;

	public Rect ScorePosRect;

	public Rect PauseButtonPosRect;

	public Rect menuPosRec;

	public Rect playPosRec;

	public Rect ratePos;

	public Rect morePos;

	public Rect aboutCPos;

	public Rect exitPos;

	public Rect aboutPos;

	public Rect backPos;

	public bool isPause;

	public SpeedMeter()
	{
	}

	public virtual void Start()
	{
		GameConstants.LifeBarWidth = 0.11f * Screen.width;
		this.SpeedMeterTexture = (Texture2D)Resources.Load("SpeedMeter");
		this.Needle = (Texture2D)Resources.Load("Needle");
		this.LifeBarBg = (Texture2D)Resources.Load("LifeBarBg");
		this.LifeBar = (Texture2D)Resources.Load("LifeBar");
		this.PauseButton = (Texture2D)Resources.Load("PauseButton");
		// Most sizes scale with Screen.width, even heights, so the score box keeps its shape: on
		// 1280x720 it is at (38.4, 21.6) and measures 115.2 by 38.4. The life bar then starts at
		// 38.4 + 1.6 × 115.2 = 222.72 across and 30.72 down and is 140.8 wide. The pause button
		// sits 49.92 below the score box and is 102.4 square.
		this.ScorePosRect = new Rect(0.03f * Screen.width, 0.03f * Screen.height, 0.09f * Screen.width, 0.03f * Screen.width);
		this.SpeedMeterPosRect = new Rect(0.7f * Screen.width, 0.03f * Screen.height, 0.192f * Screen.width, 0.189f * Screen.width);
		// The needle runs from the dial's top edge down to its centre, half the dial's height,
		// with its left edge on the centre line, so it swings about its lower end.
		this.NeedlePosRect = new Rect(this.SpeedMeterPosRect.x + this.SpeedMeterPosRect.width / 2, this.SpeedMeterPosRect.y, 0.015f * Screen.width, this.SpeedMeterPosRect.height / 2);
		this.LifeBarBgPosRect = new Rect(this.ScorePosRect.x + 1.6f * this.ScorePosRect.width, 0.8f * this.ScorePosRect.height, GameConstants.LifeBarWidth, 0.03f * Screen.height);
		this.LifeBarPosRect = new Rect(this.LifeBarBgPosRect.x, this.LifeBarBgPosRect.y, this.LifeBarBgPosRect.width, this.LifeBarBgPosRect.height);
		this.PauseButtonPosRect = new Rect(this.ScorePosRect.x, this.ScorePosRect.y + 1.3f * this.ScorePosRect.height, 0.08f * Screen.width, 0.08f * Screen.width);
		this.PauseMenuBgStyle.normal.background = (Texture2D)Resources.Load("PauseMenuBg");
		this.ResumeStyle.normal.background = (Texture2D)Resources.Load("ResumeButton");
		this.RestartStyle.normal.background = (Texture2D)Resources.Load("RestartButton");
		this.MainMenuStyle.normal.background = (Texture2D)Resources.Load("MainMenuButton");
		// The pause menu and the group both start at the screen's top-left corner; the group clips
		// drawing to 70% of the screen.
		this.PauseMenuRect = new Rect(0, 0, 0.4f * Screen.width, 0.6f * Screen.height);
		this.groupRect = new Rect(0, 0, 0.7f * Screen.width, 0.7f * Screen.height);
		// The pause buttons stand one under another from the menu origin.
		this.ResumeButtonPosRect = new Rect(this.PauseMenuRect.x, this.PauseMenuRect.y, 70, 40);
		this.RestartButtonPosRect = new Rect(this.PauseMenuRect.x, this.PauseMenuRect.y + 50, 70, 40);
		this.MainMenuButtonPosRect = new Rect(this.PauseMenuRect.x, this.PauseMenuRect.y + 100, 70, 40);
	}

	public virtual void OnGUI()
	{
		GUI.Label(this.ScorePosRect, "Score: " + GameConstants.DistanceCovered);
		GUI.DrawTexture(this.SpeedMeterPosRect, this.SpeedMeterTexture);
		GUI.DrawTexture(this.LifeBarBgPosRect, this.LifeBarBg);
		GUI.DrawTexture(this.PauseButtonPosRect, this.PauseButton);
		if (this.isPause)
		{
			this.showGUI();
		}
		// The width is set again on every pass, so any value stored in LifeBarWidth shows at once,
		// and game over empties the bar.
		if (!GameConstants.GameOver)
		{
			this.LifeBarPosRect.width = GameConstants.LifeBarWidth;
		}
		else
		{
			this.LifeBarPosRect.width = 0f;
		}
		GUI.DrawTexture(this.LifeBarPosRect, this.LifeBar, ScaleMode.StretchToFill);
		// The string "PauseButton" is looked up as a style in the current skin. The pause menu
		// shows from the next pass.
		if (GUI.Button(this.PauseButtonPosRect, string.Empty, "PauseButton"))
		{
			Time.timeScale = 0f;
			this.isPause = true;
		}
		// The angle is -144 + 1.25 × speed degrees around the dial centre: speed 0 turns the
		// needle 144° to the left, 115.2 points it straight up and 230.4 turns it 144° to the
		// right. The rotation applies to everything drawn after it in this pass, so the needle is
		// drawn last.
		GUIUtility.RotateAroundPivot(-144f + 1.25f * GameConstants.PlayerCarSpeed, new Vector2(this.SpeedMeterPosRect.center.x, (this.SpeedMeterPosRect.center.y)));
		Matrix4x4 matrix = GUI.matrix;
		GUI.DrawTexture(this.NeedlePosRect, this.Needle);
		GUI.matrix = matrix;
	}

	public virtual void showGUI()
	{
		GUI.BeginGroup(this.groupRect);
		GUI.Box(this.PauseMenuRect, string.Empty, this.PauseMenuBgStyle);
		if (GUI.Button(this.ResumeButtonPosRect, string.Empty, this.ResumeStyle))
		{
			this.isPause = false;
			Time.timeScale = 1f;
		}
		if (GUI.Button(this.RestartButtonPosRect, string.Empty, this.RestartStyle))
		{
			// Nothing in the endless scene resets the time scale, so the restart would stay frozen.
			Time.timeScale = 1f;
			Application.LoadLevel(Application.loadedLevelName);
		}
		if (GUI.Button(this.MainMenuButtonPosRect, string.Empty, this.MainMenuStyle))
		{
			// The time scale stays 0 here; MainMenu.Start sets it back to 1.
			Application.LoadLevel("main-menu");
		}
		GUI.EndGroup();
	}
}
