/*
 * Draws the heads-up display and holds the game state: a running timer, the tree-spawn cooldown
 * and the win or lose screen. Start fades in from black through CameraFade and finds the erosion
 * component on the same object, which OnGUI reads every frame. With the mouse, a button spawns a
 * tree once the cooldown refills; with hand tracking, labelled boxes mark the lever rectangles
 * that erosion.KinectSelect tests the left hand against.
 */
using UnityEngine;

public class gui : MonoBehaviour
{
    erosion emaster;
    public Texture background;
    public Texture foreground;
    public Texture black;
    float tree_timer = 0;
    float tree_timer_max = 6;
    float fade_in_count = 10;
    float fade_out_count = 10;
    bool tree_ready = false;
    float game_timer = 0;
    int gameStatus = 0;
    bool show_instructions = false;

    /// <summary>
    /// Lever areas in GUI coordinates, read by erosion.KinectSelect; KinectOnlyGui draws boxes at
    /// the same places.
    /// </summary>
    public Rect tree_lever_up = new Rect(
        15,
        15,
        200,
        100);
    public Rect tree_lever_down = new Rect(
        15,
        115,
        200,
        100);
    /// <summary>
    /// Measured from the bottom edge using the Screen.height in effect when the component is
    /// created.
    /// </summary>
    public Rect lumber_release_up = new Rect(
        15,
        Screen.height - 115,
        200,
        100);
    public Rect lumber_release_down = new Rect(
        15,
        Screen.height - 215,
        200,
        100);

    // Use this for initialization
    void Start()
    {
        CameraFade cf = GetComponent<CameraFade>();
        cf.SetScreenOverlayColor(Color.black);
        cf.StartFade(new Color(0, 0, 0, 0), fade_in_count);

        emaster = GetComponent<erosion>();
    }

    void OnGUI()
    {
        GUIStyle gs = new GUIStyle();
        gs.fontSize = 24;
        gs.alignment = TextAnchor.MiddleCenter;
        // The timer is shown truncated to whole seconds.
        GUI.Box(new Rect(10, 10, 64, 30), ((int)game_timer).ToString(), gs);

        if (emaster.kinect)
        {
            KinectOnlyGui();
        }
        else
        {
            MouseOnlyGui();
        }

        if (gameStatus == 1)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black, ScaleMode.StretchToFill);
            GUI.Label(new Rect(
                100,
                100,
                200,
                100),
                "You saved the river for " + game_timer + " seconds");
        }
        if (gameStatus == 2)
        {
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), black, ScaleMode.StretchToFill);
            GUI.Label(new Rect(
                100,
                100,
                200,
                100),
                "You Win");
        }

    }

    void Update()
    {
        // The timer stops once Win or Lose sets gameStatus, so the lose screen shows the final
        // time.
        if (gameStatus == 0)
        {
            game_timer += Time.deltaTime;
        }
        // The cooldown refills over tree_timer_max seconds and then waits until MouseOnlyGui
        // spends it; the hand-tracking lever does not read tree_ready.
        if (!tree_ready)
        {
            if (tree_timer > tree_timer_max)
            {
                tree_timer = 0;
                tree_ready = true;
            }
            else
            {
                tree_timer = tree_timer + Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Both end states set the status for OnGUI's overlay and pass the current level name to
    /// LevelLoader.LevelLoadNext.
    /// </summary>
    public void Lose()
    {
        gameStatus = 1;
        LevelLoader.LevelLoadNext(Application.loadedLevelName);
    }

    public void Win()
    {
        gameStatus = 2;
        LevelLoader.LevelLoadNext(Application.loadedLevelName);
    }

    void MouseOnlyGui()
    {
        if (tree_ready)
        {
            if (GUI.Button(new Rect(
                10,
                50,
                60,
                60),
                background))
            {
                // The button is ignored while something is held, so it cannot start a second
                // carried object.
                if (emaster.mouseStatus == 0)
                {
                    emaster.SpawnTree(Input.mousePosition);
                    tree_ready = false;
                }
            }
        }
        else
        {
            GUI.Box(new Rect(
                10,
                50,
                60,
                60),
                background);
            GUI.color = new Color(1, 1, 1, 0.9f);
            // The foreground bar shrinks from the top as the timer grows. With a maximum of 6 the
            // ratio is 10 pixels per second, so at 3 seconds it covers y 80 to 110, the lower half
            // of the 60-pixel slot.
            float ratio = 60 / tree_timer_max;
            GUI.DrawTexture(new Rect(
                10,
                50 + tree_timer * ratio,
                60,
                60 - tree_timer * ratio),
                foreground);
        }

    }

    void KinectOnlyGui()
    {
        GUI.Box(new Rect(
                15,
                15,
                200,
                100),
                "Get Tree");
        if (emaster.kinectSelection == "tree_ready")
        {
            GUI.Box(new Rect(
                15,
                115,
                200,
                100),
                "Accept Tree");
        }
        // The release boxes appear only while a lumberjack is held; the second one marks the armed
        // state.
        if (emaster.mouseStatus == 1)
        {
            GUI.Box(lumber_release_up, "Drop Lumberjack");
            if (emaster.kinectSelection == "lumber_release")
            {
                GUI.Box(lumber_release_down, "Drop it now!");
            }
        }
    }


}
