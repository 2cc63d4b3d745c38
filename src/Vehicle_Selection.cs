/*
 * A vehicle selection screen. Update keeps the object aimed at the chosen vehicle while sliding it
 * sideways, which circles it, and Escape returns to "main-menu". OnGUI draws arrows that step the
 * static vehicle_index through 0 to 4 and a back button. It then calls showVehicle, which shows
 * only the chosen vehicle and offers a select button. That button hands the index to SmoothFollow
 * and loads "levels". Clicks make a sound unless MainMenu.Is_sound_mute is set.
 */
using UnityEngine;

[System.Serializable]
public class Vehicle_Selection : MonoBehaviour
{
	public GUIStyle mNextNavStyle, mBackNavStyle, mLockStyle;
	public GUIStyle mBuggyPointsStyle, mTruckPointsStyle, mPointsStyle;
	int w,h;
	[System.NonSerialized]
	public static  int vehicle_index = 0;
	int vehicle_unlock_index = 0;

	public GameObject[] mVehicles;
	public GUIStyle mSelection,mBackButtonStyle;
	public AudioSource mAudioSource;
	AudioClip mAudioClip;

	public virtual void Start ()
	{
		// A timeScale of 0 from an earlier scene would make deltaTime zero and freeze the circling
		// in Update.
		Time.timeScale = 1f;
		h = Screen.height;
		// Read once, so button layout does not follow later screen resizes.
		w = Screen.width;
		
		mNextNavStyle.normal.background = Resources.Load <Texture2D> ("next-btn-normal");
		mNextNavStyle.hover.background = Resources.Load <Texture2D> ("next-btn-hover");
		
		mBackNavStyle.normal.background = Resources.Load <Texture2D> ("left-dir-normal");
		mBackNavStyle.hover.background = Resources.Load <Texture2D> ("left-dir-hover");
		
		mSelection.normal.background = Resources.Load <Texture2D> ("select-normal");
		mSelection.hover.background = Resources.Load <Texture2D> ("select-hover");
		
		mBackButtonStyle.normal.background = Resources.Load <Texture2D> ("back-btn-normal");
		mBackButtonStyle.hover.background = Resources.Load <Texture2D> ("back-btn-hover");



		mAudioClip = Resources.Load ("menu_click") as AudioClip;

		mAudioSource = this.transform.GetComponent<AudioSource> ();
		
		mAudioSource.clip = mAudioClip;
	}
	
	
	public virtual void Update ()
	{
		
		// Looking at the target and then moving along local right keeps the object circling the
		// vehicle at about 2 units per second.
		this.transform.LookAt (mVehicles [vehicle_index].transform);	
		this.transform.Translate (Vector3.right * Time.deltaTime * 2);
		
		if (Input.GetKeyDown (KeyCode.Escape))
			Application.LoadLevel ("main-menu");

	}



	public virtual void showVehicle()
	{
		
		// Expects mVehicles to hold at least five entries, matching the 0 to 4 range the arrows
		// allow.
		for (int i =0; i<5; i++)
		{
			
			if (i == vehicle_index)
			{
				mVehicles [i].SetActive (true);
				vehicle_index = i;
			} 
			else
				mVehicles [i].SetActive (false);
			
			if (GUI.Button (new Rect (w * 0.75f, h * 0.88f, w * 0.2f, h * 0.1f), "", mSelection))
			{
				if (! MainMenu.Is_sound_mute)
					mAudioSource.PlayOneShot (mAudioClip, 1.0F);

				SmoothFollow.vehicle_index = vehicle_index;
				Application.LoadLevel ("levels");
			}	

		}			
		
		
	}
	
	
	public virtual void OnGUI ()
	{


		
		if (GUI.Button (new Rect (w * 0.02f, h  * 0.45f, w * 0.15f, h * 0.15f), "", mBackNavStyle))
		{
			if (! MainMenu.Is_sound_mute)
				mAudioSource.PlayOneShot (mAudioClip, 1.0F);

			// Stops at the first vehicle instead of wrapping.
			if (vehicle_index > 0) {
				vehicle_index--; 	}
		}
		
		if (GUI.Button (new Rect (w * 0.83f, h  * 0.45f, w * 0.15f, h * 0.15f), "", mNextNavStyle))
		{
			if (! MainMenu.Is_sound_mute)
				mAudioSource.PlayOneShot (mAudioClip, 1.0F);
			if (vehicle_index < 4) {
				vehicle_index++;
			}
		}

		if (GUI.Button (new Rect (w * 0.04f, h * 0.87f, w * 0.2f, h * 0.14f), "", mBackButtonStyle)) {
			if (! MainMenu.Is_sound_mute)
				mAudioSource.PlayOneShot (mAudioClip, 1.0F);
			Application.LoadLevel ("main-menu");
		}
		// Must be called from OnGUI because showVehicle draws with GUI.Button.
		showVehicle ();

	}
}
