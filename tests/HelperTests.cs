/*
 * Builds helper scripts on fresh objects, wires their fields by hand and advances the host's clock
 * to check timed behaviour: a smoothed chase camera and a one-step follower tracking a moving,
 * turning target, then delayed activation, deactivation, destruction with child detaching, and a
 * scene reload.
 */
using UnityEngine;
using UnityStandardAssets.Utility;
using Xunit;

public class HelperTests : GameTest
{
    /// <summary>Sets a [SerializeField] private field, as Unity's scene loader does.</summary>
    static void Serialize(object script, string field, object value)
    {
        // A misspelt field name makes GetField return null, so SetValue throws and the test fails
        // at once.
        script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(script, value);
    }

    /// <summary>
    /// The object stays inactive while the script is added and wired, so every field is set before
    /// SetActive(true) calls Engine.Wake.
    /// </summary>
    static T Made<T>(string name, System.Action<T> wire) where T : MonoBehaviour, new()
    {
        var go = new GameObject(name);
        go.SetActive(false);
        var script = go.AddComponent<T>();
        wire(script);
        go.SetActive(true);
        return script;
    }

    [Fact]
    public void Job21_ChaseCameraAndTransformFollower()
    {
        var target = new GameObject("Target");
        target.transform.position = new Vector3(10, 2, 0);
        var follow = Made<SmoothFollow>("Camera", f =>
        {
            Serialize(f, "target", target.transform);
            Serialize(f, "rotationDamping", 3f);
            Serialize(f, "heightDamping", 2f);
        });
        // The target at (10, 2, 0) faces +z, so the camera is expected 10 units behind it at z -10
        // and about 5 above its height of 2.
        Program.Wait(5);
        Assert.Equal(10f, follow.transform.position.x, 2);
        Assert.Equal(-10f, follow.transform.position.z, 2);
        Assert.Equal(7f, follow.transform.position.y, 1);
        // Yawing the target 90 degrees puts its back toward -x, so the camera settles at the
        // origin, 10 units back from x 10, sharing the target's yaw.
        target.transform.rotation = Quaternion.Euler(0, 90, 0);
        Program.Wait(5);
        Assert.Equal(0f, follow.transform.position.x, 1);
        Assert.Equal(0f, follow.transform.position.z, 1);
        Assert.Equal(90f, follow.transform.eulerAngles.y, 1);

        target.transform.position = new Vector3(4, 0, 0);
        var mover = Made<ChnageTransform>("Follower", c => c.Target = target);
        // One frame moves the follower only to x 0.25 on its way toward x 4, but its yaw already
        // matches the target's.
        Program.Step();
        Assert.Equal(0.25f, mover.transform.position.x, 3);
        Assert.Equal(90f, mover.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void Job22_TimedActivatorAndDestructor()
    {
        var shown = new GameObject("Shown");
        shown.SetActive(false);
        var hidden = new GameObject("Hidden");
        var doomed = new GameObject("Doomed");
        Made<TimedObjectActivator>("Activator", a => a.entries.entries = new[]
        {
            new TimedObjectActivator.Entry { target = shown, action = TimedObjectActivator.Action.Activate, delay = 1 },
            new TimedObjectActivator.Entry { target = hidden, action = TimedObjectActivator.Action.Deactivate, delay = 1 },
            new TimedObjectActivator.Entry { target = doomed, action = TimedObjectActivator.Action.Destroy, delay = 1 },
        });
        var child = new GameObject("Child");
        var destructor = Made<TimedObjectDestructor>("Destructor", d => Serialize(d, "m_DetachChildren", true));
        child.transform.SetParent(destructor.transform);
        // All three entries wait 1 second, so nothing has changed by 0.9 and everything has by
        // 1.1; the child is detached before the destructor's object goes, so it survives.
        Program.Wait(0.9f);
        Assert.False(shown.activeSelf);
        Assert.True(hidden.activeSelf && doomed && destructor);
        Program.Wait(0.2f);
        Assert.True(shown.activeSelf);
        Assert.False(hidden.activeSelf || doomed || destructor);
        Assert.True(child && child.transform.parent == null);

        Program.Start();
        int loads = Scenes.loads;
        Made<TimedObjectActivator>("Reloader", a => a.entries.entries = new[]
        {
            new TimedObjectActivator.Entry { action = TimedObjectActivator.Action.ReloadLevel, delay = 0.5f },
        });
        Program.Wait(0.6f);
        Assert.Equal(loads + 1, Scenes.loads);
        Assert.Equal("MainMenu", Scene);
    }
}
