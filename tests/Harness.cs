using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds a level's scene as the example does and runs its first frame.</summary>
static class H
{
    public static Scene Load(int level, bool pc = false)
    {
        Engine.Reset();
        Engine.logHandler = null;
        Scene s = Scene.Load(level, pc);
        Engine.Frame();
        return s;
    }

    public static void Wait(float seconds) => Engine.Run(seconds);

    public static void Key(KeyCode key, bool down)
    {
        Input.SetKey(key, down);
        Engine.Frame();
    }

    public static bool Logged(string text) => Engine.log.Exists(line => line.Contains(text));

    public static void Place(Component c, float x, float z) => c.transform.position = new Vector3(x, 0, z);

    public static Objectives Target(Scene s, int i) => s.levels.Target[i].GetComponent<Objectives>();

    public static bool Shows(Scene s, string button) => s.buttons[button].button.activeInHierarchy;

    public static bool Screen(Transform screen) => screen.GetComponent<Animator>().GetBool("PauseFarword");

    /// <summary>Each round, every active officer dies and the 3 s pass until the next one comes.</summary>
    public static void KillPolice(Scene s, int rounds)
    {
        for (int i = 0; i < rounds; i++)
        {
            foreach (Police p in s.police) if (p.gameObject.activeInHierarchy) p.health = 0;
            Wait(3.2f);
        }
    }

    /// <summary>Walks up to target i and taps its action button.</summary>
    public static void Reach(Scene s, int i, string button = "Objective")
    {
        Place(s.player, s.levels.Target[i].position.x, s.levels.Target[i].position.z - 2);
        Wait(0.1f);
        Assert.True(s.Tap(button));
        Wait(0.1f);
    }

    /// <summary>Drives the car up to target i and taps its action button.</summary>
    public static void Drive(Scene s, int i, string button = "Objective")
    {
        Place(s.car, s.levels.Target[i].position.x + 4, s.levels.Target[i].position.z - 4);
        Wait(0.1f);
        Assert.True(s.Tap(button));
        Wait(0.1f);
    }
}
