/*
 * Runs a seven-round quiz with two options per round. Start builds one HouseChoice per category
 * from entries 0 and 1, and gives each round a random 0 or 1. OnGUI shows the two options on
 * opposite sides, swapping them when that number is 1. Picking A by button or by SelectOption adds
 * 15 points and activates A's object. choice_index steps through the rounds; after the last one
 * the capped score is shown, then the next level loads.
 */
using UnityEngine;
using System.Collections.Generic;

public class house_builder : MonoBehaviour
{
	/// <summary>
	/// One round: two textures, descriptions and objects for options A and B, plus the pick.
	/// </summary>
	public class HouseChoice
	{
		public GameObject A;
		public GameObject B;
		public Texture2D picA;
		public Texture2D picB;
		public string descA;
		public string descB;
		/// <summary>
		/// 'n' until a pick is made, then 'a' or 'b'; PopInObject reads it.
		/// </summary>
		public char choice;
		
		public HouseChoice(Texture2D _picA, Texture2D _picB, string _descA, string _descB, GameObject _a, GameObject _b)
		{
			picA = _picA;
			picB = _picB;
			descA = _descA;
			descB = _descB;
			A = _a;
			B = _b;
			choice = 'n';
		}

		/// <summary>
		/// Activates only the picked option's object; while choice is still 'n' nothing happens.
		/// </summary>
		public void PopInObject()
		{
			Debug.Log ("Polling in objects");
			if(choice == 'a'){
				A.SetActive(true);
			} else if (choice == 'b') {
				B.SetActive(true);
			}
		}
	}

	public GUISkin fontstyle;


	/// <summary>
	/// Gains 15 for each round where A is picked; seven rounds allow 105, so the end screen caps it
	/// at 100.
	/// </summary>
	public int score;
	/// <summary>
	/// Counts OnGUI calls on the end screen before the next level loads.
	/// </summary>
	private int end_count;

	/// <summary>
	/// Each category needs at least two entries: index 0 is option A, index 1 is option B.
	/// </summary>
	public Texture2D[] windows;
	public string[] windows_desc;
	public GameObject[] windows_objs;
	public Texture2D[] driveway;
	public string[] driveway_desc;
	public GameObject[] driveway_objs;
	public Texture2D[] tree;
	public string[] tree_desc;
	public GameObject[] tree_objs;
	public Texture2D[] energy;
	public string[] energy_desc;
	public GameObject[] energy_objs;
	public Texture2D[] car;
	public string[] car_desc;
	public GameObject[] car_objs;
	public Texture2D[] frontyard;
	public string[] frontyard_desc;
	public GameObject[] frontyard_objs;
	public Texture2D[] plants;
	public string[] plants_desc;
	public GameObject[] plants_objs;

	private List<HouseChoice> choices = new List<HouseChoice>();
	/// <summary>
	/// One random 0 or 1 per round, at the same index as choices; 1 puts A on the right.
	/// </summary>
	private List<int> random_order = new List<int>();
	private int choice_index;
	

	public house_kinect hk;
	public Texture2D mask;

	/// <summary>
	/// Lets another script pick by side: 0 is the left option, any other value the right; calls
	/// after the last round are ignored.
	/// </summary>
	public void SelectOption(int choice)
	{
		if(choice_index >= choices.Count)
		{
			return;
		}

		if(random_order[choice_index]==0)
		{
			if(choice==0)
			{
				score+=15;
				choices[choice_index].choice = 'a';
			}else{
				choices[choice_index].choice = 'b';
			}
		}else{
			if(choice==0)
			{
				choices[choice_index].choice = 'b';
			}else{
				score+=15;
				choices[choice_index].choice = 'a';
			}
		}
		choices[choice_index].PopInObject();

		choice_index++;
	}
	
	// Use this for initialization
	void Start ()
	{
		random_order.Add(Random.Range(0,2));
		choices.Add(new HouseChoice(windows[0],windows[1],windows_desc[0],windows_desc[1],windows_objs[0],windows_objs[1]));
		random_order.Add(Random.Range(0,2));
		choices.Add(new HouseChoice(driveway[0],driveway[1],driveway_desc[0],driveway_desc[1],driveway_objs[0],driveway_objs[1]));
		random_order.Add(Random.Range(0,2));
		choices.Add(new HouseChoice(tree[0],tree[1],tree_desc[0],tree_desc[1],tree_objs[0],tree_objs[1]));
		random_order.Add(Random.Range(0,2));
		choices.Add(new HouseChoice(energy[0],energy[1],energy_desc[0],energy_desc[1],energy_objs[0],energy_objs[1]));
		random_order.Add(Random.Range(0,2));
		choices.Add(new HouseChoice(car[0],car[1],car_desc[0],car_desc[1],car_objs[0],car_objs[1]));
		random_order.Add(Random.Range(0,2));
		choices.Add(new HouseChoice(frontyard[0],frontyard[1],frontyard_desc[0],frontyard_desc[1],frontyard_objs[0],frontyard_objs[1]));
		random_order.Add(Random.Range(0,2));
		choices.Add(new HouseChoice(plants[0],plants[1],plants_desc[0],plants_desc[1],plants_objs[0],plants_objs[1]));
		
	}
	
	// Update is called once per frame
	void Update ()
	{

	}
	
	void OnGUI()
	{
		if(choice_index < choices.Count){
			if(hk && hk.left_timer>0f){
				// The mask shrinks from the top as the timer falls: at 1.5 the rect starts 175 px
				// down and is 175 px tall, covering the lower half of the button; at 3 it covers
				// the whole button.
				GUI.DrawTexture(new Rect(50,Screen.height/2-175+((3f-hk.left_timer)/3f*350f),350,350*( hk.left_timer/3f)), mask);
			}
			if(hk && hk.right_timer>0f){
				GUI.DrawTexture(new Rect(Screen.width-400,Screen.height/2-175+((3f-hk.right_timer)/3f*350f),350,350 * (hk.right_timer/3f)), mask);
			}

			if(random_order[choice_index]==0)
			{
				if(GUI.Button(new Rect(50,Screen.height/2 - 175,350,350),choices[choice_index].picA))
				{
					score+=15;
					choices[choice_index].choice = 'a';
					choices[choice_index].PopInObject();
					
					choice_index++;
					return;
				}
				else if(GUI.Button(new Rect(Screen.width-400,Screen.height/2 - 175,350,350),choices[choice_index].picB))
				{
					choices[choice_index].choice = 'b';
					choices[choice_index].PopInObject();
					
					choice_index++;
					return;
				}
			}else{
				if(GUI.Button(new Rect(Screen.width-400,Screen.height/2 - 175,350,350),choices[choice_index].picA))
				{
					score+=15;
					choices[choice_index].choice = 'a';
					choices[choice_index].PopInObject();
					
					choice_index++;
					return;
				}else if(GUI.Button(new Rect(50,Screen.height/2 - 175,350,350),choices[choice_index].picB))
				{
					choices[choice_index].choice = 'b';
					choices[choice_index].PopInObject();
					
					choice_index++;
					return;
				}
			}
		
		}else{
			if(score>100)
			{
				score = 100;
			}
			GUI.Label(new Rect(Screen.width/2-250,Screen.height/2-100,500,300),"Your score is "+score+"/100!",fontstyle.label);
			if(end_count < 5){
				print (end_count);
				end_count ++;
			}else{
				print (end_count);
				LevelLoader.LevelLoadNext(Application.loadedLevelName);
			}
		}

	}
}
