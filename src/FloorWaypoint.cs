/*
 * Links waypoints into a chain of next and previous neighbours, with a busy flag that callers set
 * and clear.
 */
using UnityEngine;

public class FloorWaypoint : MonoBehaviour
{
	[SerializeField]
	private FloorWaypoint nextWaypoint;

	[SerializeField]
	private FloorWaypoint previousWaypoint;
  
	private bool isBusy;

	public bool GetBusyStatus()
	{
		return isBusy;
	}

	public void SetBusy()
	{
		isBusy = true;
	}

	public void SetFree()
	{
		isBusy = false;
	}

	public void SetNextWaypoint(FloorWaypoint wp)
	{
		nextWaypoint = wp;
	}

	public void SetPreviousWaypoint(FloorWaypoint wp)
	{
		previousWaypoint = wp;
	}

	public bool isNextWaypointExist()
	{
		return nextWaypoint != null;
	}

	public bool isPreviousWaypointExist()
	{
		return previousWaypoint != null;
	}

	public FloorWaypoint GetNextWaypoint()
	{
		// At either end of the chain the getters fall back to the other neighbour, so a walker at
		// the last waypoint is sent back to the previous one.
		return nextWaypoint!=null? nextWaypoint :previousWaypoint;
	}

	public FloorWaypoint GetPreviousWaypoint()
	{
		return previousWaypoint != null ? previousWaypoint : nextWaypoint;
	}
}
