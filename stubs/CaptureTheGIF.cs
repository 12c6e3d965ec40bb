// Stand-in for the CaptureTheGIF plug-in, called members only. There is no renderer here, so the screen it
// snapshots is blank (black). The GIF encoding is handed on to the package Sdcb.SimdCodecs.Gif, which builds
// one palette of at most 256 colours for all frames by itself: paletteSize, paletteMode, maxGifSize and the
// bool argument are taken and not honoured.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Sdcb.SimdCodecs.Gif;
using UnityEngine;

public class CaptureTheGIF : MonoBehaviour {
    public enum PaletteMode { EveryFrame }

    public static CaptureTheGIF Instance {
        get { return FindObjectOfType<CaptureTheGIF>() ?? new GameObject().AddComponent<CaptureTheGIF>(); }
    }

    private readonly List<RenderTexture> _frames = new List<RenderTexture>();
    private int _frameCount, _width, _height;
    private float _frameRate, _lastSnapshot;
    private string _path;

    /// <summary>Takes frames snapshots, one each 1/frameRate seconds of game time, then writes dir/name.gif.</summary>
    public void Capture(int frames, int width, int height, float frameRate, string dir, string name, bool option,
        int paletteSize, PaletteMode paletteMode, int maxGifSize) {
        Directory.CreateDirectory(dir);
        _path = Path.Combine(dir, name + ".gif");
        _frameCount = frames;
        _width = width;
        _height = height;
        _frameRate = frameRate;
        _lastSnapshot = Time.time;
        _frames.Clear();
    }

    void Update() {
        if (_path == null || Time.time < _lastSnapshot + 1f / _frameRate) return;
        _lastSnapshot = Time.time;
        _frames.Add(Snapshot(_width, _height));
        if (_frames.Count < _frameCount) return;
        using (var file = File.Create(_path)) {
            MakeGif(_frames, 1f / _frameRate, file, false, 256, PaletteMode.EveryFrame, 0, null);
        }
        _path = null;
    }

    public static RenderTexture Snapshot(int width, int height) { return new RenderTexture(width, height); }

    public void MakeGif(List<RenderTexture> frames, float frameDelay, Stream stream, bool option, int paletteSize,
        PaletteMode paletteMode, int maxGifSize, Action onDone) {
        var delay = TimeSpan.FromSeconds(frameDelay);
        var animation = frames.Select(frame => new GifAnimationFrame(ToRgb(frame), delay)).ToList();
        var gif = GifEncoder.EncodeAnimation(animation, frames[0].width, frames[0].height, 3, new GifEncodeOptions());
        stream.Write(gif, 0, gif.Length);
        if (onDone != null) onDone();
    }

    private static byte[] ToRgb(RenderTexture frame) {
        var rgb = new byte[frame.pixels.Length * 3];
        for (int i = 0; i < frame.pixels.Length; i++) {
            rgb[i * 3] = frame.pixels[i].r;
            rgb[i * 3 + 1] = frame.pixels[i].g;
            rgb[i * 3 + 2] = frame.pixels[i].b;
        }
        return rgb;
    }
}
