/*
 * Per-object local pose that MyTrackableEventHandler1 applies when tracking is lost.
 */
using UnityEngine;

public class TrackObject : MonoBehaviour {

	public float lostPositionX;
	public float lostPositionY;
	public float lostPositionZ;
	public float lostRotationY;
	public float lostScale;
}
