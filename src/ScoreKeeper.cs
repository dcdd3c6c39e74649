/*
 * Draws an integer score at the top-right of the screen with the immediate-mode GUI, and exposes
 * it through a static property. StaticScore looks up a ScoreKeeper in the scene on each access, or
 * creates a new GameObject carrying one when none exists.
 */
using UnityEngine;

public class ScoreKeeper : MonoBehaviour {

	// Object attributes
	#region Object attributes
	private const float XOffset = 32.0f;
	private const float YOffset = 32.0f;
	private const float Width = 256.0f;
	private const float Height = 64.0f;
	#endregion

	// Object variables
	#region Object variables
	[SerializeField]
	private Font HudFont;
    #endregion
	
	public Font getHudFont()
	{
		return this.HudFont;
	}


	// Public attributes
	#region Public attributes
	public int Score { get; set; }
	#endregion

	// Runtimes
	#region Runtimes
	void Start ()
	{
	}
	
	void Update()
	{
	}

    void OnGUI()
    {
		Font originalHudFont = GUI.skin.font;
		TextAnchor originalTextAnchor = GUI.skin.GetStyle("Label").alignment;

		GUI.skin.GetStyle("Label").alignment = TextAnchor.MiddleRight;
		GUI.skin.font = this.HudFont;
		// The label's right edge sits XOffset from the screen's right side: on a 1024-wide screen
		// x is 1024 - 32 - 256 = 736.
		GUI.Label(new Rect(Screen.width - XOffset - Width, YOffset, Width, Height), Score.ToString());

		// Puts back the shared skin's font and label alignment, so other GUI code draws with its
		// earlier settings.
		GUI.skin.font = originalHudFont;
		GUI.skin.GetStyle("Label").alignment = originalTextAnchor;
    }
	#endregion

	// Variable access
	#region Variable access
	public static int StaticScore
		{
			get { return FindScoreKeeper().Score; }
			set { FindScoreKeeper().Score = value; }
		}

	private static ScoreKeeper FindScoreKeeper()
	{
		ScoreKeeper instance = FindObjectOfType(typeof(ScoreKeeper)) as ScoreKeeper;
		if (instance == null)
		{
			GameObject gameObject = new GameObject("Scorekeeper");
			instance = gameObject.AddComponent<ScoreKeeper>();
		}

		return instance;
	}
	#endregion
}
