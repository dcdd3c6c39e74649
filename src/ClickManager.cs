using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws every stored ray as a debug line 100 units long each frame.
/// </summary>
public class ClickManager : MonoBehaviour
{
	private List<Ray> rays = new List<Ray>();
	
	void Start()
	{
	}

	void Update()
	{
		foreach (Ray r in rays)
		{
			Debug.DrawLine(r.origin, r.origin + r.direction * 100);
		}
	}
}
