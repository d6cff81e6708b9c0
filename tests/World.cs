/*
 * Base for the tests: each test instance starts from an emptied scene with cleared PlayerPrefs and
 * time scale 1. It records every non-plain log message and advances time in fixed frame steps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class World : IDisposable
{
    protected readonly List<string> errors = new List<string>();

    protected World()
    {
        SceneManager.LoadScene("Test");
        foreach (GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>())
        {
            UnityEngine.Object.DestroyImmediate(g);
        }
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Host.SetAxis("Horizontal", 0);
        // Removed again in Dispose, so handlers from earlier tests don't keep collecting.
        Application.logMessageReceived += Collect;
    }

    void Collect(string condition, string stackTrace, LogType type)
    {
        if (type != LogType.Log)
        {
            errors.Add(condition);
        }
    }

    public void Dispose() { Application.logMessageReceived -= Collect; }

    protected static void Play(float seconds, float frame = 0.05f)
    {
        // The frame count is rounded, so Play(0.45f) runs 9 frames of 0.05 s and Play(0) runs
        // none.
        for (int i = 0; i < Math.Round(seconds / frame); i++)
        {
            Host.Frame(frame);
        }
    }

    protected static T Make<T>(string name = "Object") where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }
}
