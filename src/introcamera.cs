/*
 * On first trigger contact, destroys every object tagged DeleteOnTouchdown, activates the camera
 * and player, plays a clip at the player's position, then destroys its own game object.
 */
using UnityEngine;

public class introcamera : MonoBehaviour
{
	public GameObject player;
	public GameObject cam;
	public GUIStyle customStyle;
	private bool guiActive;
	public AudioClip aclip;

	// Use this for initialization
	void Start ()
	{
		guiActive = false;
		Screen.showCursor = false;
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider other)
	{
		guiActive = true;
		GameObject[] objs = GameObject.FindGameObjectsWithTag("DeleteOnTouchdown");
		foreach(GameObject obj in objs){
			Destroy(obj);
		}

		cam.active = true;
		player.active = true;
		AudioSource.PlayClipAtPoint (aclip, player.transform.position);
		Destroy(this.gameObject);
	}

	void OnGUI()
	{
		if (guiActive)
		{
			GUI.backgroundColor = Color.black;
			// The box starts 10 pixels beyond the top-left corner so no edge shows there.
			GUI.Box(new Rect(-10, -10, Screen.width+10, Screen.height+10), string.Empty, customStyle);
		}
	}

}
