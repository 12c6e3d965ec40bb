/*
 * Starts a single CaptureTheGIF capture on Start, passing the inspector settings and deriving
 * width from aspect times height.
 */
using UnityEngine;

public class CaptureGifOnStart : MonoBehaviour {
    public string dir = "gifs";
    public string name = "gif";
    public int frames = 30;
    public float frameRate = 10;
    public int height = 640;
    public float aspect = 4f / 3f;
    [Range(2, 256)]
    public int paletteSize = 256;
    public CaptureTheGIF.PaletteMode paletteMode;
    public int maxGifSize = 0;
    void Start() {
        // The cast truncates the width, so 4/3 × 640 = 853.33 becomes 853.
        CaptureTheGIF.Instance.Capture(this.frames, (int) (this.aspect * this.height), this.height,
            this.frameRate, this.dir, this.name, false, this.paletteSize, this.paletteMode, this.maxGifSize);
    }
}
