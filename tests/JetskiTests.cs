/*
 * Loads the jetski scene, steps it one frame and checks several behaviours: floating at rest,
 * driving forward and turning from on-screen buttons, throttle easing in Get_Input, the
 * angular-velocity cap, and when spray and trail particles emit. Get_Input and FixedUpdate are
 * also called directly, so some checks see exactly one update.
 */
using FastOcean;
using UnityEngine;
using Xunit;

public class JetskiTests
{
    static JetSki Load()
    {
        Scenes.Load("jetski");
        Engine.Step(1 / 60f);
        return Object.FindObjectOfType<JetSki>();
    }

    /// <summary>
    /// True when the object's ParticleSystem has emission switched on.
    /// </summary>
    static bool Emits(GameObject go) { return go.GetComponent<ParticleSystem>().emission.enabled; }

    [Fact]
    public void TheJetSkiFloatsGoesAheadAndTurns()
    {
        var ski = Load();
        Engine.Run(4);
        // After four seconds with no input the craft rests between -0.3 and -0.2 in height, almost
        // still and level to within one degree, with the stem effect at sea level to three
        // decimals.
        Assert.InRange(ski.transform.position.y, -0.3f, -0.2f);
        Assert.True(ski.rig.velocity.magnitude < 0.05f);
        Assert.True(ski.engineForce < 0.01f);
        Assert.InRange(Vector3.Angle(ski.transform.up, Vector3.up), 0, 1);
        Assert.Equal(0, ski.stem.transform.position.y, 3);

        float z = ski.transform.position.z;
        // Holding haut for two seconds must carry it more than five units forward while the
        // heading stays within one degree of zero.
        ETCInput.SetButton("haut", true);
        Engine.Run(2);
        Assert.True(ski.transform.position.z > z + 5);
        Assert.InRange(ski.transform.eulerAngles.y, 0, 1);

        // Adding droite turns the heading to between 10 and 90 degrees and gives a positive x
        // velocity.
        ETCInput.SetButton("droite", true);
        Engine.Run(2);
        Assert.InRange(ski.transform.eulerAngles.y, 10, 90);
        Assert.True(ski.rig.velocity.x > 0.5f);
        Assert.Equal(0, Engine.errors);
    }

    [Fact]
    public void ThrottleEasesTowardBoostAndBackToRest()
    {
        var ski = Load();
        ski.engineForce = 0;
        ETCInput.SetButton("haut", true);
        // From 0 with haut held, one call gives 0.2; from 5 with nothing held, one call gives 4.7,
        // so the force eases over several calls instead of jumping.
        ski.Get_Input();
        Assert.Equal(0.2f, ski.engineForce, 4);
        ETCInput.SetButton("haut", false);
        ski.engineForce = 5;
        ski.Get_Input();
        Assert.Equal(4.7f, ski.engineForce, 4);
        // A Vertical axis value also counts as throttle and raises the force again.
        Input.SetAxis("Vertical", 1);
        ski.Get_Input();
        Assert.True(ski.engineForce > 4.7f);
    }

    [Fact]
    public void AnyInputRaisesTheAngularCap()
    {
        var ski = Load();
        // With no input the cap is augular_min; holding gauche sets it to augular_max and puts the
        // steering target on the craft's left (negative local x).
        ski.Get_Input();
        Assert.Equal(ski.augular_min, ski.body.maxAngularVelocity);
        ETCInput.SetButton("gauche", true);
        ski.Get_Input();
        Assert.Equal(ski.augular_max, ski.body.maxAngularVelocity);
        Assert.True(ski.transform.InverseTransformPoint(ski.Target.position).x < 0);
    }

    [Fact]
    public void SprayAndTrailNeedThrottleWaterAndATrailer()
    {
        var ski = Load();
        ski.engineForce = 0;
        ski.FixedUpdate();
        Assert.False(Emits(ski.trail));
        Assert.False(Emits(ski.stem));
        ski.engineForce = 5;
        ski.FixedUpdate();
        Assert.True(Emits(ski.trail));
        Assert.True(Emits(ski.stem));
        // With the trailer removed and the craft lifted to y 5, neither effect emits, even at a
        // throttle of 5.
        FOcean.instance.envParam.trailer = null;
        ski.transform.position = new Vector3(0, 5, 0);
        ski.FixedUpdate();
        Assert.False(Emits(ski.trail));
        Assert.False(Emits(ski.stem));
    }
}
