using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GameClient.Tests
{
    // Each test starts the engine afresh, frames as fast as they run, and records what the game logs.
    public abstract class Frames : IDisposable
    {
        protected readonly List<string> Log = new List<string>();

        protected Frames()
        {
            EngineHost.Reset();
            EngineHost.RealTime = false;
            Application.logMessageReceived += Record;
        }

        void Record(string text, string stack, LogType type) => Log.Add(text);

        public virtual void Dispose() => Application.logMessageReceived -= Record;

        // Builds objects as a scene file would: their messages start once build returns.
        protected static T Make<T>(string name, Action<T> setUp = null) where T : Component
        {
            T component = null;
            EngineHost.Build(() => { component = new GameObject(name).AddComponent<T>(); setUp?.Invoke(component); });
            return component;
        }

        protected static void Hold(KeyCode key, int frames)
        {
            Input.SetKey(key, true);
            EngineHost.RunFrames(frames);
            Input.SetKey(key, false);
            EngineHost.RunFrame();
        }
    }
}
