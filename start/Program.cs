/*
 * Builds a fresh scene of named objects that the game components look up, with a starting stock of
 * 100 bonds, 10 metals, 10 elec, 10 organics and 500 pop. Main then reads standard input line by
 * line. The line "activate" calls setActive on the launch button; any other line of two or more
 * words places Hand1 on a button, sets the primary trigger and runs 0.1-second frames. After every
 * line, whatever it held, one line of state is printed. BuildScene clears the shared Engine scene
 * first, so it must run before any frame.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// Plays Unity's part: builds the scene that src/ expects, runs frames and feeds the controllers.
public static class Program
{
    /// <summary>
    /// Parking spot for hands. Every part has a 1-unit collider, so two bounds overlap only when
    /// every axis differs by at most 1; buttons sit at y 0, so a hand at y -10 touches nothing.
    /// </summary>
    static readonly Vector3 away = new Vector3(0, -10, 0);

    public static void BuildScene()
    {
        Engine.NewScene();
        Inventory stock = new GameObject("MainPlayer").AddComponent<Inventory>();
        (stock.bonds, stock.metals, stock.elec, stock.organics, stock.pop) = (100, 10, 10, 10, 500);
        new GameObject("PlanetGenerator").AddComponent<PlanetModel>();

        // Made as a prefab, so it stays out of Engine.scene, and neither Find nor the state dump
        // sees it.
        GameObject carrier = new GameObject("Carrier", true);
        carrier.AddComponent<Animator>();
        GameObject carrierAnim = new GameObject("CarrierAnim");
        carrierAnim.tag = "CarrierAnim";
        carrierAnim.AddComponent<Transport>().carrier = carrier;
        // The order of these two SetParent calls makes Area1 GetChild(0) and Area2 GetChild(1).
        part("Area1", new Vector3(0, 2, 20)).transform.SetParent(carrierAnim.transform);
        part("Area2", new Vector3(0, 2, 40)).transform.SetParent(carrierAnim.transform);

        GameObject hand1 = part("Hand1", away), hand2 = part("Hand2", away);
        GameObject probe = new GameObject("Probe", true), satellite = new GameObject("Satellite", true);
        // Buttons sit 2 apart on x (-2, 0, 2). With 1-unit colliders, a hand on one button
        // overlaps no other: a gap of 2 exceeds the 1 that bounds allow.
        BuildProbe probeButton = button<BuildProbe>("probeButton", -2);
        (probeButton.prob, probeButton.satu, probeButton.Hand1, probeButton.Hand2) = (probe, satellite, hand1, hand2);
        BuildShip shipButton = button<BuildShip>("shipButton", 0);
        (shipButton.prob, shipButton.satu, shipButton.Hand1, shipButton.Hand2) = (probe, satellite, hand1, hand2);
        LaunchColonyShip launchButton = button<LaunchColonyShip>("launchButton", 2);
        (launchButton.Hand1, launchButton.Hand2) = (hand1, hand2);
        launchButton.colonyAmount = new GameObject("ColoniesLabel").AddComponent<Text>();

        AsteroidMove asteroid = part("Asteroid", new Vector3(3, 4, 30)).AddComponent<AsteroidMove>();
        asteroid.asteroid = part("Rock", new Vector3(3, 4, 30));
        asteroid.eye = part("Eye", new Vector3(0, 1, 0));
        asteroid.target = part("Planet", new Vector3(20, -5, 60)).transform;
    }

    static GameObject part(string name, Vector3 position)
    {
        GameObject o = new GameObject(name);
        o.transform.position = position;
        o.AddComponent<Collider>();
        return o;
    }

    /// <summary>
    /// Adds an Image so the state dump has a color to read, then the requested component; T needs
    /// new() because AddComponent does.
    /// </summary>
    static T button<T>(string name, float x) where T : Component, new()
    {
        GameObject o = part(name, new Vector3(x, 0, 0));
        o.AddComponent<Image>();
        return o.AddComponent<T>();
    }

    static void Main()
    {
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Compared on the trimmed line, so surrounding spaces are allowed, but any extra word
            // makes it a button command.
            if (line.Trim() == "activate")
                GameObject.Find("launchButton").GetComponent<LaunchColonyShip>().setActive();
            else if (words.Length >= 2)
            {
                // "probe" becomes probeButton. An unknown name gives null, which parks the hand
                // away, so the trigger presses nothing.
                GameObject button = GameObject.Find(words[0] + "Button");
                GameObject.Find("Hand1").transform.position = button == null ? away : button.transform.position;
                // Only the primary trigger changes; nothing here sets the secondary, so it stays
                // 0. A number that float.Parse rejects throws and ends the program.
                OVRInput.Set(OVRInput.Axis1D.PrimaryIndexTrigger, float.Parse(words[1], CultureInfo.InvariantCulture));
                float seconds = words.Length > 2 ? float.Parse(words[2], CultureInfo.InvariantCulture) : 0.1f;
                // Frames = max(1, round(seconds x 10)): 0.34 runs 3 frames, 0.01 still runs 1, and
                // 0.25 runs 2 because Math.Round rounds 2.5 to even.
                for (int i = 0; i < Math.Max(1, (int)Math.Round(seconds * 10)); i++)
                    Engine.RunFrame(0.1f);
            }

            Inventory s = GameObject.Find("MainPlayer").GetComponent<Inventory>();
            Text label = GameObject.Find("ColoniesLabel").GetComponent<Text>();
            string state = $"bonds={s.bonds} metals={s.metals} elec={s.elec} organics={s.organics} pop={s.pop} probes={s.probes} cships={s.cships} | \"{label.text}\" {label.color} |";
            foreach (string b in new[] { "probe", "ship", "launch" })
                state += $" {b}={GameObject.Find(b + "Button").GetComponent<Image>().color}";
            state += " | colonized=" + GameObject.Find("PlanetGenerator").GetComponent<PlanetModel>().isColonized + " | carriers:";
            // Only objects named exactly Carrier are listed, each with the triggers its Animator
            // has collected.
            foreach (GameObject c in Engine.scene.Where(o => o.name == "Carrier"))
                state += $" {c.transform.position}[{string.Join(",", c.GetComponent<Animator>().triggers)}]";
            // Copies are counted by the (Clone) suffix that Instantiate appends to the original's
            // name.
            state += $" | copies: probe={Engine.scene.Count(o => o.name == "Probe(Clone)")} satellite={Engine.scene.Count(o => o.name == "Satellite(Clone)")}";
            Console.WriteLine(state + " | asteroid=" + GameObject.Find("Asteroid").transform.position);
        }
    }
}
