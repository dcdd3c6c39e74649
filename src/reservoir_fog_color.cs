using UnityEngine;

/// <summary>
/// Sets this level's water fog tint and density and turns off droplet buoyancy.
/// </summary>
public class reservoir_fog_color : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		FollowCamera camera = GetComponent<FollowCamera> ();
		camera.colorWater = new Color (0.3f, 0.35f, 0.4f, 0.2f);
		camera.densityWater = 0.01f;
		camera.target.buoyancy = 0;
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
