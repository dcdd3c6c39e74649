using UnityEngine;

/// <summary>
/// Full-screen colour overlay drawn over the scene: set at once, or faded from its current colour
/// to another over some seconds.
/// </summary>
public class CameraFade : MonoBehaviour {
	private Texture2D overlay;
	private Color current = new Color(0, 0, 0, 0);
	private Color from;
	private Color target = new Color(0, 0, 0, 0);
	private float duration;
	private float elapsed;

	void Awake () {
		overlay = new Texture2D(1, 1);
	}

	public void SetScreenOverlayColor (Color color) {
		current = color;
		target = color;
		duration = 0;
	}

	/// <summary>
	/// Asked again for the colour it is already fading to, the fade goes on rather than starting
	/// over, so callers may ask every frame.
	/// </summary>
	public void StartFade (Color color, float seconds) {
		if (color == target && duration > 0) {
			return;
		}
		from = current;
		target = color;
		duration = seconds;
		elapsed = 0;
	}

	void Update () {
		if (duration > 0 && current != target) {
			elapsed += Time.deltaTime;
			current = Color.Lerp(from, target, elapsed / duration);
		}
	}

	void OnGUI () {
		// Lower depth is drawn on top, and the other scripts keep depth 0.
		GUI.depth = -1000;
		if (current.a > 0) {
			GUI.color = current;
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), overlay);
		}
	}
}
