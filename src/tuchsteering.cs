using UnityEngine;

/// <summary>
/// The touch steering wheel of the parking levels. Its state lives in the steering fields of the
/// car's PlayerCar_Script, read from the car when used, since the car's Start may come after this
/// one's.
/// </summary>
[System.Serializable]
public class tuchsteering : MonoBehaviour
{
	bool held;

	// In GUI coordinates, clear of the other controls.
	Rect WheelRect ()
	{
		return new Rect (Screen.width * 0.03f, Screen.height * 0.5f, Screen.height * 0.45f, Screen.height * 0.45f);
	}

	/// <summary>
	/// Dragging round the wheel turns it by the change in the touch's angle, up to maximumAngle
	/// either way; let go, it returns to the centre at wheelFreeSpeed degrees a second. Full lock
	/// gives xAxis 3, a 30 degree wheel angle.
	/// </summary>
	public virtual void Update ()
	{
		PlayerCar_Script car = GetComponent<PlayerCar_Script> ();
		Rect wheel = WheelRect ();
		car.wheelCenter = wheel.center;
		bool touched = false;
		foreach (Touch touch in Input.touches)
		{
			// GUI rects use a top-left origin, so y is flipped from touch space.
			Vector2 v = new Vector2 (touch.position.x, Screen.height - touch.position.y);
			if (!wheel.Contains (v))
				continue;
			touched = true;
			car.touchPosition = v;
			// Clockwise from the top of the wheel.
			float angle = Mathf.Atan2 (v.x - car.wheelCenter.x, car.wheelCenter.y - v.y) * Mathf.Rad2Deg;
			if (held)
				car.wheelAngle = Mathf.Clamp (car.wheelAngle + Mathf.DeltaAngle (car.rotAngle, angle), -car.maximumAngle, car.maximumAngle);
			car.rotAngle = angle;
			break;
		}
		if (!touched)
			car.wheelAngle = Mathf.MoveTowards (car.wheelAngle, 0f, car.wheelFreeSpeed * Time.deltaTime);
		held = touched;
		PlayerCar_Script.xAxis = 3 * car.wheelAngle / car.maximumAngle;
	}

	public virtual void OnGUI ()
	{
		PlayerCar_Script car = GetComponent<PlayerCar_Script> ();
		Matrix4x4 matrix = GUI.matrix;
		GUIUtility.RotateAroundPivot (car.wheelAngle, car.wheelCenter);
		GUI.DrawTexture (WheelRect (), car.steeringTexture);
		GUI.matrix = matrix;
	}
}
