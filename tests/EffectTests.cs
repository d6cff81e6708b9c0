/*
 * Checks two timed colour effects: a light stepping through a fixed colour cycle, and a sign whose
 * material brightness dips and then settles back to white. Near compares colours by their string
 * form, which rounds each component.
 */
using UnityEngine;
using Xunit;

public class EffectTests : World
{
    static void Near(Color e, Color a) => Assert.Equal(e.ToString(), a.ToString());

    [Fact]
    public void LightCycles()
    {
        var light = Make<Light>();
        light.gameObject.AddComponent<LightChange>();
        Play(0.05f);
        // Each 0.5 s lands on the next key colour, and halfway from red to green gives (0.5, 0.5,
        // 0).
        foreach (var c in new[] { Color.red, Color.green, Color.blue, Color.green, Color.red, Color.white, Color.red })
        {
            Play(0.5f);
            Near(c, light.color);
        }
        Play(0.25f);
        Near(new Color(0.5f, 0.5f, 0), light.color);
        Play(6.5f);
        Near(new Color(0, 0.5f, 0.5f), light.color);
    }

    [Fact]
    public void SignPulses()
    {
        var pai = Make<MeshRenderer>().gameObject.AddComponent<Pai>();
        Play(0.25f);
        Near(Color.white * (1 - 0.5f * 0.14645f), pai.mat.color);
        Play(0.6f);
        Near(Color.white * 0.5f, pai.mat.color);
        Play(0.8f);
        Near(Color.white, pai.mat.color);
        Play(16);
        Near(Color.white, pai.mat.color);
        pai.SendMessage("OnDrawGizmos");
        Assert.Equal(Color.red, Gizmos.color);
    }
}
