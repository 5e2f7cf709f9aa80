using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test gets a scene of its own, built as the scene file would hold it.</summary>
public abstract class SceneTest
{
    protected SceneTest() => SceneManager.LoadScene("test");

    protected static Collider Player()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        return player.AddComponent<Collider>();
    }

    protected static Animator NewAnimator(string name) => new GameObject(name).AddComponent<Animator>();

    protected static GameObject Inactive(string name)
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    /// <summary>What the action writes to standard output (the stand-in's sound and scene lines).</summary>
    protected static string Output(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try { action(); } finally { Console.SetOut(console); }
        return output.ToString();
    }
}
