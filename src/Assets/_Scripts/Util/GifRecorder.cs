/*
 * Keeps a rolling buffer of screen snapshots while recording and, when recording stops, encodes
 * the buffer into a GIF held in a memory stream. Update takes a snapshot whenever at least
 * 1/FrameRate seconds have passed. Snapshot caps the buffer at FrameRate × Duration frames by
 * releasing the oldest one. StopRecording exports only if recording was running, and Gif returns
 * the latest encoded bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Assets._Scripts.Util
{
    public class GifRecorder : MonoBehaviour
    {
        private string _dir = "StreamingAssets";
        private string _name = "gif";

        public int Width = 480;
        public int Height = 270;
        public int FrameRate = 15;
        public int Duration = 5;
        private float _lastSnapshot;
        /// <summary>
        /// Holds temporary render textures, oldest first; each one must be released with
        /// RenderTexture.ReleaseTemporary when it is dropped.
        /// </summary>
        private readonly List<RenderTexture> _snapshots = new List<RenderTexture>();

        private const int PaletteSize = 256;
        private const CaptureTheGIF.PaletteMode PaletteMode = CaptureTheGIF.PaletteMode.EveryFrame;
        private const int MaxGifSize = 0;

        private bool _started;
        private bool _isMetal;
        private MemoryStream _memoryStream;

        public byte[] Gif
        {
            get
            {
                // Returns a copy of the stream's bytes, or an empty array before any export.
                return _memoryStream != null ? _memoryStream.ToArray() : new byte[0];
            }
        }
        private void Start()
        {
            _isMetal = false;

            if (_isMetal)
            {
                Width *= 2;
                Height *= 2;
            }
            _started = false;
        }

        void Update()
        {
            if (!_started)
            {
                return;
            }

            // At 15 fps the gap is about 0.067 s. The timer restarts from the current time, so
            // slow frames lengthen the gap rather than trigger catch-up shots.
            if (Time.time >= _lastSnapshot + 1f / FrameRate)
            {
                _lastSnapshot = Time.time;
                Snapshot();
            }
        }

        private void Snapshot()
        {
            _snapshots.Add(CaptureTheGIF.Snapshot(Width, Height));

            // With the defaults, 15 × 5 = 75 frames are kept, and adding the 76th releases and
            // drops the first.
            if (_snapshots.Count <= FrameRate * Duration)
            {
                return;
            }

            RenderTexture.ReleaseTemporary(_snapshots[0]);
            _snapshots.RemoveAt(0);
        }

        public void StartRecording()
        {
            _lastSnapshot = Time.time;
            _started = _isMetal;
            Debug.Log("StartRecording=================================== : " + _started);
        }


        public void StopRecording()
        {
            Debug.Log("StopRecording===================================");
            if (!_started)
            {
                return;
            }

            _started = false;
            ExportGif();
        }

        private void ExportGif()
        {
            // The previous export's stream is disposed before a new one replaces it.
            if (_memoryStream != null)
            {
                _memoryStream.Close();
                _memoryStream.Dispose();
            }
            _memoryStream = new MemoryStream();
            // ToList hands MakeGif a new list, so clearing _snapshots later does not empty the
            // list being encoded.
            CaptureTheGIF.Instance.MakeGif(_snapshots.ToList(), 1f / FrameRate,
                _memoryStream, true, PaletteSize,
                PaletteMode, MaxGifSize, ClearSnapshots);
        }
        private void ClearSnapshots()
        {
            Debug.Log("ClearSnapshots===================================");
            // Null entries are skipped, and every other texture is released before the list is
            // emptied.
            foreach (var rt in _snapshots)
            {
                if (rt != null)
                {
                    RenderTexture.ReleaseTemporary(rt);
                }
            }
            _snapshots.Clear();
        }

    }

}
