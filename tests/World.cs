using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// the stand-in engine holds one world: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// builds objects as a scene would, on an empty world, in English unless a test says Spanish
public abstract class World
{
    protected GameControl control;
    protected GameObject hero, record, pause, victory, controls;
    protected GameObject[] hearts, icons;
    protected readonly Dictionary<string, Text> texts = new();

    /// <summary>
    /// xUnit makes a new instance for each test, so every test starts from a reset world in US
    /// English.
    /// </summary>
    protected World()
    {
        Engine.Reset();
        CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = new CultureInfo("en-US");
    }

    /// <summary>
    /// Only the UI culture changes, and that is what the stub's Application.systemLanguage reads.
    /// </summary>
    protected static void Spanish() => CultureInfo.CurrentUICulture = new CultureInfo("es-ES");

    protected static T Add<T>(string name, string tag = "Untagged") where T : Component, new() =>
        new GameObject(name) { tag = tag }.AddComponent<T>();

    protected static GameObject Inactive(string name) => new GameObject(name) { activeSelf = false };

    protected static void Run(float seconds)
    {
        // The step count is rounded, not truncated, so a float product just under 32 still gives
        // 32 steps for 3.2 s.
        for (int i = 0; i < Math.Round(seconds * 10); i++) Engine.Step(0.1f);
    }

    protected static void Load(string scene, Action build)
    {
        // Registers the builder under the scene name, then steps so that the load takes effect.
        Engine.scenes[scene] = build;
        SceneManager.LoadScene(scene);
        Engine.Step(0.1f);
    }

    protected static void Touch(Component target, Component other, string message = "OnTriggerEnter2D") =>
        target.SendMessage(message, other.GetComponent<Collider2D>());

    protected AudioSource Audio => control.GetComponent<AudioSource>();

    // a level's GameControl with its texts, panels, hearts, coin icons and the hero
    protected void Level(bool mainLvl = false)
    {
        control = Add<GameControl>("control", "control");
        control.gameObject.AddComponent<AudioSource>();
        control.mainLvl = mainLvl;
        hero = new GameObject("hero") { tag = "Player" };
        hero.AddComponent<Collider2D>();
        var health = Add<HealthSpritesManager>("hearts");
        // With three hearts, a health of 2 shows hearts 0 and 1, as the hit tests check.
        hearts = Enumerable.Range(0, 3).Select(i => new GameObject("heart")).ToArray();
        icons = Enumerable.Range(0, 3).Select(i => Inactive("coinIcon")).ToArray();
        Engine.Set(health, "hearts", hearts);
        var fields = new Dictionary<string, object>
        {
            ["_healtManager"] = health, ["_player"] = hero, ["body"] = hero.AddComponent<SpriteRenderer>(),
            ["_deadPlayer"] = Inactive("deadHero"), ["panelPausa"] = pause = Inactive("pause"),
            ["victoryPanel"] = victory = Inactive("victory"), ["controlPanel"] = controls = new GameObject("controls"),
            ["monedasGUI"] = icons, ["sonidoMorir"] = new AudioClip(), ["sonidoGanarMoneda"] = new AudioClip(),
        };
        foreach (var t in new[] { "txtTime", "txtCoins", "txtTargetTime", "txtContinue", "txtMainMenu", "txtTargetTimeFinal", "txtTimeFinal" })
        {
            fields[t] = texts[t] = Add<Text>(t);
        }
        record = new GameObject("record");
        // txtTargetTime sits under record, so the tests read record's activeSelf for the
        // target-time label.
        texts["txtTargetTime"].transform.parent = record.transform;
        foreach (var f in fields) Engine.Set(control, f.Key, f.Value);
    }
}
