/*
 * Keyboard steering for the droplet. Each physics step, keys set the axis fields to 1. The axes
 * are combined into forces along the camera's right and forward directions and world up, then all
 * axes are cleared in LateUpdate. Other scripts can set the public axes or call ForceUpdate.
 * Escape quits and F12 loads the next level.
 */
using UnityEngine;

public class DropletMovement : MonoBehaviour
{
	/// <summary>
	/// Axis inputs, nominally 0 or 1. Each opposing pair is subtracted, so left and right together
	/// cancel out.
	/// </summary>
	public float left;
	public float right;
	public float back;
	public float forward = 1f;
	public float up;
	public float down;
	
	
	public bool isKinect;
	
	private float deceleration=1f;
	private float acceleration=2f;
	private float forward_modifier = 50f;
	private float axis_modifier = 20f;
	
	private float StartTime;
	
	// Use this for initialization
	void Start ()
	{
		StartTime = Time.time;
	
	}
	
	public void ForceUpdate () {
		// Uses the same force formula as FixedUpdate. For example, right = 1 with a deltaTime of
		// 0.02 gives a sideways push of 1.8.
		float forwardForce = (forward - back) * Time.deltaTime * 30f;
		float horizontalForce = (right - left) * Time.deltaTime * 90f;
		float verticalForce = (up - down) * Time.deltaTime * 160f;
		
		rigidbody.AddForce(Camera.main.transform.right * horizontalForce);
		rigidbody.AddForce(Vector3.up * verticalForce);
		rigidbody.AddForce(Camera.main.transform.forward * forwardForce);
	}
	
	void FixedUpdate ()
	{
		// Freefall controls
		if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.UpArrow))
			up = 1f;
		if (Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.LeftArrow))
			left = 1f;
		if (Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.DownArrow))
			down = 1f;
		if (Input.GetKey(KeyCode.D) || Input.GetKey(KeyCode.RightArrow))
			right = 1f;

		float forwardForce = (forward - back) * Time.deltaTime * 30f;
		float horizontalForce = (right - left) * Time.deltaTime * 90f;
		float verticalForce = (up - down) * Time.deltaTime * 160f;

		rigidbody.AddForce (Camera.main.transform.right * horizontalForce);
		rigidbody.AddForce (Vector3.up * verticalForce);
		rigidbody.AddForce (Camera.main.transform.forward * forwardForce);
	}
	
	void LateUpdate ()
	{
		// Clears every axis once per rendered frame, including forward's starting 1, so a value
		// set by keys or by a caller only lasts until the end of the current frame.
		up = down = forward = left = back = right = 0;
	}
	
	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
			Application.Quit();
		if(Input.GetKeyDown(KeyCode.F12)) 
			LevelLoader.LevelLoadNext(Application.loadedLevelName);
	}
}
