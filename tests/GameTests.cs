using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// the hub and the levels: coins, doors, the elder, enemies, the sword, the level control, the loading screen
public class GameTests : World
{
    [Fact]
    public void CoinsCountWhenTheHeroTouchesThem()
    {
        Load("lvl1", () => Level());
        var coin = Add<CoinLogic>("coin");
        var other = Add<Collider2D>("rock");
        Engine.Step(0.1f);
        // A collider that is not the hero's leaves the coin in place, and the count text stays
        // empty until the first coin is taken.
        Touch(coin, other);
        Engine.Step(0.1f);
        Assert.True(coin.gameObject);
        Assert.Equal("", texts["txtCoins"].text);
        Touch(coin, hero.transform);
        Engine.Step(0.1f);
        Assert.False(coin.gameObject);
        Assert.Equal("x1", texts["txtCoins"].text);
        Assert.Single(Audio.played);
        // AddCoin raises the same counter the coin did, so x1 becomes x2.
        control.AddCoin();
        Assert.Equal("x2", texts["txtCoins"].text);
    }

    [Fact]
    public void ClockCountsAndTheRecordShowsForFiveSeconds()
    {
        // A record of 12.5 seconds shows as 00:12:50: minutes, seconds and hundredths.
        PlayerPrefs.SetFloat("bestTimelvl1", 12.5f);
        Load("lvl1", () => Level());
        // Load has already stepped 0.1 s, so after one more second the clock is near 1.1 s and
        // reads 00:01:something.
        Run(1f);
        Assert.StartsWith("00:01:", texts["txtTime"].text);
        Assert.Equal("Target time: 00:12:50", texts["txtTargetTime"].text);
        Assert.True(record.activeSelf);
        // About 5.2 s have passed in all by here, so the record label is hidden.
        Run(4.1f);
        Assert.False(record.activeSelf);
    }

    [Fact]
    public void NoRecordHidesItAndSpanishLabelsShow()
    {
        // Spanish is set before Load so the level's labels are read in Spanish when it starts.
        Spanish();
        Load("lvl1", () => Level());
        Assert.False(record.activeSelf);
        Assert.Equal("Continuar", texts["txtContinue"].text);
        Assert.Equal("Menu Principal", texts["txtMainMenu"].text);
        PlayerPrefs.SetFloat("bestTimelvl1", 12.5f);
        // Loading the same scene again rebuilds it, this time with a stored record.
        Load("lvl1", () => Level());
        Assert.Equal("Mejor tiempo: 00:12:50", texts["txtTargetTime"].text);
    }

    [Fact]
    public void AHitHurtsOnceASecond()
    {
        Load("lvl1", () => Level());
        Run(1.1f);
        var body = hero.GetComponent<SpriteRenderer>();
        // Two hits in the same step cost one heart, 3 to 2, turn the hero red and play one sound.
        control.AddDamage(1);
        control.AddDamage(1);
        Assert.Equal(Color.red, body.color);
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(hearts, h => h.activeSelf));
        Assert.Single(Audio.played);
        // After another 1.1 s the hero is white again and a new hit counts, leaving one heart.
        Run(1.1f);
        Assert.Equal(Color.white, body.color);
        control.AddDamage(1);
        Assert.False(hearts[1].activeSelf);
    }

    [Fact]
    public void DeathRestartsTheLevelAndShowsAnAdFromTheSecondOn()
    {
        // ControlAds calls DontDestroyOnLoad in Start, which runs on the step below, so it
        // survives both Loads; an interval of 10 s keeps the final wait short.
        var ads = Add<ControlAds>("ControlAds");
        Engine.Set(ads, "intervalo", 10f);
        Engine.Step(0.1f);
        for (int death = 1; death <= 2; death++)
        {
            Load("lvl1", () => Level());
            // Three hits 1.1 s apart empty all three hearts.
            for (int i = 0; i < 3; i++)
            {
                Run(1.1f);
                control.AddDamage(1);
            }
            // One more step lets the death replace the hero with a deadHero clone.
            Engine.Step(0.1f);
            Assert.False(hero);
            Assert.NotNull(GameObject.Find("deadHero(Clone)"));
            Run(3.2f);
            // After the first death the flag is still true; after the second it has been cleared.
            Assert.Equal(death == 1, ads.sePuedeMostrarAd);
            Assert.Equal(death, PlayerPrefs.GetInt("cantidadMuertes"));
            Assert.NotNull(GameObject.Find("hero"));
        }
        // ControlAds adds deltaTime while the flag is false; these 100 steps of 0.1 s, on top of
        // the time already counted, pass the 10 s interval, reset the timer and set the flag true.
        Run(10f);
        Assert.True(ads.sePuedeMostrarAd);
    }

    [Fact]
    public void WinningThroughTheExitDoor()
    {
        // Five saved coins plus two taken in the level give 7, and two of the three coin icons
        // light up.
        PlayerPrefs.SetInt("coins", 5);
        Load("lvl1", () => Level());
        var door = Add<DoorLogic>("door");
        // Load's step plus 2 s puts the finish near 2.1 s, inside the 2 to 2.2 range checked for
        // the saved record.
        Run(2f);
        control.AddCoin();
        control.AddCoin();
        Touch(door, hero.transform);
        Engine.Step(0.1f);
        Assert.False(hero);
        Assert.True(victory.activeSelf);
        Assert.False(controls.activeSelf);
        Assert.StartsWith("Your time: 00:02:", texts["txtTimeFinal"].text);
        // With no earlier record, the final best-time label shows zero minutes and seconds.
        Assert.StartsWith("Best time:00:00:", texts["txtTargetTimeFinal"].text);
        Assert.Equal(new[] { true, true, false }, System.Array.ConvertAll(icons, i => i.activeSelf));
        Assert.Equal(7, PlayerPrefs.GetInt("coins"));
        Assert.InRange(PlayerPrefs.GetFloat("bestTimelvl1"), 2f, 2.2f);
        // NextLevel leaves through the loading screen and stores lvlSelect as the level to load.
        control.NextLevel();
        Engine.Step(0.1f);
        Assert.Equal("loadingScreen", SceneManager.GetActiveScene().name);
        Assert.Equal("lvlSelect", PlayerPrefs.GetString("nextLvl"));
    }

    [Theory]
    [InlineData(1f, 1f)]
    [InlineData(3f, 2f)]
    public void ARecordIsKeptUnlessBeaten(float record, float best)
    {
        PlayerPrefs.SetFloat("bestTimelvl1", record);
        Load("lvl1", () => Level());
        // Load's 0.1 s plus 1.9 s gives a time of 2.0 s: a record of 1 stays, and a record of 3
        // falls to 2.
        Run(1.9f);
        control.Ganar();
        Assert.Equal(best, PlayerPrefs.GetFloat("bestTimelvl1"), 0.01f);
    }

    [Fact]
    public void WinningInTheHubOnlySavesTimeAndCoins()
    {
        // mainLvl true marks the hub, where the time is saved under bestTimelvlSelect.
        Load("lvlSelect", () => Level(true));
        control.AddCoin();
        control.Ganar();
        Engine.Step(0.1f);
        Assert.True(hero);
        Assert.False(victory.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt("coins"));
        Assert.NotEqual(0f, PlayerPrefs.GetFloat("bestTimelvlSelect"));
    }

    [Fact]
    public void PauseStopsTimeUntilContinueOrMainMenu()
    {
        Load("lvl1", () => Level());
        control.BtnPausa();
        Run(1f);
        Assert.True(pause.activeSelf);
        // While paused, the clock stays at the 0.1 s of Load's step, which reads 00:00:10.
        Assert.Equal("00:00:10", texts["txtTime"].text);
        control.BtnContinue();
        Assert.False(pause.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        control.BtnPausa();
        // Main Menu from the pause sets timeScale back to 1 before going through the loading
        // screen.
        control.BtnMainMenu();
        Engine.Step(0.1f);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("loadingScreen", SceneManager.GetActiveScene().name);
        Assert.Equal("lvlSelect", PlayerPrefs.GetString("nextLvl"));
    }

    [Fact]
    public void TheTutorialDoorEndsTheTutorial()
    {
        Load("lvl1", () => Level());
        var door = Add<DoorLogic>("door");
        // The door is marked as the tutorial door and points at lvl2.
        Engine.Set(door, "tutorial", true);
        Engine.Set(door, "nivel", "lvl2");
        // Before the tutorial door is used, ControlTutorial shows the tutorial object and hides
        // the normal one.
        var (shown, normal) = Tutorial();
        Assert.True(shown.activeSelf);
        Assert.False(normal.activeSelf);
        Touch(door, hero.transform);
        Engine.Step(0.1f);
        Assert.Equal("loadingScreen", SceneManager.GetActiveScene().name);
        Assert.Equal("lvl2", PlayerPrefs.GetString("nextLvl"));
        (shown, normal) = Tutorial();
        // A fresh ControlTutorial built after the door was used shows the normal object, so the
        // door's effect lasts past the scene change.
        Assert.False(shown.activeSelf);
        Assert.True(normal.activeSelf);
    }

    static (GameObject, GameObject) Tutorial()
    {
        // Gives ControlTutorial new tutorial and normal objects, then steps once so it picks which
        // one to show.
        var tutorial = Add<ControlTutorial>("tutorialSwitch");
        GameObject shown = new GameObject("tutorial"), normal = new GameObject("normal");
        Engine.Set(tutorial, "tutorial", shown);
        Engine.Set(tutorial, "normal", normal);
        Engine.Step(0.1f);
        return (shown, normal);
    }

    [Fact]
    public void TheElderOpensTheGateForAHundredCoins()
    {
        PlayerPrefs.SetInt("coins", 120);
        Load("lvlSelect", () => Level(true));
        // The text is typed one character per step, so only N shows after the first step; paying
        // takes the saved coins from 120 to 21, and GameControl's _coins matches.
        var (_, gate, text) = Elder();
        Assert.Equal("N", text.text);
        Assert.Equal(21, PlayerPrefs.GetInt("coins"));
        Assert.Equal(21, control._coins);
        Run(2f);
        Assert.Equal("Now you can enter...", text.text);
        Assert.True(gate.enabled);
        // About 1.2 s after the full message, zona2 is saved as the string true and the gate
        // collider is switched off.
        Run(1.2f);
        Assert.Equal("true", PlayerPrefs.GetString("zona2"));
        Assert.False(gate.enabled);
    }

    [Fact]
    public void TheElderTurnsAwayThePoorAndGreetsThePaid()
    {
        Spanish();
        PlayerPrefs.SetInt("coins", 99);
        var (elder, gate, text) = Elder();
        Run(4f);
        Assert.Equal("Anciano: Necesitas $100 para pasar...", text.text);
        Assert.True(gate.enabled);
        Assert.Equal(99, PlayerPrefs.GetInt("coins"));
        // Saving zona2 and switching the elder off and on restarts it, now greeting a player who
        // has paid.
        PlayerPrefs.SetString("zona2", "true");
        elder.SetActive(false);
        elder.SetActive(true);
        Run(3f);
        Assert.Equal("Suerte en tu aventura...", text.text);
        Assert.False(gate.enabled);
    }

    static (GameObject, Collider2D, Text) Elder()
    {
        // The elder starts inactive so txtMensaje and _colliderViejo are set before
        // SetActive(true) lets it run.
        var elder = Inactive("elder");
        var talk = elder.AddComponent<ElderTalk>();
        var gate = Add<Collider2D>("gate");
        var text = Add<Text>("elderText");
        Engine.Set(talk, "txtMensaje", text);
        Engine.Set(talk, "_colliderViejo", gate);
        elder.SetActive(true);
        return (elder, gate, text);
    }

    [Fact]
    public void EnemiesWalkTurnAtLimitsAndHurtTheHero()
    {
        Load("lvl1", () => Level());
        var enemy = Enemy();
        var body = enemy.GetComponent<Rigidbody2D>();
        Assert.Equal(2f, body.velocity.x);
        Assert.Equal(1f, enemy.transform.rotation.w); // facing right: no turn
        Assert.True(enemy.GetComponent<Animator>().GetBool("caminar"));
        // A collider tagged limite turns the walk around, from 2 to -2.
        Touch(enemy, Add<Collider2D>("edge", "limite"));
        Engine.Step(0.1f);
        Assert.Equal(-2f, body.velocity.x);
        // Euler(0, 180, 0) is half a turn about y: y = sin 90° = 1 and w = cos 90° = 0.
        Assert.Equal(1f, enemy.transform.rotation.y, 5); // half a turn about y
        Run(1f);
        // Staying in contact with the hero costs one heart, so the third of three goes dark.
        Touch(enemy, hero.transform, "OnTriggerStay2D");
        Assert.False(hearts[2].activeSelf);
    }

    // an enemy under a parent with an AudioSource, with a dead body that vanishes
    EnemyLogic Enemy()
    {
        var enemy = Add<EnemyLogic>("enemy", "enemy");
        // The enemy plays its death sound on its parent's AudioSource, which the sword test reads.
        enemy.transform.parent = Add<AudioSource>("enemies").transform;
        enemy.gameObject.AddComponent<Rigidbody2D>();
        enemy.gameObject.AddComponent<Collider2D>();
        enemy.speed = 2f;
        Engine.Set(enemy, "anim", enemy.gameObject.AddComponent<Animator>());
        // The inactive deadEnemy is cloned when the enemy dies, and DestruirConTiempo later
        // removes the clone.
        var remains = Inactive("deadEnemy");
        remains.AddComponent<DestruirConTiempo>();
        Engine.Set(enemy, "deadBody", remains);
        Engine.Set(enemy, "sonidoMorir", new AudioClip());
        Engine.Step(0.1f);
        return enemy;
    }

    [Fact]
    public void AThrownSwordFliesAndKillsAnEnemy()
    {
        Load("lvl1", () => Level());
        var enemy = Enemy();
        var sounds = Thrower();
        Input.buttons.Add("Fire1");
        Engine.Step(0.1f);
        var sword = GameObject.Find("sword(Clone)");
        // The sword appears at the fire point and does not move on the step that throws it; two
        // more steps at 10 a second carry it from x 1 to 3.
        Assert.Equal(new Vector3(1f, 2f, 0f), sword.transform.position);
        Assert.Single(sounds.played);
        Run(0.2f);
        Assert.Equal(3f, sword.transform.position.x, 0.01f);
        // SwordLogic ignores colliders not tagged enemy, so touching the hero leaves the sword.
        Touch(sword.transform, hero.transform);
        Engine.Step(0.1f);
        Assert.True(sword);
        // The enemy's tag makes the sword send SubstractHealth 1 and destroy itself, and that one
        // point kills the enemy.
        Touch(sword.transform, enemy);
        Engine.Step(0.1f);
        Assert.False(sword);
        Assert.False(enemy.gameObject);
        Assert.Single(enemy.transform.parent.GetComponent<AudioSource>().played);
        Assert.NotNull(GameObject.Find("deadEnemy(Clone)"));
    }

    [Fact]
    public void NoOtherSwordUntilTheFireRatePasses()
    {
        Load("lvl1", () => Level());
        var sounds = Thrower();
        // Two presses on consecutive steps throw only once; after 3.2 s a third press throws
        // again.
        for (int i = 0; i < 2; i++)
        {
            Input.buttons.Add("Fire1");
            Engine.Step(0.1f);
        }
        Assert.Single(sounds.played);
        Run(3.2f);
        Input.buttons.Add("Fire1");
        Engine.Step(0.1f);
        Assert.Equal(2, sounds.played.Count);
    }

    // the hero's FireWeapon, with a fire point at (1, 2) and a sword prefab flying at 10 a second
    AudioSource Thrower()
    {
        var fire = hero.AddComponent<FireWeapon>();
        var point = new GameObject("firePoint");
        point.transform.position = new Vector3(1f, 2f, 0f);
        // The sword template stays inactive; its SwordLogic speed is 10, and FireWeapon holds its
        // Rigidbody2D.
        var sword = Inactive("sword");
        Engine.Set(sword.AddComponent<SwordLogic>(), "speed", 10f);
        Engine.Set(fire, "firePoint", point.transform);
        Engine.Set(fire, "swordPrefab", sword.AddComponent<Rigidbody2D>());
        Engine.Set(fire, "sonidoDisparo", new AudioClip());
        return hero.AddComponent<AudioSource>();
    }

    /// <summary>
    /// Set by Hub to the interact button that ControlInteractividad shows and hides.
    /// </summary>
    GameObject button;

    // the hub: the hero with ControlInteractividad and CArgarUltimaPosicion, and a manual door to lvl1
    void Hub()
    {
        Level(true);
        Engine.Set(hero.AddComponent<ControlInteractividad>(), "btnInteractuar", button = Inactive("interact"));
        Engine.Set(hero.AddComponent<CArgarUltimaPosicion>(), "_player", hero.transform);
        var door = Add<DoorLogic>("door");
        // The hub later places the hero at this door position, 12.5, 3.
        door.transform.position = new Vector3(12.5f, 3f, 0f);
        // With automatica false the door is manual and waits for the interact button.
        Engine.Set(door, "automatica", false);
        Engine.Set(door, "nivel", "lvl1");
    }

    [Fact]
    public void AManualDoorTakesTheHeroThroughTheLoadingScreen()
    {
        Load("lvlSelect", Hub);
        var door = GameObject.Find("door").transform;
        // Entering the door's trigger shows the button and leaving hides it; the second entry
        // before the click gives the button a door to send Activar to.
        Touch(door, hero.transform);
        Assert.True(button.activeSelf);
        Touch(door, hero.transform, "OnTriggerExit2D");
        Assert.False(button.activeSelf);
        Touch(door, hero.transform);
        // LoadingScreen loads the level stored in nextLvl in its Start, so the two steps go first
        // to loadingScreen and then to lvl1.
        Engine.scenes["loadingScreen"] = () => Add<LoadingScreen>("loading");
        Engine.scenes["lvl1"] = () => Level();
        hero.GetComponent<ControlInteractividad>().BtnInteractuar();
        Engine.Step(0.1f);
        Assert.Equal("loadingScreen", SceneManager.GetActiveScene().name);
        Engine.Step(0.1f);
        Assert.Equal("lvl1", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void BackInTheHubTheHeroStandsAtTheLastDoor()
    {
        var log = new StringWriter();
        var console = Console.Out;
        // Console output is captured so the test can check that loading with no saved door writes
        // nothing.
        Console.SetOut(log);
        Load("lvlSelect", Hub); // no door saved yet: the hero stays where the scene puts him
        Console.SetOut(console);
        Assert.Empty(log.ToString());
        Assert.Equal(new Vector3(0f, 0f, 0f), hero.transform.position);
        // The door is saved under a culture that writes 12,5, and the culture is still es-ES at
        // the reload, yet the hero must land at 12.5, 3.
        CultureInfo.CurrentCulture = new CultureInfo("es-ES"); // a decimal comma
        Touch(GameObject.Find("door").transform, hero.transform);
        Load("lvlSelect", Hub);
        Assert.Equal(new Vector3(12.5f, 3f, 0f), hero.transform.position);
    }
}
