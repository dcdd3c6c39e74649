/*
 * Checks the GUI and screen scripts: level keys, intro cards, fades, codex pages, info and
 * credits, the movie, photos, terrain splat copying and the splash. Each test builds a small scene
 * in Play.Start, steps frames, and reads Host.Drawn and the loaded level name.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ScreenTests
{
	static GameObject MainCamera()
	{
		GameObject cam = new GameObject("Main Camera", typeof(Camera));
		cam.tag = "MainCamera";
		return cam;
	}

	// What lies on top of the last frame's GUI.
	static GuiItem Overlay() { return Host.Drawn.Last(); }

	[Fact]
	public void KeysFollowTheLevelOrder()
	{
		System.Action level = () =>
		{
			MainCamera();
			new GameObject("droplet", typeof(Rigidbody), typeof(DropletMovement));
			new GameObject("keys", typeof(backtomenu));
		};
		Play.Start("level 1 terrain7", level);
		Host.Step();
		// F12 and F4 each move one level on in the list.
		Host.Press(KeyCode.F12);
		Host.Step();
		Assert.Equal("erosion_intro", Application.loadedLevelName);
		Host.Press(KeyCode.F4);
		Host.Step();
		Assert.Equal("erosion", Application.loadedLevelName);
		// Backspace goes back to the menu.
		Host.Press(KeyCode.Backspace);
		Host.Step();
		Assert.Equal("Menu", Application.loadedLevelName);
		// A level not in the list goes on to the first one.
		Host.Press(KeyCode.F4);
		Host.Step();
		Assert.Equal("level 1 terrain7", Application.loadedLevelName);

		Host.Step();
		// Escape quits.
		Host.Press(KeyCode.Escape);
		Host.Step();
		Assert.True(Host.Quit);

		// After the list's last level comes the menu.
		Play.Start("movie", () => new GameObject("keys", typeof(backtomenu)));
		Host.Press(KeyCode.F4);
		Host.Step();
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void IntroShowsTitleThenInstructionsThenFadesToTheNextLevel()
	{
		Texture2D title = new Texture2D(8, 8), instructions = new Texture2D(8, 8);
		Play.Start("cows_intro", () =>
		{
			// CameraFade is listed first, so its OnGUI runs before the title is drawn.
			GameObject cam = MainCamera();
			cam.AddComponent<CameraFade>();
			minigame_intro intro = cam.AddComponent<minigame_intro>();
			intro.title = title;
			intro.instructions = instructions;
		});
		// At 2.5 s the title is shown under a half-faded overlay.
		Host.Run(2.5f);
		Assert.Contains(Host.Drawn, d => d.Image == title);
		Assert.InRange(Overlay().Color.a, 0.45f, 0.55f);
		// By 12.5 s the title has given way to the instructions.
		Host.Run(10);
		Assert.Contains(Host.Drawn, d => d.Image == instructions);
		Assert.DoesNotContain(Host.Drawn, d => d.Image == title);
		// By 25 s the overlay is fully black over the instructions, and cows loads by 25.2 s.
		Host.Run(12.5f);
		Assert.Contains(Host.Drawn, d => d.Image == instructions);
		Assert.Equal(Color.black, Overlay().Color);
		Assert.Equal("cows_intro", Application.loadedLevelName);
		Host.Run(0.2f);
		Assert.Equal("cows", Application.loadedLevelName);
	}

	[Fact]
	public void SceneFadesInFromBlack()
	{
		Play.Start("erosion", () => MainCamera().AddComponent<CameraFade>().gameObject.AddComponent<fadestart>());
		Host.Step();
		// The overlay is fully black on the first frame, half at 5 s, and no longer drawn after 10
		// s.
		Assert.InRange(Overlay().Color.a, 0.99f, 1f);
		Host.Run(5);
		Assert.InRange(Overlay().Color.a, 0.49f, 0.51f);
		Host.Run(5);
		Assert.Empty(Host.Drawn);
	}

	[Fact]
	public void CodexPagesThroughAndBackToMenu()
	{
		// With 37 pages, Next is clicked 36 times to reach the last one.
		Texture2D[] pages = Enumerable.Range(0, 37).Select(i => new Texture2D(4, 4)).ToArray();
		Play.Start("codex", () =>
		{
			codex c = new GameObject("codex", typeof(codex)).GetComponent<codex>();
			c.pages = pages;
			c.myskin = new GUISkin();
		});
		Host.Step();
		Assert.Equal(pages[0], Host.Drawn[0].Image);
		// The first page has no Previous button.
		Assert.DoesNotContain(Host.Drawn, d => d.Text == "Previous");
		for (int i = 1; i < 37; i++)
		{
			Play.Click("Next");
			Host.Step();
			Assert.Equal(pages[i], Host.Drawn[0].Image);
		}
		// The last page has no Next button.
		Assert.DoesNotContain(Host.Drawn, d => d.Text == "Next");
		Play.Click("Previous");
		Host.Step();
		Assert.Equal(pages[35], Host.Drawn[0].Image);
		Play.Click("Menu");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void InfoAndCreditsGoBackToMenu()
	{
		Texture2D info = new Texture2D(4, 4), logo = new Texture2D(200, 100);
		Play.Start("infoscene", () =>
		{
			infoscreen s = new GameObject("info", typeof(infoscreen)).GetComponent<infoscreen>();
			s.info = info;
			s.skin = new GUISkin();
		});
		Host.Scene("credits", () =>
		{
			credits_script c = new GameObject("credits", typeof(credits_script)).GetComponent<credits_script>();
			c.myfont = c.otherfont = new GUISkin();
			c.logo = logo;
		});
		Host.Step();
		// The info picture fills a 768 × 768 square at the top left.
		Assert.Equal(new Rect(0, 0, 768, 768), Host.Drawn.Single(d => d.Image == info).Rect);
		Play.Click("Back");
		Assert.Equal("Menu", Application.loadedLevelName);

		Host.Load("credits");
		Host.Step();
		float top = Host.Drawn.Single(d => d.Kind == "Label").Rect.y;
		Host.Run(2);
		// The credits label rises about 20 pixels in 2 s, which is 10 a second.
		Assert.InRange(top - Host.Drawn.Single(d => d.Kind == "Label").Rect.y, 19.5f, 20.5f);
		// The logo sits 50 from the top and 50 from the right of a 1024-wide screen, so x = 1024 -
		// 200 - 50 = 774.
		Assert.Equal(new Rect(1024 - 200 - 50, 50, 200, 100), Host.Drawn.Single(d => d.Image == logo).Rect);
		Play.Click("Back");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MovieLoadsMenuAndItsOverlayFadesOutWithItsSound()
	{
		MovieTexture movie = new MovieTexture();
		Play.Start("movie", () =>
		{
			GameObject screen = new GameObject("screen", typeof(MeshRenderer), typeof(movieplay));
			screen.renderer.material.mainTexture = movie;
			GameObject overlay = new GameObject("overlay", typeof(Camera), typeof(AudioListener), typeof(AudioSource), typeof(kjkjk));
			overlay.audio.clip = new AudioClip { length = 10 };
			overlay.GetComponent<kjkjk>().movie = movie;
		});
		// The movie plays for 7 s, and the menu loads by 7.1 s.
		Host.Run(7);
		Assert.True(movie.isPlaying);
		Assert.Contains(Host.Drawn, d => d.Image == movie);
		Assert.Equal("movie", Application.loadedLevelName);
		Host.Run(0.1f);
		Assert.Equal("Menu", Application.loadedLevelName);
		GameObject kept = GameObject.Find("overlay");
		// The overlay survives the load, but its camera and listener are off.
		Assert.False(kept.camera.enabled);
		Assert.False(kept.GetComponent<AudioListener>().enabled);
		Assert.DoesNotContain(Host.Drawn, d => d.Image == movie);
		Host.Run(3);
		// It is destroyed by 10.1 s, just after the end of its 10 s clip.
		Assert.Null(GameObject.Find("overlay"));
	}

	[Fact]
	public void PhotoCopiesTheActiveRenderTexture()
	{
		Texture2D picture = new Texture2D(640, 480);
		picture.SetPixel(3, 4, Color.red);
		// Photo reads from whichever RenderTexture is active.
		RenderTexture.active = new RenderTexture(640, 480, 24);
		Graphics.Blit(picture, RenderTexture.active);
		Photo photo = new Photo();
		Assert.Equal(640, photo.texture.width);
		Assert.Equal(Color.red, photo.texture.GetPixel(3, 4));
		// Given a texture, Photo keeps that same instance.
		Assert.Same(picture, new Photo(picture).texture);
	}

	[Fact]
	public void TerrainSplatsAreClearedAndCopied()
	{
		TerrainData mud = new TerrainData(), copy = new TerrainData();
		mud.SetAlphamapSize(2, 2, 3);
		copy.SetAlphamapSize(2, 2, 3);
		mud.SetAlphamaps(0, 0, new float[,,] { { { 0.5f, 0.5f, 0 }, { 0.2f, 0.3f, 0.5f } }, { { 1, 0, 0 }, { 0, 0, 1 } } });
		TerrainTextureChanger.RemoveMud(mud);
		float[,,] s = mud.GetAlphamaps(0, 0, 2, 2);
		// Cast<float> walks the 2 × 2 × 3 map with the layer index changing fastest.
		Assert.Equal(new float[] { 0.5f, 0, 0, 0.5f, 0, 0, 1, 0, 0, 0, 0, 1 }, s.Cast<float>());

		Play.Start("terrain", () =>
		{
			terrainchanger c = new GameObject("changer", typeof(terrainchanger)).GetComponent<terrainchanger>();
			c.t1 = new GameObject("t1", typeof(Terrain)).GetComponent<Terrain>();
			c.t2 = new GameObject("t2", typeof(Terrain)).GetComponent<Terrain>();
			c.t1.terrainData = mud;
			c.t2.terrainData = copy;
		});
		Host.Step();
		// In its first frame the changer copies t1's already cleared splats into t2.
		Assert.Equal(s.Cast<float>(), copy.GetAlphamaps(0, 0, 2, 2).Cast<float>());
	}

	[Fact]
	public void DataOnlyScriptsRunAndTheSplashLoadsDemoScene()
	{
		Play.Start("splash", () =>
		{
			// Scripts that only hold data must load without logging errors.
			new GameObject("data", typeof(CodexTarget), typeof(IncludeInBuild), typeof(FishSwim), typeof(Floater),
				typeof(lumberjackKinect), typeof(test_data), typeof(ClickManager));
			new GameObject("splash", typeof(test));
		});
		Host.Run(0.7f);
		Assert.Equal("splash", Application.loadedLevelName);
		Host.Run(0.04f);
		// The splash holds for about 0.7 s and then loads DemoScene.
		Assert.Equal("DemoScene", Application.loadedLevelName);
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
		// New cells start out not added.
		Assert.False(new TerrainCell().isAdded || new TerrainPathCell().isAdded);
	}
}
