/*
 * Holds a text writer, a tracked object and a position; defines no behaviour.
 */
using UnityEngine;
using System.IO;

public class test_data : MonoBehaviour {
	// Defining TextWriter:
	TextWriter tw;
	public GameObject tracked;
	
	Vector3 pos;

}
