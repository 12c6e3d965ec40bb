using System;
using System.IO;
using I2.Loc;
using UnityEngine;
using Xunit;

// The engine stand-in keeps its scene in static state, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests {
    /// <summary>Gives each test a fresh scene, billing client and language.</summary>
    public abstract class SceneTest {
        protected SceneTest() {
            Engine.Reset();
            AndroidInAppPurchaseManager.Reset();
            LocalizationManager.CurrentLanguage = "English";
        }

        protected static T Add<T>() where T : Component, new() { return new GameObject().AddComponent<T>(); }

        protected static void Run(int frames) {
            for (int i = 0; i < frames; i++) Engine.Step();
        }

        /// <summary>What the action writes to standard output, where Debug.Log goes.</summary>
        protected static string Output(Action action) {
            var original = Console.Out;
            var writer = new StringWriter();
            Console.SetOut(writer);
            try {
                action();
            } finally {
                Console.SetOut(original);
            }
            return writer.ToString();
        }
    }
}
