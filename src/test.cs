/*
 * Shows a full-screen box, then loads DemoScene once frame count times the latest delta time
 * exceeds 0.7 seconds.
 */
using UnityEngine;

public class test : MonoBehaviour
{
	public GUIStyle customStyle;
	private int count;
	
	// Use this for initialization
	void Start ()
	{
		count = 0;
	}
	
	void OnGUI()
	{
		GUI.Box(new Rect(-10, -10, Screen.width+10, Screen.height+10), string.Empty, customStyle);

	}

	void Update()
	{
		if(count*Time.deltaTime>.7)
		{
			Application.LoadLevel("DemoScene");
		}else{
			count ++;
		}
	}
}
