// Stand-in for Gif.Components.NeuQuant, the colour quantizer: the same calls, with a small quantizer of its
// own. It learns netsize colours from every sample-th pixel by k-means: each colour starts at a sampled
// pixel and moves, pass by pass, to the mean of the sampled pixels nearest to it.
using System.Collections.Generic;

namespace Gif.Components {
    public class NeuQuant {
        private const int Passes = 4;
        private readonly List<int[]> _samples = new List<int[]>();
        private readonly int _netsize;

        /// <summary>pixels holds b, g, r byte triples; length is the number of bytes used.</summary>
        public NeuQuant(byte[] pixels, int length, int sample, int netsize) {
            for (int i = 0; i + 2 < length; i += 3 * sample) {
                _samples.Add(new int[] { pixels[i], pixels[i + 1], pixels[i + 2] });
            }
            _netsize = netsize;
        }

        /// <summary>The palette: netsize colours as b, g, r byte triples.</summary>
        public byte[] Process() {
            var net = new double[_netsize][];
            for (int n = 0; n < _netsize; n++) {
                net[n] = new double[3];
                if (_samples.Count == 0) continue;
                var start = _samples[n * _samples.Count / _netsize];
                for (int c = 0; c < 3; c++) net[n][c] = start[c];
            }
            for (int pass = 0; pass < Passes; pass++) {
                var sums = new double[_netsize, 3];
                var counts = new int[_netsize];
                foreach (var s in _samples) {
                    int best = Nearest(net, s);
                    counts[best]++;
                    for (int c = 0; c < 3; c++) sums[best, c] += s[c];
                }
                for (int n = 0; n < _netsize; n++) {
                    for (int c = 0; c < 3 && counts[n] > 0; c++) net[n][c] = sums[n, c] / counts[n];
                }
            }
            var palette = new byte[_netsize * 3];
            for (int i = 0; i < palette.Length; i++) palette[i] = (byte) System.Math.Round(net[i / 3][i % 3]);
            return palette;
        }

        private static int Nearest(double[][] net, int[] pixel) {
            int best = 0;
            double bestDistance = double.MaxValue;
            for (int n = 0; n < net.Length; n++) {
                double d = 0;
                for (int c = 0; c < 3; c++) d += (net[n][c] - pixel[c]) * (net[n][c] - pixel[c]);
                if (d < bestDistance) {
                    bestDistance = d;
                    best = n;
                }
            }
            return best;
        }
    }
}
