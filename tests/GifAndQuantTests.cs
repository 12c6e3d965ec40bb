using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Assets._Scripts.Util;
using Sdcb.SimdCodecs.Gif;
using UnityEngine;
using Xunit;

namespace Game.Tests {
    public class GifAndQuantTests : SceneTest {
        private static readonly Color32[] Flat = {
            new Color32(200, 30, 40, 255), new Color32(20, 180, 60, 255), new Color32(10, 20, 220, 255), new Color32(250, 250, 250, 255)
        };

        [Fact]
        public void CaptureGifOnStartWritesItsFrames() {
            var capture = Add<CaptureGifOnStart>();
            capture.dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            capture.frames = 5;
            capture.height = 30;
            // Capturing frames at frameRate takes frames / frameRate seconds, and dividing by
            // FixedStep turns that into steps. The three extra steps are slack for rounding and
            // the first step.
            Run((int) (capture.frames / capture.frameRate / Engine.FixedStep) + 3);
            var info = GifDecoder.ReadInfo(File.ReadAllBytes(Path.Combine(capture.dir, "gif.gif")));
            Assert.Equal(5, info.FrameCount);
            // The test sets neither name nor width, so it relies on the component's defaults: the
            // file gif.gif and a width of 40.
            Assert.Equal(40, info.Width);
            Assert.Equal(30, info.Height);
        }

        [Fact]
        public void GifRecorderRecordsNothingWhereNotMetal() {
            var recorder = Add<GifRecorder>();
            // This step runs the recorder's Start before recording begins, since the engine calls
            // Start only on a component's first step.
            Engine.Step();
            recorder.StartRecording();
            Run(30);
            recorder.StopRecording();
            Assert.Empty(recorder.Gif);
        }

        [Fact]
        public void PaletteHoldsEachFlatColourByBothOverloads() {
            // i / 256 gives 0 to 3, so each of the four colours fills 256 pixels.
            var pixels = Enumerable.Range(0, 1024).Select(i => Flat[i / 256]).ToArray();
            var byBytes = new NeuQuantQuantizer();
            byBytes.Train(pixels);
            var byFloats = new NeuQuantQuantizer();
            // The Color overload gets the same pixels, with each channel divided by 255.
            byFloats.Train(pixels.Select(p => (Color) p).ToArray());
            foreach (var palette in new[] { byBytes.Palette, byFloats.Palette }) {
                Assert.Equal(256, palette.Length);
                foreach (Color c in Flat) {
                    // Channels here run from 0 to 1, so 0.02 allows about five steps of 255,
                    // summed over three channels.
                    Assert.Contains(palette, p => Math.Abs(p.r - c.r) + Math.Abs(p.g - c.g) + Math.Abs(p.b - c.b) < 0.02f);
                }
            }
        }

        [Fact]
        public void QuantTestMapsEachPixelToItsNearestPaletteColour() {
            var source = new Texture2D(16, 16);
            // For example, i = 17 gives (17, 238, 16).
            var pixels = Enumerable.Range(0, 256).Select(i => new Color32((byte) i, (byte) (255 - i), (byte) (i % 16 * 16), 255)).ToArray();
            source.SetPixels32(pixels);
            var test = Add<QuantTest>();
            typeof(QuantTest).GetField("src", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(test, source);
            Engine.Step();

            var quantizer = new NeuQuantQuantizer();
            quantizer.Train(pixels);
            var quant = test.dstQuant.GetPixels32();
            var gray = test.dstGray.GetPixels32();
            for (int i = 0; i < pixels.Length; i++) {
                Color c = pixels[i];
                var errors = quantizer.Palette.Select(p => Math.Abs(p.r - c.r) + Math.Abs(p.g - c.g) + Math.Abs(p.b - c.b)).ToList();
                // dstGray's red channel is expected to hold the index of the nearest palette
                // colour by summed channel distance. IndexOf picks the first index on a tie.
                Assert.Equal(errors.IndexOf(errors.Min()), gray[i].r);
                // The conversion rounds each channel times 255, so the match must be exact.
                Assert.Equal((Color32) quantizer.Palette[gray[i].r], quant[i]);
            }
        }

        [Fact]
        public void SpinObjectTurnsAQuarterInAQuarterSecond() {
            var spin = Add<SpinObject>();
            // 0.25 / (1/60) is 15 steps.
            Run((int) Math.Round(0.25f / Engine.FixedStep));
            // A quarter turn about the up axis has a half angle of 45 degrees, so y = sin(π/4) ≈
            // 0.7071 and w = cos(π/4).
            Assert.Equal(Math.Sin(Math.PI / 4), spin.transform.localRotation.y, 3);
            Assert.Equal(Math.Cos(Math.PI / 4), spin.transform.localRotation.w, 3);
        }
    }
}
