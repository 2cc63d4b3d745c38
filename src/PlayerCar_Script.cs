/*
 * Drives a player vehicle on wheel colliders and runs its parking level. Each frame Update checks
 * whether the car is inside the parking area, derives engine RPM from the front wheels, shifts
 * gears, and sets engine pitch, motor torque, brakes and steering from shared static inputs. It
 * also keeps one TouchTracker per active finger. OnGUI draws the countdown and driving buttons
 * during play, and otherwise the pause, failed or completed dialog, which freezes time while its
 * flag stays set. A trigger hit or an expired countdown sets IsCrashed, reaching the parking area
 * sets IS_Level_Completed and saves progress, and Escape toggles pause.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Advertisements;

[Serializable]
public class PlayerCar_Script : MonoBehaviour
{
  public WheelCollider FrontLeftWheel;
  public WheelCollider FrontRightWheel;
  /// <summary>
  /// Indexed by CurrentGear; it multiplies wheel rpm into engine rpm and divides engine torque, so
  /// a larger ratio gives more rpm and less wheel torque. It must be non-empty, and CurrentGear
  /// must stay within it, or Update throws.
  /// </summary>
  public float[] GearRatio;
  public int CurrentGear = 0;
  public float EngineTorque = 100f;
  public float MaxEngineRPM = 3000f;
  public float MinEngineRPM = 1000f;
  /// <summary>
  /// Recomputed each Update as the mean front-wheel rpm times the current ratio; e.g. wheels at 400
  /// and 600 rpm with ratio 3 give 1500.
  /// </summary>
  private float EngineRPM;
  public GameObject ComputerCar1;
  public GameObject ComputerCar2;
  public GameObject computerCarPrefab;
  /// <summary>
  /// Absolute deadline in Time.time seconds, set by adjustTimeWithLevels; ParkTimer shows the time
  /// left and ends the level when it runs out.
  /// </summary>
  private float timer;
  public int carCreationInterval = 5;
  public int carCreatedLastTime = 0;
  /// <summary>
  /// Build index of the scene being played, used for the Next button and for saved progress.
  /// </summary>
  [HideInInspector]
  public static int mCurrentLevel;
  private int h;
  private int w;
  private float SpeedUpperLimitFac = 1f;
  private float DeltaSpeed = 0.001f;
  private float DownArrowValue = 1f;
  private float DownArrowVelocity = 57f;
  public float yAxis;
  /// <summary>
  /// Steering input shared through a static; both front wheels turn 10 degrees per unit.
  /// </summary>
  [HideInInspector]
  public static float xAxis;
  public float maximumAngle = 500f;
  public float wheelTempAngle = 0f;
  public float wheelFreeSpeed = 300f;
  public float wheelAngle = 0f;
  public float rotAngle = 0f;
  private int highest_level_achieved;
  public Vector2 pos = new Vector2(0f, 0f);
  public Vector2 pivot = new Vector2(0f, 0f);
  public Vector2 deltaPivot = Vector2.zero;
  public Vector2 touchPosition = new Vector2(0f, 0f);
  public Vector2 wheelCenter = new Vector2(0f, 0f);
  /// <summary>
  /// These three flags decide whether OnGUI shows driving controls or a dialog, and which dialog it
  /// shows.
  /// </summary>
  private bool IsPaused;
  private bool IsCrashed;
  public bool ForwardButtonPressed;
  public bool BackwardButtonPressed;
  public bool is_race;

  //TouchTrakers
  public ArrayList trackers = new ArrayList();
  /// <summary>
  /// Maps a touch fingerId to its TouchTracker in trackers; ended entries are set to null, not
  /// removed.
  /// </summary>
  public Hashtable trackerLookup = new Hashtable();
  // IGUI interactors.
  public Rect tglbtnParkingRect;
  public Rect btnBrakeRect;
  public Rect btnForwardRect;
  public Rect btnBackwardRect;

  //CameraViews currentView
  private CameraViews CurrentView = CameraViews.Normal;

  //GUI Styles
  public GUIStyle mParkTimerStyle;
  public GUIStyle CameraStyle;
  public GUIStyle PauseStyle;
  public GUIStyle ResumeStyle;
  public GUIStyle RestartStyle;
  public GUIStyle MainMenuStyle;
  public GUIStyle LevelsStyle;
  public GUIStyle Vehicles_Style;
  public GUIStyle NextStyle;

  //GUI Rectangles
  private Rect PauseDialogRect;
  private Rect LevelFailedDialogRect;
  private Rect MainMenuRect;
  private Rect CameraRect;
  private Rect PauseRect;
  private Rect ResumeRect;
  private Rect RestartRect;
  private Rect VehiclesRect;

  // GUI textures.
  public Texture2D PauseDialogTexture;
  public Texture2D LevelFailedDialogTexture;
  public Texture2D LevelCompletedDialogTexture;
  public Texture2D steeringTexture;
  public Texture ParkingToggleBtn;
  public Texture ReverseToggleBtn;

  //Parking zone
  private GameObject mParkArea;

  //level complete or fail
  private bool IS_Level_Completed;
  private bool IsTimeEnd;

  //death ads display check
  private bool isDeathAds = true;
  //GUI buttons pressed
  [HideInInspector]
  public static bool BrakeButtonPressed;
  /// <summary>
  /// Only chooses which toggle texture OnGUI draws here.
  /// </summary>
  [NonSerialized]
  public static bool isParkingGear = true;

  //audio clips and sources
  public AudioSource mAudioSource;
  private AudioClip mRaceAudioClip;
  private AudioClip mCrashAudioClip;

  // GUI racing button texture.
  public Texture ForwardButtonNormalText;
  public Texture ForwardButtonActiveText;
  public Texture BrakeButtonNormalText;
  public Texture BrakeButtonActiveText;
  /// <summary>
  /// Scales motor torque linearly each frame, so 0 gives no drive force.
  /// </summary>
  [HideInInspector]
  public static float throttle = 0f;
  /// <summary>
  /// One-shot flag so only one ad shows per dialog opening; it is cleared after showing and set
  /// again only by Resume.
  /// </summary>
  public bool addshow = true;
  /// <summary>
  /// Applied unchanged to both front wheels every frame.
  /// </summary>
  [HideInInspector]
  public static float brakeTorque = 0f;
  private bool doWindow0;

  public void Start()
  {
    addshow = true;
    // Starts the ad SDK and prefetches an interstitial so OnGUI can show it later without waiting.
    HeyzapAds.start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
    HZInterstitialAd.fetch(string.Empty);
    Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID", false);

    // Screen size is cached once, and every rectangle below is a fraction of it; e.g. on 1920x1080
    // the forward button sits at (1555.2, 766.8) and measures 268.8x280.8.
    h = Screen.height;
    w = Screen.width;

    mCurrentLevel = Application.loadedLevel;

    //initially set to normal behaviour and variables
    Time.timeScale = 1;
    IsPaused = false;
    IsCrashed = false;
    IS_Level_Completed = false;
    IsTimeEnd = false;

    //Call to adjust timer with levels
    adjustTimeWithLevels();

    //initially camera view is set to default(normal)
    CurrentView = CameraViews.Normal;
    CameraStyle.normal.background = Resources.Load<Texture2D>("camera-hover");
    CameraStyle.hover.background = Resources.Load<Texture2D>("camera-normal");

    //texture loading
    PauseDialogTexture = Resources.Load<Texture2D>("paused_dialougbox");
    LevelFailedDialogTexture = Resources.Load<Texture2D>("level-failed-dialog");
    LevelCompletedDialogTexture = Resources.Load<Texture2D>("level_completed_dialougbox");
    steeringTexture = Resources.Load<Texture2D>("Steering");
    BrakeButtonNormalText = Resources.Load<Texture2D>("brakes-off");
    BrakeButtonActiveText = Resources.Load<Texture2D>("brakes-on");
    ForwardButtonNormalText = Resources.Load<Texture2D>("race-off");
    ForwardButtonActiveText = Resources.Load<Texture2D>("race-on");
    ParkingToggleBtn = Resources.Load<Texture2D>("parking");
    ReverseToggleBtn = Resources.Load<Texture2D>("reverse");

    //GUIStyle initializing
    PauseStyle.normal.background = Resources.Load<Texture2D>("pause-btn-normal");
    PauseStyle.hover.background = Resources.Load<Texture2D>("pause-btn-hover");
    ResumeStyle.normal.background = Resources.Load<Texture2D>("resume-btn-normal");
    ResumeStyle.hover.background = Resources.Load<Texture2D>("resume-btn-hover");
    RestartStyle.normal.background = Resources.Load<Texture2D>("restart-btn-normal");
    RestartStyle.hover.background = Resources.Load<Texture2D>("restart-btn-hover");
    LevelsStyle.normal.background = Resources.Load<Texture2D>("menu-btn-normal");
    LevelsStyle.hover.background = Resources.Load<Texture2D>("menu-btn-hover");
    MainMenuStyle.normal.background = Resources.Load<Texture2D>("menu-btn-normal");
    MainMenuStyle.hover.background = Resources.Load<Texture2D>("menu-btn-hover");
    Vehicles_Style.normal.background = Resources.Load<Texture2D>("vehicle-btn-normal");
    Vehicles_Style.hover.background = Resources.Load<Texture2D>("vehicle-btn-hover");
    NextStyle.normal.background = Resources.Load<Texture2D>("next_btn_hover");
    NextStyle.hover.background = Resources.Load<Texture2D>("next_btn_hover");

    //GUIRectangles
    btnForwardRect = new Rect(w * 0.81f, h * 0.71f, w * 0.14f, h * 0.26f);
    PauseDialogRect = new Rect(w * 0.15f, h * 0.12f, w * 0.7f, h * 0.8f);
    LevelFailedDialogRect = new Rect(w * 0.15f, h * 0.12f, w * 0.7f, h * 0.8f);
    CameraRect = new Rect(w * 0.88f, h * 0.02f, w * 0.1f, h * 0.1f);
    PauseRect = new Rect(w * 0.02f, h * 0.02f, w * 0.14f, h * 0.1f);
    ResumeRect = new Rect(w * 0.38f, h * 0.395f, w * 0.24f, h * 0.16f);
    RestartRect = new Rect(w * 0.38f, h * 0.53f, w * 0.24f, h * 0.16f);
    MainMenuRect = new Rect(w * 0.38f, h * 0.67f, w * 0.24f, h * 0.16f);
    VehiclesRect = new Rect(w * 0.38f, h * 0.67f, w * 0.24f, h * 0.16f);
    btnBackwardRect = new Rect(0.62f * w, 0.84f * h, 0.14f * w, 0.1f * h);
    tglbtnParkingRect = new Rect(0.83f * w, 0.44f * h, 0.18f * w, 0.25f * h);
    btnBrakeRect = new Rect(w * 0.61f, h * 0.79f, w * 0.21f, h * 0.21f);

    //GUI Styles
    mParkTimerStyle.fontSize = 30;
    mParkTimerStyle.fontStyle = FontStyle.Bold;
    mParkTimerStyle.normal.textColor = Color.yellow;
    mParkTimerStyle.alignment = TextAnchor.MiddleCenter;

    //adjust camera
    GameObject.Find("Main Camera").transform.parent = transform;

    //get parking area
    mParkArea = GameObject.Find("parkarea").gameObject;

    //Alter Center of Masses
    float bulldozerCenterY;
    Vector3 CoM;
    float truckCenterY;
    Vector3 CoM_B;
    float defaultCenterY;
    Vector3 CoM_C;
    // Sets only the y of the rigidbody's local centre of mass, chosen by object name: -3.5 for
    // DosserTruck and -0.5 for the bulldozer and any other vehicle; x and z are kept.
    if (transform.gameObject.name.Equals("Model_Misc_Bulldozer"))
    {
      bulldozerCenterY = -0.5f;
      CoM = rigidbody.centerOfMass;
      CoM.y = bulldozerCenterY;
      rigidbody.centerOfMass = CoM;
    }
    else if (transform.gameObject.name.Equals("DosserTruck"))
    {
      truckCenterY = -3.5f;
      CoM_B = rigidbody.centerOfMass;
      CoM_B.y = truckCenterY;
      rigidbody.centerOfMass = CoM_B;
    }
    else
    {
      defaultCenterY = -0.5f;
      CoM_C = rigidbody.centerOfMass;
      CoM_C.y = defaultCenterY;
      rigidbody.centerOfMass = CoM_C;
    }

    //set audio clips
    mCrashAudioClip = Resources.Load<AudioClip>("crash");

    //Set default audio
    if (false == MainMenu.Is_sound_mute)
    {
      // Only configures looping and volume when sound is not muted; nothing is played here.
      mAudioSource.loop = true;
      mAudioSource.volume = 1f;
    }
  }

  // Set timer
  public virtual void adjustTimeWithLevels()
  {
    // Sets the deadline by scene index: 1 and 2 get 120 s, 3 gets 150, 4 gets 180, 5 gets 210 and
    // 6 gets 240. E.g. scene 4 loaded at Time.time 3 gives timer 183. Other indices leave timer at
    // 0 on a fresh component, which ParkTimer reads as time already up.
    int levelSelect = Application.loadedLevel;
    switch (levelSelect)
    {
      case 1:
        {
          timer = Time.time + 120f;
          return;
        }
      case 2:
        {
          timer = Time.time + 120f;
          return;
        }
      case 3:
        {
          timer = Time.time + 150f;
          return;
        }
      case 4:
        {
          timer = Time.time + 180f;
          return;
        }
      case 5:
        {
          timer = Time.time + 210f;
          return;
        }
      case 6:
        {
          timer = Time.time + 240f;
          return;
        }
      default:
        {
          return;
        }
    }
  }

  //main update function
  public void Update()
  {
    //check position at every frame
    if (!IS_Level_Completed)
    {
      // Skipped once complete, so progress is not saved again on every frame.
      checkCarParkAtPosition();
    }

    // Drag grows with speed; e.g. 25 m/s gives drag 0.5.
    rigidbody.drag = (rigidbody.velocity.magnitude / 50);

    EngineRPM = (((FrontLeftWheel.rpm + FrontRightWheel.rpm) / 2) * GearRatio[CurrentGear]);

    // Runs after EngineRPM is computed and may change CurrentGear, so the torque below already
    // uses the new gear.
    ShiftGears();

    // Pitch rises from 1 with engine load; e.g. 1500 rpm against a maximum of 3000 gives 1.5.
    // Values above 2 are clamped to 2.
    audio.pitch = Mathf.Abs(EngineRPM / MaxEngineRPM) + 1f;

    if (audio.pitch <= 2f)
    {
    }
    else
    {
      audio.pitch = 2f;
    }

    // E.g. EngineTorque 100, ratio 2 and throttle 1 give 50 on each front wheel.
    FrontLeftWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * throttle;
    FrontRightWheel.motorTorque = (EngineTorque / GearRatio[CurrentGear]) * throttle;

    // Check braking status.
    FrontLeftWheel.brakeTorque = brakeTorque;
    FrontRightWheel.brakeTorque = brakeTorque;

    FrontLeftWheel.steerAngle = 10 * xAxis;
    FrontRightWheel.steerAngle = 10 * xAxis;

    //Using touches
    foreach (TouchTracker tracker in trackers)
    {
      // Trackers are cleaned before this frame's touches are applied, so one that receives no
      // touch can be told apart below.
      tracker.Clean();
    }
    // Set tracking controls for each touch.
    foreach (Touch touch in Input.touches)
    {

      TouchTracker tracker2;

      // A null entry, left by EndTracking, makes a reused finger id start a fresh tracker.
      tracker2 = (trackerLookup[touch.fingerId] as TouchTracker);
      if (tracker2 != null)
      {
        tracker2.Update(touch);
      }
      else
      {

        // New touch; begin tracking.
        tracker2 = BeginTracking(touch);

      }
    }
    // Remove inactive touches.
    ArrayList toRemove = new ArrayList();
    // Trackers still not dirty after this frame's pass are collected first and ended in a second
    // loop, because removing from an ArrayList while enumerating it throws.
    foreach (TouchTracker tracker3 in trackers)
    {
      if (!tracker3.isDirty)
      {
        toRemove.Add(tracker3);
      }
    }
    foreach (TouchTracker tracker4 in toRemove)
    {
      EndTracking(tracker4);
    }

    //app back button or escape key handling
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      // Escape also clears the crashed and completed flags, so it closes those dialogs as well as
      // toggling pause.
      IS_Level_Completed = false;
      IsCrashed = false;
      IsPaused = !IsPaused;
      // Open dialogs set the time scale as they draw; one closed here would leave it at 0.
      Time.timeScale = 1;
    }
  }

  /// <summary>
  /// Raises the stored highest level to the finished level's next scene index, capped at 6; a
  /// higher stored value is kept, and a missing key reads as 0.
  /// </summary>
  public virtual void UpdatetHightestLevelAchived()
  {
    highest_level_achieved = PlayerPrefs.GetInt("HighestLevelAchieved");

    if (highest_level_achieved < Math.Min(mCurrentLevel + 1, 6))
    {
      PlayerPrefs.SetInt("HighestLevelAchieved", Math.Min(mCurrentLevel + 1, 6));
    }

    highest_level_achieved = PlayerPrefs.GetInt("HighestLevelAchieved");

    print(("highest_level_achieved   : " + PlayerPrefs.GetInt("HighestLevelAchieved")));
  }

  public virtual void checkCarParkAtPosition()
  {
    // The car counts as parked inside a square of plus or minus 3 world units around the area on x
    // and z, bounds included; y is ignored. E.g. area at (10, 20) and car at (12.5, 17.2)
    // completes the level.
    int parkingPotion = 3;
    bool bX1 = (transform.position.x > (mParkArea.transform.position.x + parkingPotion));
    bool bX2 = (transform.position.x < (mParkArea.transform.position.x - parkingPotion));
    bool bZ1 = (transform.position.z > (mParkArea.transform.position.z + parkingPotion));
    bool bZ2 = (transform.position.z < (mParkArea.transform.position.z - parkingPotion));
    if (!bX1 && !bX2 && !bZ1 && !bZ2)
    {
      print("Level Completed ");
      UpdatetHightestLevelAchived();
      IS_Level_Completed = true;
    }
  }

  public virtual void OnCollisionEnter(Collision col)
  {
    foreach (ContactPoint contact in col.contacts)
    {
      if (contact.otherCollider.tag.Equals("SideCollider"))
      {
      }
    }
  }

  public virtual void ParkTimer()
  {
    // Called from OnGUI, so it can run several times per frame. total is truncated toward zero;
    // e.g. 125.7 s left gives total 125, minutes 2, seconds 5, shown as "2:05".
    int total = (int)(timer - Time.time);
    float minutes = Mathf.Floor(total / 60);
    int seconds = total % 60;

    // make time string nicely formatted
    // works with any maximum time
    if (seconds < 10)
    {
      GUI.Box(new Rect(w * 0.01f, h * 0.1f, w * 0.14f, h * 0.1f), minutes + ":" + "0" + seconds, mParkTimerStyle);
    }
    else
    {
      GUI.Box(new Rect(w * 0.01f, h * 0.1f, w * 0.14f, h * 0.1f), minutes + ":" + seconds, mParkTimerStyle);
    }

    // Also true once the remainder goes negative, since integer division and % keep the sign; e.g.
    // -5 gives minutes 0 and seconds -5.
    if (seconds <= 0 && minutes <= 0)
    {
      IsCrashed = true;
    }
  }
  // GUI

  //Main view gui updates
  public virtual void OnGUI()
  {
    // While any dialog flag is set, touch steering is disabled and the driving buttons and
    // countdown are not drawn.
    if (IsCrashed || IsPaused || IS_Level_Completed)
    {
      transform.GetComponent<tuchsteering>().enabled = false;
      if (IsPaused)
      {
        // Pause takes precedence over crash, but the completed dialog is checked on its own and
        // can draw on top of either.
        if (addshow)
        {
          HZInterstitialAd.show(string.Empty);
          addshow = false;
        }
        showPauseDialog();
      }
      else if (IsCrashed)
      {
        if (addshow)
        {
          HZInterstitialAd.show(string.Empty);
          addshow = false;
        }
        showCrashDialog();
      }
      //Level completed
      if (IS_Level_Completed)
      {
        if (addshow)
        {
          Advertisement.Show(string.Empty, null);
          addshow = false;
        }
        showLevelCompletedDialog();
      }
    }
    else
    {
      transform.GetComponent<tuchsteering>().enabled = true;

      ParkTimer();

      if (ForwardButtonPressed)
        GUI.DrawTexture(btnForwardRect, ForwardButtonActiveText);
      else
        GUI.DrawTexture(btnForwardRect, ForwardButtonNormalText);

      if (isParkingGear)
        GUI.DrawTexture(tglbtnParkingRect, ParkingToggleBtn);
      else
        GUI.DrawTexture(tglbtnParkingRect, ReverseToggleBtn);


      if (BrakeButtonPressed)
        GUI.DrawTexture(btnBrakeRect, BrakeButtonActiveText);
      else
        GUI.DrawTexture(btnBrakeRect, BrakeButtonNormalText);

      // Immediate-mode buttons return true only on the event that completes the click.
      if (GUI.Button(CameraRect, "", CameraStyle))
        setCameraView();

      if (GUI.Button(PauseRect, "", PauseStyle))
        IsPaused = true;
    }
  }

  // Function shows Pause View
  public virtual void showPauseDialog()
  {
    GUI.DrawTexture(PauseDialogRect, PauseDialogTexture);
    // The time scale at the end of this method reflects the flag after the buttons ran, so Resume
    // unfreezes time on the same event.
    if (GUI.Button(ResumeRect, "", ResumeStyle))
    {
      IsPaused = false;
      addshow = true;
    }
    if (GUI.Button(RestartRect, "", RestartStyle))
    {
      IsPaused = false;
      // Reloading the scene runs Start again, which resets the flags, the timer and the time
      // scale.
      Application.LoadLevel(Application.loadedLevelName);
    }
    if (GUI.Button(MainMenuRect, "", MainMenuStyle))
    {
      IsPaused = false;
      Application.LoadLevel("main-menu");
    }
    if (IsPaused)
    {
      Time.timeScale = 0f;
    }
    else
    {
      Time.timeScale = 1f;
    }
  }

  //Function shows crash dialog
  public virtual void showCrashDialog()
  {
    GUI.DrawTexture(LevelFailedDialogRect, LevelFailedDialogTexture);
    if (GUI.Button(new Rect(w * 0.38f, h * 0.395f, w * 0.24f, h * 0.16f), "", RestartStyle))
    {
      IsCrashed = false;
      Application.LoadLevel(Application.loadedLevelName);
    }
    // Opens the vehicle selection scene by name.
    if (GUI.Button(new Rect(w * 0.38f, h * 0.53f, w * 0.24f, h * 0.16f), "", Vehicles_Style))
    {
      IsCrashed = false;
      Application.LoadLevel("vehicles");
    }
    if (GUI.Button(MainMenuRect, "", MainMenuStyle))
    {
      IsCrashed = false;
      Application.LoadLevel("main-menu");
    }
    if (IsCrashed)
    {
      Time.timeScale = 0f;
    }
    else
    {
      Time.timeScale = 1f;
    }
  }

  //Function shows levels completed dialog
  public virtual void showLevelCompletedDialog()
  {
    // Reuses the failed dialog's rectangle for the completed texture.
    GUI.DrawTexture(LevelFailedDialogRect, LevelCompletedDialogTexture);
    if (GUI.Button(new Rect(w * 0.38f, h * 0.395f, w * 0.24f, h * 0.16f), "", NextStyle))
    {
      // Loads the next build index; no upper bound is applied here.
      Application.LoadLevel(PlayerCar_Script.mCurrentLevel + 1);
    }
    if (GUI.Button(new Rect(w * 0.38f, h * 0.53f, w * 0.24f, h * 0.16f), "", RestartStyle))
    {
      Application.LoadLevel(Application.loadedLevelName);
    }
    if (GUI.Button(MainMenuRect, "", MainMenuStyle))
    {
      Application.LoadLevel("main-menu");
    }
    // None of these buttons clears the flag, so time stays frozen until a scene loads.
    if (IS_Level_Completed)
    {
      Time.timeScale = 0f;
    }
    else
    {
      Time.timeScale = 1f;
    }
  }

  /// <summary>
  /// Cycles Normal to TopView to FrontView and back. The camera was parented to the car in Start,
  /// which is what lets FindChild find it and keeps the fixed views moving with the car.
  /// </summary>
  public virtual void setCameraView()
  {
    if (CurrentView == CameraViews.Normal)
    {
      // Top view starts at the car's pose, pitches 90 degrees down and moves 40 units up and 6
      // forward along the car's axes; SmoothFollow is turned off so it does not pull the camera
      // back.
      transform.FindChild("Main Camera").transform.position = transform.position;
      transform.FindChild("Main Camera").transform.rotation = Quaternion.identity;
      transform.FindChild("Main Camera").transform.rotation = transform.rotation;
      transform.FindChild("Main Camera").transform.Rotate(new Vector3(90f, 0f, 0f));
      transform.FindChild("Main Camera").transform.position = transform.FindChild("Main Camera").transform.position + transform.up * 40f;
      transform.FindChild("Main Camera").transform.position = transform.FindChild("Main Camera").transform.position + transform.forward * 6f;
      CurrentView = CameraViews.TopView;
      transform.FindChild("Main Camera").GetComponent<SmoothFollow>().enabled = false;
    }
    else if (CurrentView == CameraViews.TopView)
    {
      // Front view turns the camera 180 degrees to face the car, pitches it 40 degrees, then moves
      // it 30 units ahead and 26 up.
      transform.FindChild("Main Camera").transform.position = transform.position;
      transform.FindChild("Main Camera").transform.rotation = Quaternion.identity;
      transform.FindChild("Main Camera").transform.rotation = transform.rotation;
      transform.FindChild("Main Camera").transform.Rotate(new Vector3(40f, 180f, 0f));
      transform.FindChild("Main Camera").transform.position = transform.FindChild("Main Camera").transform.position + transform.forward * 30f;
      transform.FindChild("Main Camera").transform.position = transform.FindChild("Main Camera").transform.position + transform.up * 26f;
      CurrentView = CameraViews.FrontView;
    }
    else if (CurrentView == CameraViews.FrontView)
    {
      // Re-enabling SmoothFollow lets its LateUpdate move the camera back behind the car.
      CurrentView = CameraViews.Normal;
      transform.FindChild("Main Camera").GetComponent<SmoothFollow>().enabled = true;
    }
  }

  //Trigger collision functionality
  public virtual void OnTriggerEnter(Collider col)
  {
    // Any trigger the car enters counts as a crash; there is no tag or name check.
    if (false == MainMenu.Is_sound_mute)
    {
      audio.Stop();
      audio.loop = false;
      audio.PlayOneShot(mCrashAudioClip);
    }
    IsCrashed = true;
    print("Crashed");
    print(("Collision " + col.gameObject.name));
  }

  //Shift Gears
  public virtual void ShiftGears()
  {
    // Upshift when EngineRPM reaches the maximum: pick the lowest index whose left-wheel rpm times
    // ratio is under the maximum. E.g. wheel rpm 800, ratios {4.3, 2.5, 1.7} and max 3000: 3440
    // fails and 2000 passes, so gear 1. If no gear fits, the gear is unchanged.
    int AppropriateGear;
    if (!(EngineRPM < MaxEngineRPM))
    {
      AppropriateGear = CurrentGear;
      for (int currentIndex = 0; currentIndex < GearRatio.Length; currentIndex++)
      {
        if ((FrontLeftWheel.rpm * GearRatio[currentIndex]) < MaxEngineRPM)
        {
          AppropriateGear = currentIndex;
          break;
        }
      }
      CurrentGear = AppropriateGear;
    }

    // Downshift when EngineRPM is at or below the minimum: scan from the last gear down for the
    // first product above the minimum. This uses only the left wheel's rpm, not the two-wheel
    // mean.
    if (!(EngineRPM > MinEngineRPM))
    {
      AppropriateGear = CurrentGear;
      for (int currentIndex2 = GearRatio.Length - 1; currentIndex2 >= 0; currentIndex2--)
      {
        if ((FrontLeftWheel.rpm * GearRatio[currentIndex2]) > MinEngineRPM)
        {
          AppropriateGear = currentIndex2;
          break;
        }
      }
      CurrentGear = AppropriateGear;
    }
  }

  // Touch Trackers
  public virtual TouchTracker BeginTracking(Touch touch)
  {
    // The tracker receives this object's PlayerCar_Script and is registered in both collections,
    // so Update can find it by fingerId.
    TouchTracker tracker = new TouchTracker(touch, transform.GetComponent<PlayerCar_Script>());
    trackers.Add(tracker);
    trackerLookup[touch.fingerId] = tracker;
    return tracker;
  }

  public virtual void EndTracking(TouchTracker tracker)
  {
    tracker.End();
    trackers.Remove(tracker);
    // The entry is nulled rather than removed; the `as` lookup in Update then yields null for that
    // finger.
    trackerLookup[tracker.fingerId] = null;
  }
}
