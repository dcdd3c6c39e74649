/*
 * Shows one full-screen page texture at a time, with Previous, Next and Menu buttons; curPage
 * starts at 0 and each click moves it by one.
 */
using UnityEngine;

public class codex : MonoBehaviour {

    public Texture2D[] pages;

    public GUISkin myskin;

    private int curPage;

	void OnGUI()
	{
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), pages[curPage],
            ScaleMode.ScaleToFit
          );

        // previous button
        if (curPage > 0)
	    {
	        if (GUI.Button(new Rect(50, Screen.height-100, 155, 40), "Previous", myskin.button))
	        {
	            curPage--;
	        }
	    }

        // next button
        if (curPage < 36)
	    {
	        // Next is offered only while curPage is below 36, so pages needs 37 entries for page
	        // 36 to be drawn.
	        if (GUI.Button(new Rect(215, Screen.height-100, 100, 40), "Next", myskin.button))
	        {
	            curPage++;
	        }
	    }

        // menu button
        if (GUI.Button(new Rect(325, Screen.height-100, 100, 40), "Menu", myskin.button))
        {
            Application.LoadLevel("Menu");
        }
	}

}
