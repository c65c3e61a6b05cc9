// Stand-in helper for the kits and services: a hidden MonoBehaviour that runs their later-frame work in its Update.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;

internal class KitRunner : MonoBehaviour
{
    class Job
    {
        public int frame;
        public Func<bool> step;
    }

    static KitRunner runner;

    readonly List<Job> jobs = new List<Job>();

    /// <summary>Runs the action once, on a later frame.</summary>
    public static void Later(Action action)
    {
        EachFrame(() =>
        {
            action();
            return false;
        });
    }

    /// <summary>Calls step once a frame, from the next frame on, until it returns false.</summary>
    public static void EachFrame(Func<bool> step)
    {
        if (runner == null)
            runner = new GameObject("KitRunner").AddComponent<KitRunner>();
        // Unity's Time.frameCount is not in the engine stand-in; its own frame counter serves.
        runner.jobs.Add(new Job { frame = Engine.FrameCount, step = step });
    }

    void Awake()
    {
        // Here rather than at creation, so a runner made while a scene is being built still wakes.
        DontDestroyOnLoad(gameObject);
    }

    void Update()
    {
        foreach (Job job in jobs.ToArray())
        {
            if (job.frame >= Engine.FrameCount)
                continue;
            bool more;
            try
            {
                more = job.step();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                more = false;
            }
            if (!more)
                jobs.Remove(job);
        }
    }
}
