/*
 * Drives the game the way Program does. Each test starts from a freshly built scene, puts a hand
 * on or away from a button, sets trigger values and runs 0.1-second frames. It then checks stock,
 * colors, clone counts, carrier triggers and positions. Elapsed seconds are the sums of the
 * frames(...) calls since the first press.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One class: the stand-in's scene is shared, so these run one after another.
public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance per test, so every test starts from BuildScene's stock. The one
    /// frame runs each Start with both hands away and both triggers at 0.
    /// </summary>
    public GameTests()
    {
        Program.BuildScene();
        touch("Hand1", null, 0);
        frames(0.1f);
    }

    static void frames(float seconds)
    {
        // Runs round(seconds x 10) frames with no minimum of one, unlike Program: frames(9.9f) is
        // 99 frames and frames(0.04f) runs none.
        for (int i = 0; i < Math.Round(seconds * 10); i++) Engine.RunFrame(0.1f);
    }

    // Puts the hand on the button (null: away from all) and sets both triggers.
    static void touch(string hand, string button, float primary, float secondary = 0)
    {
        GameObject b = GameObject.Find(button);
        // Find(null) matches no object, since every object has a name, so a null button parks the
        // hand where Program does.
        GameObject.Find(hand).transform.position = b == null ? new Vector3(0, -10, 0) : b.transform.position;
        OVRInput.Set(OVRInput.Axis1D.PrimaryIndexTrigger, primary);
        OVRInput.Set(OVRInput.Axis1D.SecondaryIndexTrigger, secondary);
    }

    /// <summary>
    /// Looked up on each use, so it reads the current scene's Inventory rather than one from an
    /// earlier build.
    /// </summary>
    static Inventory stock { get { return GameObject.Find("MainPlayer").GetComponent<Inventory>(); } }
    static GameObject[] carriers { get { return Engine.scene.Where(o => o.name == "Carrier").ToArray(); } }

    static int count(string name) { return Engine.scene.Count(o => o.name == name); }
    static Color color(string button) { return GameObject.Find(button).GetComponent<Image>().color; }

    [Fact]
    public void AsteroidDriftsAlongItsOwnBackAxisSpinsAndTheEyeFacesThePlanet()
    {
        Transform asteroid = GameObject.Find("Asteroid").transform;
        // Turned 90 degrees about y, the forward axis is +x, so (-1, 0, 0) after ten frames is one
        // unit along the back axis.
        asteroid.localRotation = Quaternion.Euler(0, 90, 0);
        Vector3 start = asteroid.position;
        frames(1);
        Assert.Equal("(-1.00, 0.00, 0.00)", (asteroid.position - start).ToString());
        Assert.True((GameObject.Find("Rock").transform.localRotation * new Vector3(0, 1, 0)).x < -0.15f);

        // The eye at (0, 1, 0) faces the planet at (20, -5, 60), 63.53 away.
        Transform eye = GameObject.Find("Eye").transform;
        // (20, -6, 60) is the planet minus the eye, so forward scaled by that distance landing
        // there shows the eye's +z points at the planet.
        Assert.Equal("(20.00, -6.00, 60.00)", (eye.localRotation * new Vector3(0, 0, 63.5296f)).ToString());
    }

    [Fact]
    public void ProbeButtonBuildsOncePerTouchAndItsCopiesGoAfterTenSeconds()
    {
        touch("Hand1", "probeButton", 1);
        frames(0.1f);
        // A probe costs 5 bonds, 1 metal and 1 elec: 100, 10 and 10 become 95, 9 and 9.
        Assert.Equal(new[] { 95, 9, 9, 10, 500, 1 }, new[] { stock.bonds, stock.metals, stock.elec, stock.organics, stock.pop, stock.probes });
        Assert.Equal(Color.green, color("probeButton"));
        Assert.Equal(new Vector3(5.683f, -3.03f, 0), GameObject.Find("Probe(Clone)").transform.position);
        Assert.Equal(1, count("Satellite(Clone)"));

        // Holding the trigger on the button 9.9 s more builds nothing further. The copies outlast
        // the 10 s mark and are gone two frames later.
        frames(9.9f);
        Assert.Equal(1, stock.probes);
        Assert.Equal(1, count("Probe(Clone)"));
        frames(0.2f);
        Assert.Equal(0, count("Probe(Clone)") + count("Satellite(Clone)"));

        // Leaving the button with the trigger held turns it white again, and the next touch builds
        // once more.
        touch("Hand1", null, 1);
        frames(0.1f);
        Assert.Equal(Color.white, color("probeButton"));
        touch("Hand1", "probeButton", 1);
        frames(0.1f);
        Assert.Equal(2, stock.probes);
    }

    [Fact]
    public void BothTriggersBelowEightTenthsBuildNothingAndTheSecondHandAndTriggerCount()
    {
        // 0.79 on both triggers for 5 frames builds nothing, while 0.8 on the secondary alone,
        // with Hand2 on the button, builds one.
        touch("Hand1", "probeButton", 0.79f, 0.79f);
        frames(0.5f);
        Assert.Equal(0, stock.probes);

        touch("Hand1", null, 0);
        touch("Hand2", "probeButton", 0, 0.8f);
        frames(0.1f);
        Assert.Equal(1, stock.probes);
    }

    [Fact]
    public void ShipButtonSpendsStockAndAddsACarrierBetweenTheMarkers()
    {
        Assert.Equal(20, carriers.Single().transform.position.z);
        Assert.Null(GameObject.Find("Area1"));

        touch("Hand1", "shipButton", 1);
        frames(0.1f);
        // A ship costs 10 bonds, 2 each of metals, elec and organics, and 50 pop.
        Assert.Equal(new[] { 90, 8, 8, 8, 450, 1 }, new[] { stock.bonds, stock.metals, stock.elec, stock.organics, stock.pop, stock.cships });
        Assert.Equal(2, carriers.Length);
        // carriers follows scene order, so index 1 is the built carrier, between the markers' z of
        // 20 and 40.
        Assert.InRange(carriers[1].transform.position.z, 20, 40);
    }

    [Fact]
    public void LaunchSendsTheLastCarrierOnlyOnceActiveAndCountsDownToZero()
    {
        touch("Hand1", "shipButton", 1);
        frames(0.1f);
        touch("Hand1", "launchButton", 1);
        frames(0.5f);
        Text label = GameObject.Find("ColoniesLabel").GetComponent<Text>();
        Assert.Equal("1 Colonies", label.text);
        // Half a second on launch before setActive sends no carrier.
        Assert.Empty(carriers[1].GetComponent<Animator>().triggers);

        GameObject.Find("launchButton").GetComponent<LaunchColonyShip>().setActive();
        frames(0.3f);
        touch("Hand1", null, 0);
        Assert.Empty(carriers[0].GetComponent<Animator>().triggers);
        Assert.Contains("ToColonize", carriers[1].GetComponent<Animator>().triggers);
        Assert.Equal("0 Colonies", label.text);
        Assert.Equal(Color.red, label.color);

        // 0.3 + 9.6 = 9.9 s after launching, both carriers remain; 0.4 s more on launch leaves one
        // and no New Game Object.
        frames(9.6f);
        Assert.Equal(2, carriers.Length);
        touch("Hand1", "launchButton", 1);
        frames(0.4f);
        Assert.Single(carriers);
        Assert.Equal(0, count("New Game Object"));
    }

    [Fact]
    public void LaunchedShipColonizesThePlanetAfterFiveSeconds()
    {
        PlanetModel planet = GameObject.Find("PlanetGenerator").GetComponent<PlanetModel>();
        GameObject.Find("launchButton").GetComponent<LaunchColonyShip>().setActive();
        touch("Hand1", "launchButton", 1);
        // Colonizing lands between 5.0 s (0.3 + 4.7) and 5.3 s after the press began, while a New
        // Game Object exists.
        frames(0.3f);
        touch("Hand1", null, 0);
        frames(4.7f);
        Assert.False(planet.isColonized);
        Assert.Equal(1, count("New Game Object"));
        frames(0.3f);
        Assert.True(planet.isColonized);
        Assert.Equal(0, count("New Game Object"));
    }
}
