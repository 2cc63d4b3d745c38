/*
 * Follows one finger, matched by fingerId, and turns it into car controls on PlayerCar_Script.
 * Begin checks where the touch started against the forward, brake and parking-toggle rects.
 * Update, called for each report of the touch, applies throttle, reverse sound and brake torque
 * from the flags Begin set. End releases whatever the finger held. State is shared through
 * PlayerCar_Script statics such as throttle, brakeTorque and isParkingGear.
 */
using UnityEngine;

[System.Serializable]
public class TouchTracker
{

	public int fingerId;
	public Touch touch;
	public bool isDirty;
	public float totalTime;
	public Touch firstTouch;
	Transform cube;
	Camera cameraC;
	public bool gearChanged = false;
	public Transform target;
	public bool moveForward=false, moveBackward = false, brake=false;
	public PlayerCar_Script player ;
	public bool Accelerate;
	public bool isSteering,  steer;
	AudioSource mAudioSource;
	AudioClip mRevurseAudioClip;
	public bool m=true;
	public bool cs=false;

	/// <summary>
	/// Points the Main Camera's AudioSource at the looping "revurse" clip at full volume, then runs
	/// Begin and Update on the first touch so its input acts at once.
	/// </summary>
	public TouchTracker(Touch firstTouch, PlayerCar_Script script)
	{
		//audio
		mAudioSource = GameObject.Find ("Main Camera").transform.GetComponent<AudioSource> ();
		mRevurseAudioClip = Resources.Load ("revurse") as AudioClip;
		mAudioSource.volume=1;
		mAudioSource.loop = true;
		mAudioSource.clip = mRevurseAudioClip;
		//audio

		fingerId = firstTouch.fingerId;
		this.firstTouch = firstTouch; 
		player = script;
		Begin(firstTouch);
		Update(firstTouch);
	}

	public virtual void Begin(Touch touch)
	{
		// Touch y counts from the bottom and GUI rects from the top, so y is flipped: on a screen
		// 800 high, a touch at y 700 becomes 100.
		Vector2 v = new Vector2(touch.position.x, Screen.height - touch.position.y );



		if(player.btnForwardRect.Contains(v))
		{
			player.ForwardButtonPressed = true;
			// The direction is fixed at touch start: isParkingGear true selects forward and false
			// selects backward.
			if(PlayerCar_Script.isParkingGear && player.ForwardButtonPressed)
				moveForward = true;
			else if(!PlayerCar_Script.isParkingGear && player.ForwardButtonPressed)
				moveBackward = true;


		}
		if(player.btnBrakeRect.Contains(v))
		{

			PlayerCar_Script.BrakeButtonPressed = true;
			brake = true;

		}


		// Flips once per new touch; holding the finger does not repeat the flip because only Begin
		// tests this rect.
		if(player.tglbtnParkingRect.Contains(v))
		{
			isSteering = true;

			if(!PlayerCar_Script.isParkingGear)
				PlayerCar_Script.isParkingGear = true;
			else 	
				PlayerCar_Script.isParkingGear = false;


				
		}

	}

	public virtual void Update(Touch touch)
	{
		this.touch = touch;
		Vector2 v = new Vector2(touch.position.x, Screen.height - touch.position.y );

		isDirty = true;


		//forward button control
		if(moveForward)
		{
			// If the toggle changed while the finger is held, the flags swap, and the backward
			// block below runs in the same call and sets throttle to -1.
			if(PlayerCar_Script.isParkingGear)
			{
			
				PlayerCar_Script.throttle = 1;
			}else{
				moveForward=false;
				moveBackward = true;
			}
		}
		
		//backward button control
		if(moveBackward)
		{
			// Swapping from backward to forward happens after the forward block has run, so
			// throttle 1 starts on the next Update.
			if(!PlayerCar_Script.isParkingGear)
			{

				PlayerCar_Script.throttle = -1;
				// Checking isPlaying keeps repeated Updates from restarting the looping clip.
				if(!MainMenu.Is_sound_mute && !mAudioSource.isPlaying)
				mAudioSource.Play();
			}else{
				PlayerCar_Script.isParkingGear = true;
				moveForward=true;
				moveBackward = false;
				if(!MainMenu.Is_sound_mute)
				mAudioSource.Stop();
			}
		}
		//brake button control
		if(brake)
		{
			PlayerCar_Script.brakeTorque = 100;
		}
	}

	public virtual void Clean()
	{
		isDirty = false; 
	}

	/// <summary>
	/// Resets only the controls this finger started; the parking toggle is left as set.
	/// </summary>
	public virtual void End()
	{
		if(moveForward)
		{
			moveForward = false;
			player.ForwardButtonPressed = false;
			PlayerCar_Script.throttle = 0;
		}
		if(moveBackward)
		{

			moveBackward = false;
			
			player.ForwardButtonPressed = false;
			PlayerCar_Script.throttle = 0;
			if(!MainMenu.Is_sound_mute)
			mAudioSource.Stop();
		}
		if(brake)
		{
			brake = false;
			PlayerCar_Script.BrakeButtonPressed = false; 
			PlayerCar_Script.brakeTorque = 0;
		}
	}
	






	[System.Serializable]
	public enum eDirections
	{
		Right,
		Left,
		Down,
		Up
	}
}
