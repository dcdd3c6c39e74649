/*
 * Creature pickup. Start chooses a point value and a label from substrings of the GameObject name.
 * Any collider whose name contains "droplet" adds those points to the static score on every
 * trigger entry, and OnGUI then shows the label in the Scorekeeper's HUD font for about 3 seconds.
 */
using UnityEngine;

public class fauna : MonoBehaviour {
	
	private int pv;
	private float popup_counter = 0;
	private string popup = string.Empty;
	private string myName = string.Empty;
	private Font HudFont;
	
	// Use this for initialization
	void Start () {
		int score = ScoreKeeper.StaticScore;
		HudFont = GameObject.Find ("Scorekeeper").GetComponent<ScoreKeeper> ().getHudFont();
		string n = gameObject.name;
		// The first matching substring wins, so the order of these checks matters.
		if( n.Contains("stonefly")){
			pv=10;
			myName = "stonefly nymph";
		}else if(n.Contains("mayfly")){
			pv=10;
			myName = "mayfly";
		}else if(n.Contains("penny")){
			pv=10;
			myName = "water penny larva";
		}else if(n.Contains("dobsonfly")){	
			pv=10;
			myName = "dobsonfly larva";
		}else if(n.Contains("cranefly")){
			pv=8;
			myName = "cranefly";
		}else if(n.Contains("damselfly")){
			pv=6;
			myName = "damselfly";
		}else if(n.Contains("fishfly")){
			pv=6;
			myName = "fishfly larva";
		}else if(n.Contains("leech")){
			pv=2;
			myName = "leech";
		}else if(n.Contains("worm")){
			pv=0;
			myName = "aquatic worm";
		}else if(n.Contains("whirligig")){
			pv=8;
			myName = "whirligig beetle";
		}else if(n.Contains("alderfly")){
			pv=5;
			myName = "alderfly";
		}else if(n.Contains("scud")){
			pv=6;
			myName = "scud";
		}else if(n.Contains("sowbug")){
			pv=2;
			myName = "sowbug";
		}else if(n.Contains("watersnipe")){
			pv=6;
			myName = "watersnipe larva";
		}else if(n.Contains("crayfish")){
			pv=6;
			myName = "crayfish";
		}else if(n.Contains("clam")){
			pv=6;
			myName = "clam";
		}else if(n.Contains("snail")){
			pv=4;
			myName = "snail";
		}else if(n.Contains("pike")){
			pv=5;
			myName = "northern pike";
		}else if(n.Contains("whitefish")){
			pv=9;
			myName = "round whitefish";
		}else if(n.Contains("salmon")){
			pv=6;
			myName = "kokanee salmon";
		}else if(n.Contains("brook")){
			pv=10;
			myName = "brook trout";
		}else if(n.Contains("bass")){
			pv=6;
			myName = "smallmouth bass";
		}else if(n.Contains("fallfish")){
			pv=8;
			myName = "fallfish";
		}else if(n.Contains("rainbow")){
			pv=5;
			myName = "rainbow trout";
		}else if(n.Contains("catfish")){
			pv=2;
			myName = "brown bullhead catfish";
		}else if(n.Contains("shad")){
			pv=3;
			myName = "gizzard shad";
		}else if(n.Contains("perch")){
			pv=7;
			myName = "yellow perch";
		}
		else{
			pv=0;
		}
		// An unmatched name keeps an empty label, so the popup reads " +0".
		myName += " +"+pv;
	}
	void OnTriggerEnter(Collider other){
		if(other.name.Contains("droplet")){
			int score = ScoreKeeper.StaticScore;
			ScoreKeeper.StaticScore = score+pv;
			popup = myName;
		}
	}
	// Update is called once per frame
	void Update () {
		// The timer only runs while a label is showing. A new entry replaces the text without
		// resetting the timer, so the label can disappear sooner.
		if (popup_counter > 3.0f){
			popup_counter =0;
			popup = string.Empty;
		}
		if (popup != string.Empty){
			popup_counter+= Time.deltaTime;
		}
	}
	
	void OnGUI (){
		float x = 32;
		float y = 32;
		float w = 256;
		float h = 100;
		// The shared skin's font and label alignment are saved and restored so that other GUI
		// drawing is unaffected.
		Font font = GUI.skin.font;
		TextAnchor labelAnchor = GUI.skin.GetStyle("Label").alignment;
		GUI.skin.GetStyle("Label").alignment = TextAnchor.UpperRight;
		GUI.skin.font = HudFont;
		GUI.Label(new Rect(x, y, w, h), popup);
		GUI.skin.font = font;
		GUI.skin.GetStyle("Label").alignment = labelAnchor;
		
		
	}
}
