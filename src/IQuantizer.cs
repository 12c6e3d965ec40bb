/*
 * Trains a colour palette from Color or Color32 samples and exposes the result.
 */
using UnityEngine;

public interface IQuantizer
{
    void Train(Color[] colors);
    void Train(Color32[] colors);
    Color[] Palette { get; }
    bool UseColor32 { get; }
}
