/*
 * Adapts NeuQuant to IQuantizer. Colours are packed into a BGR byte array and trained, and the
 * resulting palette bytes are unpacked back into Unity Colors stored in Palette. The Color
 * overload converts to Color32 first, so both overloads share one training path.
 */
using Gif.Components;
using UnityEngine;

public class NeuQuantQuantizer : IQuantizer {
    public bool UseColor32 { get { return true; } }

    public Color[] Palette { get; private set; }

    public void Train(UnityEngine.Color[] colors) {
        UnityEngine.Color32[] c32 = new UnityEngine.Color32[colors.Length];
        for (int i = 0; i < colors.Length; i++) c32[i] = colors[i];
        Train(c32);
    }

    public void Train(UnityEngine.Color32[] colors) {
        // Three bytes per pixel in b, g, r order; alpha is dropped.
        byte[] train = new byte[colors.Length * 3];
        for (int i = 0; i < colors.Length; i++) {
            train[i * 3 + 0] = colors[i].b;
            train[i * 3 + 1] = colors[i].g;
            train[i * 3 + 2] = colors[i].r;
        }
        NeuQuant q = new NeuQuant(train, train.Length, 10, 256);
        var palette = q.Process();
        // turn it back into colors
        UnityEngine.Color[] libColors = new UnityEngine.Color[palette.Length / 3];
        for (int i = 0; i < libColors.Length; i++) {
            float b = palette[i * 3 + 0] / 255f;
            float g = palette[i * 3 + 1] / 255f;
            float r = palette[i * 3 + 2] / 255f;
            // Bytes are scaled back to 0..1 and reordered from BGR to RGB.
            libColors[i] = new UnityEngine.Color(r, g, b);
        }
        Palette = libColors;
    }
}
