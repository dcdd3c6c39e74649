/*
 * Moves an on-screen hand cursor for one of two Kinect players. Before starting, it waits until
 * this player's arm is held out in front and the other player is ready or already started. At the
 * start it scales hand travel to reach the bottom screen corner on this player's side. From then
 * on, each hand movement shifts this object by the scaled difference. A short, time-limited
 * history of hand positions is kept. The instance named "left" checks both cursors against two
 * screen zones and calls hb.SelectOption after a 3-second dwell.
 */
using UnityEngine;
using Rect = UnityEngine.Rect;
using System.Collections.Generic;

public class house_kinect : MonoBehaviour {
	
	public GameObject[] arm = new GameObject[3];
	public GameObject hand;
	public GameObject other;
	public GameObject cam;
	public string selection = string.Empty;
	
	public Texture2D[] buttons;
	public Texture2D hand_icon;
	bool started = false;
	
	public bool ready = false;
	public GameObject selected;
	Rect button = new Rect(50, 50, 200, 100);
	Rect cancel = new Rect(250, 50, 200, 100);
	Rect accept = new Rect(50, 150, 200, 100);
	
	List<state> history = new List<state>();
	public float left_timer;
	public float right_timer;
	float xmultiplier = 1;
	float ymultiplier = 1;
	
	public house_builder hb;
	
	public Vector3 pos;
	
	/// <summary>
	/// A hand position sample stamped with Time.time when it was recorded; the parameterless
	/// constructor leaves time at -1.
	/// </summary>
	public class state {
		public Vector3 pos;
		public float time;
		public state() {
			pos = new Vector3(0,0,0);
			time = -1;
		}
		public state(Vector3 _pos) {
			pos = _pos;
			time = Time.time;
		}
	}

	// Use this for initialization
	void Start () {
			
	}

	void Decay () {
		// i++ and i-- cancel out, so the loop always looks at index 0. It drops the oldest sample
		// while that sample is over 3 seconds old and more than one remains. Since samples are
		// appended in time order, the first recent one ends the loop.
		for (int i=0;i<history.Count;i++, i--) {
			if (history[i].time+3 > Time.time || history.Count == 1) {
				break;	
			}
			history.RemoveAt(i);
		}
	}
	
	void OnGUI() {
		if (!started) {
			GUI.Label(new Rect(100,100,600,100),"Hold both hands out in front to start");
		} else {
			// GUI y runs from the top while WorldToScreenPoint y runs from the bottom, hence
			// Screen.height minus y; the icon is centred on the cursor.
			GUI.Label(new Rect(Camera.main.WorldToScreenPoint(transform.position).x-hand_icon.width/2,Screen.height - Camera.main.WorldToScreenPoint(transform.position).y-hand_icon.height/2, hand_icon.width, hand_icon.height),hand_icon);
		}
	}
	
	void CheckSelect() {
		Vector3 pos1 = Camera.main.WorldToScreenPoint(transform.position);
		Vector3 pos2 = Camera.main.WorldToScreenPoint(other.transform.position);
		
		Rect l = new Rect(50,Screen.height/2-175,350,350);
		Rect r = new Rect(Screen.width-400,Screen.height/2-175,350,350);
		
		if (l.Contains(new Vector3(pos1.x,Screen.height-pos1.y,0)) || l.Contains(new Vector3(pos2.x,pos2.y,0))) {
			left_timer+=Time.deltaTime;	
		} else {
			left_timer = 0;
		}
		if (r.Contains(new Vector3(pos2.x,Screen.height-pos2.y,0)) || r.Contains(new Vector3(pos1.x,pos1.y,0))) {
			right_timer+=Time.deltaTime;	
		} else {
			right_timer = 0;
		}
		
		// A dwell of more than 3 seconds picks that option and clears both timers, so a further
		// pick needs another full 3 seconds.
		if (left_timer > 3) {
			hb.SelectOption(0); left_timer=0; right_timer=0;
		}
		if (right_timer > 3) {
			hb.SelectOption(1); left_timer=0; right_timer=0;
		}
	}
	
	
	
	void Update () {
		pos = arm[2].transform.position;
		
		if (!started) {			
			// The arm length is the sum of its two segments. For example, 0.3 + 0.25 gives dist
			// 0.55, so the hand must lie within 0.275 of the point 0.55 along negative z from
			// arm[0].
			float dist = (arm[0].transform.position-arm[1].transform.position).magnitude + (arm[1].transform.position-arm[2].transform.position).magnitude;
			
			Vector3 target = arm[0].transform.position + new Vector3(0,0,-dist);
			
			if (Vector3.Distance(target,hand.transform.position) < dist/2) {
				ready = true;
			} else {
				ready = false;
			}
			
			house_kinect player2 = other.GetComponent<house_kinect>();
			
			// Start waits for this player's and the other player's ready flag, and the first
			// history sample is taken here so that history is never empty afterwards.
			if (ready && (player2.ready || player2.started)) {
				started = true;
				Debug.Log("started");
				history.Add(new state(hand.transform.position));
				
				// The x multiplier is the horizontal gap to the bottom-left viewport corner (for
				// "left") or the bottom-right corner, divided by dist-1. The y multiplier is the
				// vertical gap divided by dist. Both corners are taken at this object's depth from
				// the camera.
				float z = transform.position.z-Camera.main.transform.position.z;
				Vector3 pos;
				if (name.Contains("left")) {
					pos = Camera.main.ViewportToWorldPoint(new Vector3(0,0,z)); 
					xmultiplier = (transform.position.x-pos.x)/(dist-1);
				} else {
					pos = Camera.main.ViewportToWorldPoint(new Vector3(1,0,z)); 
					xmultiplier = -(transform.position.x-pos.x)/(dist-1);
				}
				
				ymultiplier = -(transform.position.y-pos.y)/(dist);
			}
		} else {
			// A sample is added only when the hand has moved. The cursor is moved by the previous
			// position minus the new one, times the multipliers, so their signs set the direction.
			if (hand.transform.position != history[history.Count-1].pos) {
				history.Add(new state(hand.transform.position));
				Vector3 trans = new Vector3((history[history.Count-2].pos.x-history[history.Count-1].pos.x)*xmultiplier, (history[history.Count-2].pos.y-history[history.Count-1].pos.y)*ymultiplier, 0);
				transform.Translate(trans);
			}
			
			Decay();
			
			if (name.Contains("left")) {
				CheckSelect();
			}
		}
		
	}
}
