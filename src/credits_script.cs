/*
 * Shows scrolling credits text beside a logo, with a Back button that loads the menu. Update
 * raises the vertical scroll position over time, and OnGUI reads that position each frame to
 * offset the text inside a scroll view.
 */
using UnityEngine;

public class credits_script : MonoBehaviour
{

    public GUISkin myfont;
    public GUISkin otherfont;
    public Texture2D logo;

    private string credits =
        @"Flo: The Watershed Project was created by a small student design team at Northfield Technical University, with support from a number of external organizations.


STUDENT DESIGN TEAM
----------------------------------------

ORIGINATOR/DESIGNER/DIRECTOR/PRODUCER
Jane Doe, abd Ph.D.

PROJECT MANAGER
John Smith

GAME DESIGN
Alex Example
Sam Sample
Chris Placeholder

PROGRAMMING
Pat Example
Jordan Sample
Chris Placeholder

3-D ART
Taylor Example
Morgan Sample
Casey Placeholder
Sam Sample

2-D ART
Riley Example
Sam Sample

MUSIC
Jamie Example-Sample



SCIENCE CONSULTANTS
----------------------------------------

Drew Example, MS, Ph.D. candidate (Green Infrastructure Scientist and Director of Education & Research, The Riverside Learning Center)
Lee Sample, Ph.D. (Senior Research Scientist, Metro Water Agency)



EDUCATORS
----------------------------------------

Avery Example (8th grade science teacher, Hillcrest Middle School)
Quinn Sample (8th grade science teacher, Lakeside Academy)
Robin Placeholder (The Mountain Center for Conservation and Development)



WITH SUPPORT FROM
----------------------------------------

Metro Water Agency
Highland Watershed Corporation
Riverside Learning Center, Inc.
Valley Agricultural Council
Northfield Technical University

";

    private Vector2 spos = new Vector2(0, 0);
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
        // Scaling by frame time keeps the scroll speed at 10 units per second whatever the frame
        // rate.
        spos.y += 10 * Time.deltaTime;
    }

    void OnGUI()
    {

        // The content area is ten screen heights tall and the view is 100 pixels shorter than the
        // screen; blank styles are passed for both scrollbars.
        GUI.BeginScrollView(new Rect(25, 25, 700, Screen.height - 100), spos, new Rect(0, 0, 675, Screen.height*10), new GUIStyle(), new GUIStyle());
        GUI.Label(new Rect(0, 0, 675, Screen.height*10), credits, otherfont.label);
        GUI.EndScrollView();

        // Draws the logo at its own size, 50 pixels from the top and right edges: a 200-wide logo
        // on an 800-wide screen starts at x 550.
        GUI.DrawTexture(new Rect(Screen.width - logo.width - 50, 50, logo.width, logo.height), logo);

        if (GUI.Button(new Rect(Screen.width - 250, Screen.height - 150, 250, 100), "Back", myfont.button))
        {
            Application.LoadLevel("Menu");
        }
    }

}
