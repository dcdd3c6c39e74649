/*
 * Holds the shared game state that cows, fences and poop change: pollution, money, bought fences
 * and placed fences. Update ends the game once, when pollution passes 20 or ten fences are placed.
 * The fence ending also stops every spawn-tagged cow_spawner. Three seconds later the coroutine
 * loads the next level.
 */
using UnityEngine;
using System;
using System.Collections;

public class riverscript : MonoBehaviour {
    public int pollution = 0;
    public int money = 0;
    public int fences_to_be_placed = 0;
    public int fences = 0;
    private Boolean game_over = false;
    
    
    // Use this for initialization
	void Start () {
	
	}

    IEnumerator QuittinTime() {
        yield return new WaitForSeconds(3f);
        LevelLoader.LevelLoadNext(Application.loadedLevelName);
    }

	// Update is called once per frame
	void Update () {
		if (pollution > 20 && !game_over) {
	        Debug.Log("Game Over");
            game_over = true;
            StartCoroutine(QuittinTime());
        }
        if (fences == 10 && !game_over) {
            Debug.Log("Game Over");
            game_over = true;
            GameObject[] spawnpoints = GameObject.FindGameObjectsWithTag("spawn");
            foreach (GameObject spawnpoint in spawnpoints)
            {
                spawnpoint.GetComponent<cow_spawner>().stop = true;
            }
            StartCoroutine(QuittinTime());
        }
	}

    void OnGUI() {
        GUI.Label(new Rect(Screen.width-150, 50, 100, 50), "$"+money);
        // A fence costs 100, the same as one clicked poop pays; below 100 the click does nothing.
        if (GUI.Button(new Rect(50, 50, 100, 50), "Buy Fence")) {
            if (money >= 100) {
                money -= 100;
                fences_to_be_placed++;
            }
        }

        if (game_over) {
            // Shown whenever game_over is set, the fence ending included.
            GUI.Label(new Rect(300,300,500,100), "You let your river get polluted with "+pollution+" pollutants!");
        }
    }


}
