/*
 * Wraps one RGB Texture2D, either read from the currently active render texture into a fixed-size
 * texture, or taken as given.
 */
using UnityEngine;

public class Photo {
	public static int width = 640;
	public static int height = 480;
	
    public Texture2D texture { get; private set; }

    //construct using current active render texture
    public Photo() {
        this.texture = new Texture2D(Photo.width, Photo.height, TextureFormat.RGB24, false);
        this.texture.ReadPixels(new Rect(0, 0, RenderTexture.active.width, RenderTexture.active.height), 0, 0);
        this.texture.Apply(false);
    }

    public Photo(Texture2D t) {
        this.texture = t;
    }
}
