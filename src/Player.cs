/*
 * Drives the player car through a front and a back WheelCollider and keeps an endless road under
 * it. Each frame Update measures speed, derives engine RPM from the back wheel and the current
 * gear, lets ShiftGears adjust the gear, sets engine pitch, leans the body with the steering,
 * applies input to torque and steering, and writes speed and distance to GameConstants. Start
 * places the road pieces end to end along z. RepeatTrack then moves the piece behind the car to
 * the front, and the onTrack flags mark which piece is current.
 */
using UnityEngine;

[System.Serializable]
public class Player : MonoBehaviour
{
	
	public WheelCollider FrontWheel;
	public WheelCollider BackWheel;
	
	/// <summary>
	/// Indexed by CurrentGear in Update and ShiftGears, so it must be non-empty and CurrentGear
	/// must stay within it; ratios must also be non-zero because motor torque divides by them.
	/// </summary>
	public float[] GearRatio;
	public int CurrentGear ;
	
	private float CurSpeed;
	/// <summary>
	/// Starts at 0 and is only set at the end of Update, so steering uses the previous frame's
	/// limit and the first frame cannot steer.
	/// </summary>
	private int SteerAngle;
	
	public float EngineTorque = 380.0f;
	public float MaxEngineRPM = 3000.0f;
	public float MinEngineRPM = 1000.0f;
	private float EngineRPM = 0.0f;	
	
	//Game Objects
	public GameObject track1;
	public GameObject track2;
	public GameObject track3;
	public GameObject track4;
	public GameObject track5;
	public GameObject track6;
	public GameObject TrackBottomCollider;
	
	/// <summary>
	/// Exactly one flag is true at a time; RepeatTrack hands the true value on to the next piece,
	/// from 1 through 6 and back to 1.
	/// </summary>
	public bool onTrack1=true;
	public bool onTrack2=false;
	public bool onTrack3=false;
	public bool onTrack4=false;
	public bool onTrack5=false;
	public bool onTrack6=false;
	public int trackWidth;
	/// <summary>
	/// Number of pieces the car has crossed; it sets both the crossing threshold and where the next
	/// piece is placed.
	/// </summary>
	public int trackCounter;
	int counter=1;
	
	
	// Use this for initialization
	public virtual void Start ()
	{
		
		//Make the car fall on the ground
		Vector3 centerOfMass = rigidbody.centerOfMass;
		centerOfMass.y = -0.8f ;
		rigidbody.centerOfMass = centerOfMass;
		// The cast truncates, so a collider 49.7 deep gives a trackWidth of 49.
		trackWidth = (int)TrackBottomCollider.collider.bounds.size.z;
		
		//Starting track positions
		
		Vector3 track2Position = track2.transform.position;
		// track1 stays where it was placed and track2 to track5 follow at one to four widths;
		// track6 gets its first position from RepeatTrack.
		track2Position.z = trackWidth;
		track2.transform.position = track2Position;
		Vector3 track3Position = track3.transform.position;
		track3Position.z = 2*trackWidth;
		track3.transform.position = track3Position;
		Vector3 track4Position = track4.transform.position;
		track4Position.z = 3*trackWidth;
		track4.transform.position = track4Position;
		Vector3 track5Position = track5.transform.position;
		track5Position.z = 4*trackWidth;
		track5.transform.position = track5Position;
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		
		// Three times the speed in units per second: the steering limits and the speed meter use it.
		CurSpeed = this.rigidbody.velocity.magnitude * 3;
		GameConstants.PlayerCarSpeed = CurSpeed;
		GameConstants.DistanceCovered = (int)transform.position.z;
		// Drag grows with speed, for example 50 units/s gives a drag of 0.2.
		rigidbody.drag = this.rigidbody.velocity.magnitude / 250;
		
		// Half the back wheel's rpm times the gear ratio: a wheel at 600 rpm in a gear of ratio 4
		// gives 1200.
		EngineRPM = ((BackWheel.rpm/2) * GearRatio[CurrentGear]) ;
		// Runs before torque is applied, so motorTorque below already uses the new gear.
		ShiftGears();
		
		//Setting audio engine pitch
		
		audio.pitch = Mathf.Abs ( EngineRPM / MaxEngineRPM) + 1.0f;
		
		// Pitch stays between 1 and 2; EngineRPM 1500 against a maximum of 3000 gives 1.5.
		if ( audio.pitch > 2.0f )
			audio.pitch = 2.0f; 
		
		//Setting rotation based on SteerAngle
		float tiltAngle = Mathf.LerpAngle (transform.rotation.eulerAngles.z , -FrontWheel.steerAngle*2 , 5 * Time.deltaTime) ;
		var rotation = transform.rotation;
		var eulerAngles = rotation.eulerAngles; eulerAngles.z = tiltAngle ; rotation.eulerAngles = eulerAngles; transform.rotation = rotation;
		
		//Wheel hat Torque bzw motorTorque
		BackWheel.motorTorque = EngineTorque / GearRatio[CurrentGear] * Input.GetAxis("Vertical");
		
		//Wheel hat steerAngle
		FrontWheel.steerAngle =  SteerAngle * Input.GetAxis("Horizontal");
		
		/////Guarenteeing better performance in controls
		
		if(CurSpeed > 30)
			SteerAngle = 7;
		// The tests run in order and the last one that matches wins, so a speed of 80 gives 4.
		if(CurSpeed > 60)
			SteerAngle = 4;
		if(CurSpeed > 100)
			SteerAngle = 2;
		if(CurSpeed > 150)
			SteerAngle = 1;
		
			
		// A speed of exactly 30 matches no test and keeps the previous SteerAngle.
		if(CurSpeed < 30)
			SteerAngle = 10;
		
		RepeatTrack();
	}
	
	
	
	
	
	/// <summary>
	/// Both tests use the EngineRPM computed before the call, so while MinEngineRPM is below
	/// MaxEngineRPM only one branch can run. Upshifting scans from gear 0 for the first gear whose
	/// RPM falls under the maximum. For example, with half wheel rpm 800 and ratios {4,2}, gear 0
	/// gives 3200 and gear 1 gives 1600, so gear 1 is chosen. Downshifting scans from the top gear
	/// for the first gear above the minimum. If no gear fits, the current gear is kept, as happens
	/// with the negative rpm of reversing.
	/// </summary>
	public virtual void ShiftGears()
	{
		int AppropriateGear ;
		
		if(EngineRPM >= MaxEngineRPM)
		{
			AppropriateGear = CurrentGear;
			
			for(int i=0; i<GearRatio.Length ; i++)
			{
				if(BackWheel.rpm/2 * GearRatio[i] < MaxEngineRPM)
				{
					AppropriateGear = i;
					break;
				}
			}
			
			CurrentGear = AppropriateGear ;
		}
		
		
		if(EngineRPM <= MinEngineRPM)
		{
			AppropriateGear = CurrentGear;
			
			for(int j = GearRatio.Length -1 ; j >=0 ; j--)
			{
				if(BackWheel.rpm/2 * GearRatio[j] > MinEngineRPM)
				{
					AppropriateGear = j;
					break;
				}
			}
			
			CurrentGear = AppropriateGear;
		}
	}
	
	/// <summary>
	/// Checked every frame from Update.
	/// </summary>
	public virtual void RepeatTrack()
	{
		if(onTrack1)
		{
			// Integer division makes the margin a tenth of the width: with a width of 50 and a
			// counter of 0, the swap fires at z ≥ 5 and the next one at z ≥ 55.
			if(transform.position.z >= trackCounter*trackWidth+trackWidth/10)
			{
				Vector3 position = track6.transform.position;
				// Places the piece just behind the car five widths past the current one: with a
				// width of 50 and a counter of 0, track6 lands at 250, right after track5 at 200.
				position.z = (trackCounter+4)*trackWidth + trackWidth;
				track6.transform.position = position;
				onTrack1 = false;
				onTrack2 = true;
				onTrack3 = false;
				onTrack4 = false;
				onTrack5 = false;
				onTrack6 = false;
				trackCounter = trackCounter + 1;
				// The return moves at most one piece per frame, even if the car has crossed
				// several thresholds.
				return;
			}
		}
		
		if(onTrack2)
		{
			if(transform.position.z >= trackCounter*trackWidth+trackWidth/10)
			{
				Vector3 position = track1.transform.position;
				position.z = (trackCounter+4)*trackWidth + trackWidth;
				track1.transform.position = position;
				onTrack1 = false;
				onTrack2 = false;
				onTrack3 = true;
				onTrack4 = false;
				onTrack5 = false;
				onTrack6 = false;
				trackCounter = trackCounter + 1;
				return;
			}
		}
		if(onTrack3)
		{
			if(transform.position.z >= trackCounter*trackWidth+trackWidth/10)
			{
				Vector3 position = track2.transform.position;
				position.z = (trackCounter+4)*trackWidth + trackWidth ;
				track2.transform.position = position;
				onTrack1 = false;
				onTrack2 = false;
				onTrack3 = false;
				onTrack4 = true;
				onTrack5 = false;
				onTrack6 = false;
				trackCounter = trackCounter + 1;
				return;
			}
		}
		if(onTrack4)
		{
			if(transform.position.z >= trackCounter*trackWidth+trackWidth/10)
			{
				Vector3 position = track3.transform.position;
				position.z = (trackCounter+4)*trackWidth + trackWidth;
				track3.transform.position = position;
				onTrack1 = false;
				onTrack2 = false;
				onTrack3 = false;
				onTrack4 = false;
				onTrack5 = true;
				onTrack6 = false;
				trackCounter = trackCounter + 1;
				return;
			}
		}
		if(onTrack5)
		{
			if(transform.position.z >= trackCounter*trackWidth+trackWidth/10)
			{
				Vector3 position = track4.transform.position;
				position.z = (trackCounter+4)*trackWidth + trackWidth ;
				track4.transform.position = position;
				onTrack1 = false;
				onTrack2 = false;
				onTrack3 = false;
				onTrack4 = false;
				onTrack5 = false;
				onTrack6 = true;
				trackCounter = trackCounter + 1;
				return;
			}
		}
		if(onTrack6)
		{
			if(transform.position.z >= trackCounter*trackWidth+trackWidth/10)
			{
				Vector3 position = track5.transform.position;
				position.z = (trackCounter+4)*trackWidth + trackWidth ;
				track5.transform.position = position;
				// Passing the sixth piece hands control back to track1, which closes the cycle.
				onTrack1 = true;
				onTrack2 = false;
				onTrack3 = false;
				onTrack4 = false;
				onTrack5 = false;
				onTrack6 = false;
				trackCounter = trackCounter + 1;
				return;
			}
		}
	}
}
