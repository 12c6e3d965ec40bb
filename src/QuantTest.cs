/*
 * Trains a NeuQuantQuantizer on the source pixels and maps each pixel to its nearest palette entry
 * by summed absolute RGB difference. It then writes two textures: one in palette colours and one
 * whose gray level is the chosen index.
 */
using UnityEngine;

public class QuantTest : MonoBehaviour {
    [SerializeField] Texture2D src;
    public Texture2D dstQuant;
    public Texture2D dstGray;

    void Start() {
        var pels = src.GetPixels32();
        var q = new NeuQuantQuantizer();
        q.Train(pels);
        var palette = q.Palette;
        int[] indexed = new int[pels.Length];
        Color32[] gray = new Color32[pels.Length];
        for (int i = 0; i < pels.Length; i++) {
            Color col = pels[i];
            // With channels in 0..1 the error is at most 3, so 100 lets the first entry always
            // replace it.
            float minErr = 100;
            int idx = 0;
            for (int j = 0; j < palette.Length; j++) {
                var p = palette[j];
                var err = Mathf.Abs(p.r - col.r) + Mathf.Abs(p.g - col.g) + Mathf.Abs(p.b - col.b);
                // A strict comparison keeps the lowest index on ties.
                if (err < minErr) {
                    minErr = err;
                    idx = j;
                }
            }
            indexed[i] = idx;
            pels[i] = palette[idx];
            // The gray level equals the palette index, so index 5 becomes (5,5,5).
            gray[i] = new Color32((byte) idx, (byte) idx, (byte) idx, 255);
        }
        dstQuant = new Texture2D(src.width, src.height);
        dstQuant.SetPixels32(pels);
        dstQuant.Apply();
        dstGray = new Texture2D(src.width, src.height);
        dstGray.SetPixels32(gray);
        dstGray.Apply();
    }
}
