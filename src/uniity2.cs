/*
 * Initializes Unity Ads in non-test mode on Start; addshow displays an ad whenever it is called.
 */
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public class uniity2 : MonoBehaviour
{
	public bool Addahow;


	public virtual void Start()
	{
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
	}

	public virtual void Update()
	{
	}

	public virtual void addshow()
	{
		Advertisement.Show ();
	}


	public virtual void Main(){}
}
