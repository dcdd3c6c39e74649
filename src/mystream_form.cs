/*
 * Draws a scrolling questionnaire of eight stream attributes with Unity's immediate-mode GUI and
 * launches the mystream scene from the answers. OnGUI runs on every GUI event, and each
 * SelectionGrid returns the option index the user picked. That index is kept in a private field so
 * the choice persists across calls. The fields start at 0, so the first option of each question is
 * preselected. Pressing Submit copies all eight indices into the static mystream_settings fields
 * before loading the scene, whose mystream component reads them in Awake.
 */
using UnityEngine;

public class mystream_form : MonoBehaviour {
	public GUIStyle bold;
	/// <summary>
	/// Kept as a field so the scroll offset returned by BeginScrollView carries over to the next
	/// OnGUI call.
	/// </summary>
	public Vector2 scrollPosition;
	/// <summary>
	/// Selected option indices; each must follow the index order the corresponding mystream setter
	/// expects.
	/// </summary>
	private int curvature;
	private int waterLevel;
	private int turbidityLevel;
	private int canopyCover;
	private int ripVeg;
	private int substrateSize;
	private int trashLevel;
	private int macroinverts;
	void OnGUI(){
		scrollPosition = GUILayout.BeginScrollView(scrollPosition);
		GUILayout.Label("Channel Condition:", this.bold);
		GUILayout.Label("A curved or sinuous stream allows for diversity of physical habitat - a range of slow to fast moving water and differing depths. The sediment load can be more evenly dispersed through the stream and the general velocity of the water is more conductive to aquatic life. Coarse woody debris and detritus can build up in the bends of the stream,which provide good habitat for juvenile fish and macroinvertebrates.");
		GUILayout.Label("Is your stream straight or curved?");
		// Order matters: index 0 Straight, 1 Somewhat Curved and 2 Curved map to setCurvature's
		// straight, somewhat curvy and curvy layouts.
		string[] chancond = new string[3] {"Straight",
			"Somewhat Curved",
			"Curved"};
		// One column in the toggle style draws a vertical list of toggles, and the returned index
		// replaces the stored one when an option is clicked.
		curvature = GUILayout.SelectionGrid(curvature, chancond, 1, "toggle");
		GUILayout.Space (40);
		GUILayout.Label("Water Level:", this.bold);
		GUILayout.Label("Compared to the height of the edge of the stream channel bank the water level is relatively:");
		string[] waterlevel = new string[3] { "Low", "Medium", "High"
		};
		// Low, Medium and High become river heights of -10, -8 and -6.
		waterLevel = GUILayout.SelectionGrid(waterLevel, waterlevel, 1, "toggle");
		GUILayout.Space (40);
		GUILayout.Label("Turbidity:", this.bold);
		GUILayout.Label ("Turbidity is a measure of the amount of suspended particles in the water. Algae, suspended sediment, and organic matter particles can cloud the water, making it more turbid. The easiest way to think about turbidity is to ask: how clear is the water? The more cloudy or dirty the water, the higher the turbidity. High turbidity levels can have many negative impacts on a creek or river. For example, suspended particles can: \n\t - block sunlight from reaching algae in the water, decreasing photosynthesis.\n\t - absorb heat, raising the temperature of the water. \n\t - clog the gills of fish, making it difficult for them to breathe.\n\t - settle to the bottom and smother fish eggs and insects that live there.\n\t - carry pathogens or pollutants.");
		GUILayout.Label("How turbid is your stream?");
		string[] turblevel = new string[3] { "No Turbidity", 
			"Some Turbidity", 
			"High Turbidity"
		};
		// Index 0 hides both turbidity groups and index 2 shows both.
		turbidityLevel = GUILayout.SelectionGrid(turbidityLevel, turblevel, 1, "toggle");
		GUILayout.Space (40);
		GUILayout.Label("Canopy Cover:", this.bold);
		GUILayout.Label ("Canopy cover is an important factor that highly influences the temperature of the water in a stream. If there is little or no canopy cover, the temperature can raise to levels where dissolved oxygen begins to rapidly decrease and the stream will be unable to support a healthy diversity of aquatic life.");
		GUILayout.Label("If all the leaves were out on the trees, how much canopy cover do you think there is to shade the stream?");
		// Index 0 (0-25%) selects tree25, up to index 3 (76-100%), which selects tree100.
		string[] percentage = new string[4] { "0-25%",
			"26-50%",
			"51-75%",
			"76-100%"
		};
		canopyCover = GUILayout.SelectionGrid(canopyCover, percentage, 1, "toggle");
		GUILayout.Space (40);
		GUILayout.Label("Quality of Riparian Vegetation:");
		GUILayout.Label ("The quality of the riparian zone vegetation is one of the most important elements of a healthy stream ecosystem. If there is little or no vegetation, then there is usually more erosion and consequently more turbidity in a stream system. The lack of riparian zone vegetation can also increase stream temperature (no shading) and decrease the amount of detritus and coarse woody debris that provide habitat for many aquatic organisms.");
		GUILayout.Label("Which category best describes the riparian vegetation by your stream?");
		string[] veg = new string[4] { "Very little or no vegetation (paved, gravel)", 
			"Grass (lawn grass)", 
			"A semi-diverse mix of lawn grass, weeds, and brambles",
			"A diverse mix of native grasses, sedges, rushes, shrubs, and trees"
		};
		// The option order follows noveg, grass, semidiverse and diverse in setRipVeg.
		ripVeg = GUILayout.SelectionGrid(ripVeg, veg, 1, "toggle");
		GUILayout.Space (40);
		GUILayout.Label("Substrate Size:", this.bold);
		GUILayout.Label ("A stream with diverse substrate size and little embeddedness creates good habitat for aquatic life. When a stream has too much silt/sand/mud, it gets turbid. When a creek has too much bedrock or embedded cobble there is no good habitat for macroinvertebrates.");
		GUILayout.Label("How would you best characterize the substrate size in your stream?");
		string[] substrate = new string[4] { 
			"Mostly silt/clay/mud (water gets very cloudy if disturbed",
			"A high percentage of bedrock and embedded boulders",
			"Sandy with some non-embedded gravel and cobbles",
			"Diverse mix of sand, gravel, and non-embedded cobbles and boulders"
		};
		// The index order of mud, bedrock, sandy and mixed matches the mud, rocky, sandy and mix
		// templates.
		substrateSize = GUILayout.SelectionGrid(substrateSize, substrate, 1, "toggle");
		GUILayout.Space (40);
		GUILayout.Label("Trash Level - Aesthetic:", this.bold);
		GUILayout.Label("Which category best describes the aesthetic of your stream?");
		string[] trash = new string[4] { 
			"Trash of a potentially dangerous or toxic nature (discarded barrels, batteries, car bodies, pesticide containers)",
			"Trash and human impact obvious, but no signs of toxic materials (bricks, concrete, bags, etc.)",
			"Small amount of trash that can be carried or cleared with minimal effort",
			"No trash or human impacts visible"
		};
		// Index 0, the toxic case, shows both the dangerous and lots-of-trash groups; index 3, no
		// trash, hides all of them.
		trashLevel = GUILayout.SelectionGrid(trashLevel,trash, 1, "toggle");
		GUILayout.Space (40);
		GUILayout.Label ("Macroinvertebrates:", this.bold);
		GUILayout.Label ("Macroinvertebrates are sampled in streams to assess biological health of the system. If your sample contains a high proportion of pollution intolerant species, this indicates that your stream is relatively healthy and does not contain pollutants.");
		GUILayout.Label ("Which category of macroinvertebrate assemblage did you find in your stream?");
		string[] inverts = new string[4] { 
			"Community dominated by group 4 or extremely pollution tolerant species such as blood midges, rat tailed maggots, sewage worms, and lung snails",
			"Community dominated by group 3 or pollution tolerant species such as water mites, midges, horseflies, leeches, and aquatic worms",
			"Community dominated by group 2 or moderately pollution tolerant species such as damselflies, dragonflies, aquatic sowbugs, blackflies, and crayfish",
			"Community dominated by group 1 or pollution intolerant species such as caddisflies, mayflies, stoneflies, and hellgrammites/dobsonflies"
		};
		// Index 0 (group 4 dominated) shows no benthic group, while index 3 (group 1) shows
		// group1benthics.
		macroinverts = GUILayout.SelectionGrid (macroinverts, inverts, 1, "toggle");

		GUILayout.Space (40);
		// Button returns true only on the event it is clicked, so the settings are copied once per
		// click.
		if(GUILayout.Button("Submit")){
			mystream_settings.curvature = curvature;
			mystream_settings.waterLevel = waterLevel;
			mystream_settings.turbidityLevel = turbidityLevel;
			mystream_settings.canopyCover = canopyCover;
			mystream_settings.ripVeg = ripVeg;
			mystream_settings.substrateSize = substrateSize;
			mystream_settings.trashLevel = trashLevel;
			mystream_settings.macroinverts = macroinverts;
			Application.LoadLevel("mystream");
		}
		// Leaves without touching mystream_settings.
		if(GUILayout.Button("Return to Menu")){
			Application.LoadLevel("Menu");
		}
		// Reached after either button as well, so the scroll view opened at the top is always
		// closed.
		GUILayout.EndScrollView ();
	}
}
