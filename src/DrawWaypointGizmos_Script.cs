/*
 * In the editor, draws a sphere of radius 1 at the world position of this object and each active
 * child Transform.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public DrawWaypointGizmos_Script()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Transform));
		int num = 0;
		while (num < componentsInChildren.Length)
		{
			Gizmos.DrawSphere(((Transform)componentsInChildren[num]).position, 1f);
			num++;
		}
	}
}
