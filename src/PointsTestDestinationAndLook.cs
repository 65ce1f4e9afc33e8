/*
 * Places a camera at this object's position facing LookPoint on start. After one second it fires
 * the Animator's "StartAnimation" trigger every frame and eases the camera toward this object's
 * position and facing.
 */
using UnityEngine;

public class PointsTestDestinationAndLook : MonoBehaviour 
{
	public Transform LookPoint;
	public Transform MyCamera;
	
	private float startTime;
	
	private void Start()
	{
		startTime = Time.time;
		MyCamera.position = transform.position;
		MyCamera.LookAt(LookPoint.position);
	}
	private void Update()
	{
		if(Time.time > startTime + 1)
		{
			GetComponent<Animator>().SetTrigger("StartAnimation");
			// Frame-rate dependent easing: at 60 fps, 1/60 × 7 ≈ 0.117, so about 12% of the
			// remaining gap closes each frame.
			MyCamera.position = Vector3.Lerp(MyCamera.position, transform.position, Time.deltaTime * 7);
			Quaternion lookRotation = Quaternion.LookRotation(LookPoint.position - MyCamera.position);
			MyCamera.rotation = Quaternion.Lerp(MyCamera.rotation, lookRotation, Time.deltaTime * 3);
		}
	}
}
