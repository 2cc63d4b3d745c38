/*
 * Each frame, keeps a wheel model on its WheelCollider: it is placed at the ground contact or at
 * full suspension drop, turned by the steer angle and the spin, and SlipPrefab is spawned at the
 * contact on strong sideways slip.
 */
using System;
using UnityEngine;

[Serializable]
public class WheelAlignment_Script : MonoBehaviour
{
	public WheelCollider CorrespondingCollider;

	public GameObject SlipPrefab;

	private float RotationValue;

	public WheelAlignment_Script()
	{
	}

	public virtual void Update()
	{
		RaycastHit raycastHit;
		Vector3 vector3 = this.CorrespondingCollider.transform.TransformPoint(this.CorrespondingCollider.center);
		if (Physics.Raycast(vector3, -this.CorrespondingCollider.transform.up, out raycastHit, this.CorrespondingCollider.suspensionDistance + this.CorrespondingCollider.radius))
		{
			this.transform.position = raycastHit.point + (this.CorrespondingCollider.transform.up * this.CorrespondingCollider.radius);
		}
		else
		{
			this.transform.position = vector3 - (this.CorrespondingCollider.transform.up * this.CorrespondingCollider.suspensionDistance);
		}
		this.transform.rotation = this.CorrespondingCollider.transform.rotation * Quaternion.Euler(this.RotationValue, this.CorrespondingCollider.steerAngle, 0f);
		// Multiplying rpm by 6 turns revolutions per minute into degrees per second: 100 rpm adds
		// 600° a second, or 12° in a 0.02 s frame.
		this.RotationValue += this.CorrespondingCollider.rpm * 6f * Time.deltaTime;
		WheelHit wheelHit = new WheelHit();
		this.CorrespondingCollider.GetGroundHit(out wheelHit);
		if (Mathf.Abs(wheelHit.sidewaysSlip) > 2f && SlipPrefab)
		{
			UnityEngine.Object.Instantiate(this.SlipPrefab, wheelHit.point, Quaternion.identity);
		}
	}
}
