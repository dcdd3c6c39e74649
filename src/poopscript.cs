using UnityEngine;

public class poopscript : MonoBehaviour {

    /// <summary>
    /// Dung pays 100, the price of one fence.
    /// </summary>
    public void OnMouseDown() {
        GameObject.Find("river").GetComponent<riverscript>().money += 100;
        Destroy(gameObject);
    }
	// Use this for initialization
	private void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
