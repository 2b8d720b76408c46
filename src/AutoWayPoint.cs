using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// A waypoint of the scene. Every waypoint registers itself in Awake; the patrolling enemies start
/// from FindClosest and move on through connected, the waypoints this one leads to (set by the
/// scene).
/// </summary>
[Serializable]
public class AutoWayPoint : MonoBehaviour
{
	static private List<AutoWayPoint> waypoints = new List<AutoWayPoint>();
	public List<AutoWayPoint> connected = new List<AutoWayPoint>();
	
	public virtual void Awake()
	{
		waypoints.Add(this);
	}
	
	/// <summary>
	/// The nearest live waypoint, or null when the scene has none. Destroyed ones, also those of
	/// an earlier scene (the list is static), are dropped from the list here.
	/// </summary>
	public static AutoWayPoint FindClosest(Vector3 pos)
	{
		waypoints.RemoveAll(w => w == null);
		
		AutoWayPoint closest = null;
		float closestDistance = float.MaxValue;
		foreach(AutoWayPoint w in waypoints)
		{
			float distance = Vector3.Distance(w.transform.position, pos);
			if(distance < closestDistance)
			{
				closestDistance = distance;
				closest = w;
			}
		}
		return closest;
	}
}
