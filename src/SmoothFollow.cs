using System;
using UnityEngine;

// Follow a target position and rotation using linear interpolation.
[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
  public Transform target;
  public float distance = 10f;
  public float height = 5f;
  public float heightDamping = 2f;
  public float rotationDamping = 3f;
  public int wantedRotationAngle;
  public int wantedHeight;
  public float currentRotationAngle;
  public float currentHeight;
  [HideInInspector]
  public static int vehicle_index;
  public Transform[] mVehicles;

  public virtual void Start()
  {
    selectVehicle();
  }

  /// <summary>
  /// Shows only the vehicle at vehicle_index and makes it the target; mVehicles needs at least five
  /// entries.
  /// </summary>
  public virtual void selectVehicle()
  {
    for (int index = 0; index < 5; index++)
    {
      if (vehicle_index == index)
      {
        mVehicles[index].gameObject.SetActive(true);
        mVehicles[index].GetComponent<PlayerCar_Script>().enabled = true;
        target = mVehicles[index];
      }
      else
      {
        mVehicles[index].gameObject.SetActive(false);
      }
    }
  }
  //update camera position etc
  public virtual void LateUpdate()
  {
    // With no target the camera stays where it is.
    if (!target)
      return;
    //rotational angle of x axis
    wantedRotationAngle = (int)target.eulerAngles.y;
    wantedHeight = (int)(target.position.y + height);

    currentRotationAngle = transform.eulerAngles.y;
    currentHeight = transform.position.y;

    // Damp the rotation around the y-axis
    currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

    // Damp the height
    currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
    // Set the rotation and position of the camera
    Quaternion currentRotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
    //set to zero position
    transform.position = target.position;
    //set distance from target
    transform.position = transform.position - ((currentRotation * Vector3.forward) * distance);
    Vector3 v = transform.position;
    v.y = currentHeight;
    transform.position = v;
    transform.LookAt(target);
  }
}
