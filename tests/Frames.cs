using System;
using System.Collections.Generic;
using System.Threading;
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
            ThreadPool.SetMinThreads(16, 16);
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

        // The world scene alone, as the example starts it offline.
        protected static IxvaVo.GlobalUser StartOffline()
        {
            Example.Scenes.Register("127.0.0.1", 0);
            EngineHost.LoadFirstScene(Example.Scenes.World);
            EngineHost.RunFrames(2);
            return EngineHost.Find("Offline_Player").GetComponent<IxvaVo.GlobalUser>();
        }

        // Runs frames, a millisecond apart so the network keeps up, until the condition holds.
        protected static void RunUntil(Func<bool> condition, float gameSeconds = 60)
        {
            float end = Time.time + gameSeconds;
            while (!condition())
            {
                if (Time.time > end) throw new TimeoutException("not reached in " + gameSeconds + " game seconds");
                EngineHost.RunFrame();
                Thread.Sleep(1);
            }
        }

        // Unity's approximate equality of vectors.
        protected static void Near(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, "expected " + expected + ", was " + actual);

        protected static void Hold(KeyCode key, int frames)
        {
            Input.SetKey(key, true);
            EngineHost.RunFrames(frames);
            Input.SetKey(key, false);
            EngineHost.RunFrame();
        }
    }
}
