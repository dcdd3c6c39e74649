using UnityEngine;

public class fishyfishfishyeah : MonoBehaviour {

	private float offset;
	private Vector3 start_pos;

	// Use this for initialization
	void Start () {
		start_pos = transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (offset < -500f)
		{
			transform.position = start_pos;
			offset = 0f;
		}
		else
		{
			// Moves 10 units per second along its own negative z axis.
			transform.Translate(0,0,-Time.deltaTime*10);
			offset -= Time.deltaTime * 5f;
		}
	}
}
