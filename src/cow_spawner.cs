/*
 * Spawns copies of the cow prefab at this object's position and rotation: each second it rolls a
 * chance to spawn, and each minute that chance rises by one point until stop is set.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class cow_spawner : MonoBehaviour {
    public GameObject cow;
    private float timer = 0;
    private float spawn_timer = 0;
    public bool stop = false;
    private float probability = 3;

    void Start() {
    
    }

    void Update() {
        if (stop)
            return;
        timer += Time.deltaTime;
        spawn_timer += Time.deltaTime;
        if (spawn_timer > 1) {
            spawn_timer = 0;
            // The int overload returns 0 to 99, so a probability of 3 gives a 3 in 100 chance of a
            // cow each second, and 4 after the first minute.
            float roll = Random.Range(0, 100);
            if (roll < probability) {
                Instantiate(cow, transform.position, transform.rotation);
            }
        }

        if (timer > 60) {
            probability += 1;
            timer = 0;
        }
    }
}
