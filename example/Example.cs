// A start: does the host's part for the game's scripts on the stand-in engine. It builds the hub, the
// loading screen and a level as their scenes would, plays them as a player would and prints what the
// screen shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Example
{
    /// <summary>
    /// Holds the GameControl that Control builds for the current scene. Each scene build replaces
    /// it, and the same goes for hero, hearts, icons and the texts below.
    /// </summary>
    static GameControl control;
    static GameObject hero;
    static GameObject[] hearts, icons;
    static Text txtTime, txtCoins, txtTimeFinal, txtTargetTimeFinal;

    static void Main()
    {
        // Engine.Step builds a pending scene at the start of a frame by calling the builder stored
        // under its name, and only then runs Start on new scripts.
        Engine.scenes["lvlSelect"] = Hub;
        // The loading scene holds only a LoadingScreen, whose Start loads the level name saved
        // under Constants.nextLevelKeyName. Reaching lvl1 through it therefore takes a further
        // frame.
        Engine.scenes["loadingScreen"] = () => At("loading", 0f).AddComponent<LoadingScreen>();
        Engine.scenes["lvl1"] = Level;
        SceneManager.LoadScene("lvlSelect");
        Frames(1);
        Say("hero at " + hero.transform.position + ", camera at " + GameObject.Find("camera").transform.position);
        // The hero's Collider2D is passed as the argument, the way a physics trigger would pass
        // it.
        Touch(GameObject.Find("door"), hero);
        // Find skips inactive objects, so this is true only once something has set the interact
        // button active.
        Say("interact button shown: " + (bool)GameObject.Find("interact"));
        // This sends Activar to the door last stored by ControlInteractividad. It throws if no
        // door has been stored.
        hero.GetComponent<ControlInteractividad>().BtnInteractuar();
        Frames(3);
        Touch(GameObject.Find("coin"), hero);
        Frames(1);
        Say("coins " + txtCoins.text);
        var enemy = GameObject.Find("enemy");
        Say("enemy walks at " + enemy.GetComponent<Rigidbody2D>().velocity.x);
        Touch(enemy, GameObject.Find("limite"));
        Frames(1);
        Say("enemy turns, walks at " + enemy.GetComponent<Rigidbody2D>().velocity.x);
        // Each frame is 0.1 s, so these ten frames let 1 s of game time pass.
        Frames(10);
        // There is one OnTriggerStay2D per frame for five frames, as if the enemy stayed on the
        // hero that long.
        for (int i = 0; i < 5; i++)
        {
            Touch(enemy, hero, "OnTriggerStay2D");
            Frames(1);
        }
        // HealthSpritesManager keeps active exactly the hearts whose index is below the health it
        // was last given.
        Say("hearts shown: " + hearts.Count(h => h.activeSelf));
        // Input is cleared at the end of every Engine.Step, so the button counts as pressed during
        // one frame only.
        Input.buttons.Add("Fire1");
        Frames(2);
        // The copy is named sword(Clone) by Instantiate. Find skips the inactive prefab named
        // sword, so it returns only the flying copy.
        var sword = GameObject.Find("sword(Clone)");
        Say("sword flies, at " + sword.transform.position);
        Touch(sword, enemy);
        Frames(1);
        // A destroyed object tests false, so !enemy is true once the sword's SubstractHealth call
        // has led to its destruction.
        Say("enemy gone: " + !enemy + ", dead body: " + (bool)GameObject.Find("deadEnemy(Clone)"));
        Touch(GameObject.Find("exit"), hero);
        Frames(1);
        Say(txtTimeFinal.text + " | " + txtTargetTimeFinal.text + " | coin icons: " + icons.Count(c => c.activeSelf));
        control.NextLevel();
        Frames(3);
        Say("hero at " + hero.transform.position + ", coins saved: " + PlayerPrefs.GetInt(Constants.coinsKeyName));
    }

    static void Frames(int count)
    {
        // Each step advances 0.1 s scaled by Time.timeScale. With timeScale at 0, Update still
        // runs but Time.deltaTime is 0.
        for (int i = 0; i < count; i++) Engine.Step(0.1f);
    }

    /// <summary>
    /// The other object needs a Collider2D. Without one, null is passed as the argument.
    /// </summary>
    static void Touch(GameObject target, GameObject other, string message = "OnTriggerEnter2D") =>
        target.SendMessage(message, other.GetComponent<Collider2D>());

    /// <summary>
    /// This reads txtTime, so it can only be called after a scene built through Control has set
    /// that field.
    /// </summary>
    static void Say(string what) => Console.WriteLine($"[{SceneManager.GetActiveScene().name} {txtTime.text}] {what}");

    static GameObject At(string name, float x, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = new Vector3(x, 0f, 0f);
        return go;
    }

    /// <summary>
    /// Setting activeSelf directly calls no OnEnable. Engine.Step skips the scripts on such an
    /// object until SetActive(true).
    /// </summary>
    static GameObject Inactive(string name) => new GameObject(name) { activeSelf = false };

    static void Hub()
    {
        Control(true);
        // Engine.Set writes private fields by reflection. All of these must be set before the next
        // Engine.Step calls Start.
        Engine.Set(hero.AddComponent<CArgarUltimaPosicion>(), "_player", hero.transform);
        Engine.Set(hero.AddComponent<ControlInteractividad>(), "btnInteractuar", Inactive("interact"));
        At("camera", 0f).AddComponent<CameraControl>();
        var door = At("door", 12f).AddComponent<DoorLogic>();
        Engine.Set(door, "automatica", false);
        Engine.Set(door, "nivel", "lvl1");
    }

    static void Level()
    {
        Control(false);
        var fire = hero.AddComponent<FireWeapon>();
        hero.AddComponent<AudioSource>();
        var sword = Inactive("sword");
        Engine.Set(sword.AddComponent<SwordLogic>(), "speed", 10f);
        Engine.Set(fire, "firePoint", At("firePoint", 1f).transform);
        Engine.Set(fire, "swordPrefab", sword.AddComponent<Rigidbody2D>());
        Engine.Set(fire, "sonidoDisparo", new AudioClip());
        At("coin", 3f).AddComponent<CoinLogic>();
        // The limits at x 4 and 8 enclose the enemy at x 6, so it meets one whichever way it
        // walks.
        At("limite", 8f, "limite").AddComponent<Collider2D>();
        At("limite", 4f, "limite").AddComponent<Collider2D>();
        var enemy = At("enemy", 6f, "enemy");
        enemy.transform.parent = At("enemies", 6f).transform;
        enemy.transform.parent.gameObject.AddComponent<AudioSource>();
        enemy.AddComponent<Rigidbody2D>();
        enemy.AddComponent<Collider2D>();
        var logic = enemy.AddComponent<EnemyLogic>();
        logic.speed = 2f;
        // The remains stay inactive, so Find cannot find them. Only a copy made from them, named
        // deadEnemy(Clone), is active.
        var remains = Inactive("deadEnemy");
        remains.AddComponent<DestruirConTiempo>();
        Engine.Set(logic, "anim", enemy.AddComponent<Animator>());
        Engine.Set(logic, "deadBody", remains);
        Engine.Set(logic, "sonidoMorir", new AudioClip());
        At("exit", 20f).AddComponent<DoorLogic>();
    }

    // GameControl with its texts, panels, hearts and coin icons, and the hero
    static void Control(bool mainLvl)
    {
        // Loading a scene kills every object not marked kept, so each scene builds its own control
        // and hero, and these static fields are bound anew.
        control = At("control", 0f, "control").AddComponent<GameControl>();
        control.gameObject.AddComponent<AudioSource>();
        control.mainLvl = mainLvl;
        hero = At("hero", 0f, "Player");
        hero.AddComponent<Collider2D>();
        var health = At("hearts", 0f).AddComponent<HealthSpritesManager>();
        Engine.Set(health, "hearts", hearts = new[] { At("heart", 0f), At("heart", 0f), At("heart", 0f) });
        icons = new[] { Inactive("coinIcon"), Inactive("coinIcon"), Inactive("coinIcon") };
        var texts = new[] { "txtTime", "txtCoins", "txtTargetTime", "txtContinue", "txtMainMenu", "txtTargetTimeFinal", "txtTimeFinal" }
            .ToDictionary(name => name, name => At(name, 0f).AddComponent<Text>());
        texts["txtTargetTime"].transform.parent = At("record", 0f).transform;
        (txtTime, txtCoins, txtTimeFinal, txtTargetTimeFinal) = (texts["txtTime"], texts["txtCoins"], texts["txtTimeFinal"], texts["txtTargetTimeFinal"]);
        // Each key must name a field of GameControl. For a name with no such field, GetField gives
        // null and SetValue throws.
        foreach (var text in texts) Engine.Set(control, text.Key, text.Value);
        Engine.Set(control, "_healtManager", health);
        Engine.Set(control, "_player", hero);
        Engine.Set(control, "body", hero.AddComponent<SpriteRenderer>());
        Engine.Set(control, "_deadPlayer", Inactive("deadHero"));
        Engine.Set(control, "panelPausa", Inactive("pause"));
        Engine.Set(control, "victoryPanel", Inactive("victory"));
        Engine.Set(control, "controlPanel", At("controls", 0f));
        Engine.Set(control, "monedasGUI", icons);
        Engine.Set(control, "sonidoMorir", new AudioClip());
        Engine.Set(control, "sonidoGanarMoneda", new AudioClip());
    }
}
