/*
 * Drives the main menu with two Kinect hands. It starts once both arms are stretched forward in
 * the same frame. After that, it moves two world objects, lbig and rbig, by the scaled hand
 * movement and projects them to screen points as cursors. Each menu entry has a dwell timer that
 * runs while either cursor is over it; after 1.5 seconds the entry's scene loads or the
 * application quits. menuscript reads these public timers to draw fill boxes over the buttons.
 */
using UnityEngine;
using Rect = UnityEngine.Rect;

public class menukinect : MonoBehaviour {
	
	public GameObject left_hand;
	public GameObject right_hand;
	public GameObject[] left_arm = new GameObject[3];
	public GameObject[] right_arm = new GameObject[3];
	public GameObject lbig;
	public GameObject rbig;
	public GameObject cam;
	
	public Texture2D hand_icon_left;
	public Texture2D hand_icon_right;
	bool started = false;
		
	public bool ready = false;
	
	/// <summary>
	/// These rects repeat menuscript's button rects before its GUI.matrix. Screen size is read when
	/// the component is created.
	/// </summary>
	Rect start = new Rect(Screen.width-500, Screen.height/2-350, 400, 100);
	Rect mystream = new Rect(Screen.width-500, Screen.height/2-250, 400, 100);
	Rect codex = new Rect(Screen.width-500, Screen.height/2-150, 400, 100);
	Rect info = new Rect(Screen.width-500, Screen.height/2-50, 400, 100);
	Rect credits = new Rect(Screen.width-500, Screen.height/2+50, 400, 100);
	Rect exit = new Rect(Screen.width-500, Screen.height/2+150, 400, 100);
	/// <summary>
	/// Seconds a cursor has stayed on each entry; menuscript draws progress from these values.
	/// </summary>
	public float start_timer;
	public float mystream_timer;
	public float codex_timer;
	public float info_timer;
	public float credits_timer;
	public float exit_timer;
	
	/// <summary>
	/// Scales hand movement to lbig/rbig movement; y's sign is flipped again in Update, so only x
	/// follows the hand's direction.
	/// </summary>
	float xmultiplier = 75;
	float ymultiplier = -75;

	/// <summary>
	/// Screen positions of lbig and rbig, set in CheckSelect and used by OnGUI to place the hand
	/// icons.
	/// </summary>
	Vector3 l = Vector3.zero;
	Vector3 r = Vector3.zero;
	Vector3 last_left = Vector3.zero;
	Vector3 last_right = Vector3.zero;
	
	public Vector3 ltrans;
	public Vector3 rtrans;

	// Use this for initialization
	void Start () {
			
	}
	
	void OnGUI() {
		if (!started) {
			if (!(GameObject.FindObjectOfType(typeof(KinectPointController)) as KinectPointController).Kinect_Disconnected) {
				GUI.Label(new Rect(100,100,600,100),"Kinect: Hold both hands out in front to start");
			}
		} else {
			GUI.Label(new Rect(l.x-hand_icon_left.width/2f,l.y-hand_icon_left.height/2f, hand_icon_left.width, hand_icon_left.height),hand_icon_left);
			GUI.Label(new Rect(r.x-hand_icon_right.width/2f,r.y-hand_icon_right.height/2f, hand_icon_right.width, hand_icon_right.height),hand_icon_right);
		}
	}
	
	void CheckSelect() {
		Vector3 l1 = Camera.mainCamera.WorldToScreenPoint(lbig.transform.position);
		Vector3 r1 = Camera.mainCamera.WorldToScreenPoint(rbig.transform.position);
		
		l = new Vector3(l1.x,l1.y,0);
		r = new Vector3(r1.x,r1.y,0);
		
		// The cursors are drawn at l and r, but menuscript draws the entries through its
		// GUI.matrix, so the points are taken back through that matrix before the rects are tested.
		float scale = Screen.height < 1000 ? Screen.height/1000f : 1f;
		// Example: Screen.height 800 gives scale 0.8. The menu matrix maps y to 0.8*y+160, so a
		// cursor at y 560 maps back to (560-160)/0.8 = 500.
		Matrix4x4 menu = Matrix4x4.TRS(new Vector3(0, scale*200,0), Quaternion.identity, new Vector3(1, scale, 1)).inverse;
		Vector3 lm = menu.MultiplyPoint(l);
		Vector3 rm = menu.MultiplyPoint(r);
		
		// Each timer grows while either cursor is inside its rect and drops to 0 on the first
		// frame when neither is.
		if (start.Contains(lm) || start.Contains(rm)) {
			start_timer+=Time.deltaTime;	
		} else {
			start_timer = 0;
		}
		if (mystream.Contains(lm) || mystream.Contains(rm)) {
			mystream_timer+=Time.deltaTime;	
		} else {
			mystream_timer = 0;
		}
		if (codex.Contains(lm) || codex.Contains(rm)) {
			codex_timer+=Time.deltaTime;	
		} else {
			codex_timer = 0;
		}
		if (info.Contains(lm) || info.Contains(rm)) {
			info_timer+=Time.deltaTime;	
		} else {
			info_timer = 0;
		}
		if (credits.Contains(lm) || credits.Contains(rm)) {
			credits_timer+=Time.deltaTime;	
		} else {
			credits_timer = 0;
		}
		if (exit.Contains(lm) || exit.Contains(rm)) {
			exit_timer+=Time.deltaTime;	
		} else {
			exit_timer = 0;
		}
		
		
		// The 1.5-second limit matches the full box height menuscript draws at a timer of 1.5.
		if (start_timer > 1.5f) {
			Application.LoadLevel("level 1 terrain7"); 
		}
		if (exit_timer > 1.5f) {
			Application.Quit(); 
		}
		if (credits_timer > 1.5f) {
			Application.LoadLevel("credits"); 
		}
		if (info_timer > 1.5f) {
			Application.LoadLevel("infoscene"); 
		}
		if (mystream_timer > 1.5f) {
			Application.LoadLevel("mystream_form"); 
		}
		if (codex_timer > 1.5f) {
			Application.LoadLevel("codex"); 
		}
	}
	
	void Update () {
		if (!started) {
			// dist comes from the left arm only and is reused for the right arm's test. Each hand
			// must lie within dist/2 of the point dist along positive z from arm[0].
			float dist = (left_arm[0].transform.position-left_arm[1].transform.position).magnitude + (left_arm[1].transform.position-left_arm[2].transform.position).magnitude;
			
			Vector3 left_target = left_arm[0].transform.position+new Vector3(0,0,dist);
			
    		if (Vector3.Distance(left_target,left_arm[2].transform.position) < dist/2) {
				ready = true;
			} else {
				ready = false;
			}

			Vector3 right_target = right_arm[0].transform.position+new Vector3(0,0,dist);
			// started needs both arms out in the same frame. The last positions are refreshed
			// whenever the right arm is out, so the first delta starts from where the hands were
			// at start.
			if (Vector3.Distance(right_target,right_arm[2].transform.position) < dist/2) {
				if (ready)
					started = true;
				last_left = left_hand.transform.position;
				last_right = right_hand.transform.position;
			}
			}  else {
			// The two negations make this new minus old position, times 75 in x and -75 in y. For
			// example, a hand rising 0.01 moves lbig by -0.75 in y.
			ltrans = new Vector3((last_left.x-left_hand.transform.position.x)*-xmultiplier,(last_left.y-left_hand.transform.position.y)*-ymultiplier, 0);
			lbig.transform.Translate(ltrans);
			last_left = left_hand.transform.position;
			
			rtrans = new Vector3((last_right.x-right_hand.transform.position.x)*-xmultiplier,(last_right.y-right_hand.transform.position.y)*-ymultiplier, 0);
			rbig.transform.Translate(rtrans);
			last_right = right_hand.transform.position;

			CheckSelect();
		}

	}
}
