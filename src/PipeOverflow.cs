/*
 * Grows this object from nothing to ScaleLimit over OverflowLimit seconds at a random yaw. When
 * the time is up it stops the music and loads the next level.
 */
using UnityEngine;

public class PipeOverflow : MonoBehaviour {
	private const float OverflowLimit = 3.0f;
	private const float ScaleLimit = 2.0f;
	private float OverflowTime;

	// Use this for initialization
	void Start () {
		transform.rotation = Quaternion.Euler(new Vector3(0.0f, Random.Range(0.0f, 360.0f), 0.0f));
	}
	
	// Update is called once per frame
	void Update () {
		OverflowTime += Time.deltaTime;

		// Linear growth: after 1.5 s the scale is 2 * 1.5 / 3 = 1.
		float scale = ScaleLimit * (OverflowTime / OverflowLimit);

		transform.localScale = new Vector3(scale, scale, scale);

		if (OverflowTime >= OverflowLimit) {
			var music = FindObjectOfType(typeof(PipeMusic)) as PipeMusic;
			music.Stop();

			LevelLoader.LevelLoadNext("PipeScene");
		}
	}
}
