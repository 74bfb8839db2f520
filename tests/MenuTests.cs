using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// the intro, the menus, the camera, daily coins, hints, remains, the shop and the lights
public class MenuTests : World
{
    [Theory]
    [InlineData(false, "Lowy: Where am I?...Why I'm here?", "Lowy: I need to find answers...")]
    [InlineData(true, "Lowy: ¿Dónde estoy?...¿Porqué estoy aquí?", "Lowy: Necesito encontrar respuestas...")]
    public void TheIntroTalksWalksAndLoadsTheHub(bool spanish, string first, string second)
    {
        if (spanish) Spanish();
        var intro = Add<AnimacionInicial>("hero");
        var sprite = intro.gameObject.AddComponent<SpriteRenderer>();
        var anim = intro.gameObject.AddComponent<Animator>();
        var panel = Inactive("message");
        var text = Add<Text>("text");
        sprite.flipY = true;
        Engine.Set(intro, "_sprite", sprite);
        Engine.Set(intro, "mensaje", panel);
        Engine.Set(intro, "txtMensaje", text);
        Engine.Set(intro, "anim", anim);
        Engine.Step(0.1f);
        // A collision plus any key starts the intro: the sprite unflips, the message panel opens
        // and the first letter shows.
        intro.SendMessage("OnCollisionEnter2D");
        Input.anyKey = true;
        Engine.Step(0.1f);
        Assert.False(sprite.flipY);
        Assert.True(panel.activeSelf);
        Assert.Equal("L", text.text);
        // Text is typed one character per 0.1 s step, so a line of n characters takes n / 10
        // seconds.
        Run(first.Length / 10f);
        Assert.Equal(first, text.text);
        Assert.True(anim.GetBool("grounded") && anim.GetBool("caminar"));
        // The second line is complete after another 3.2 s plus its own typing time, and by then
        // the hero has walked past x = 10.
        Run(3.2f + second.Length / 10f);
        Assert.Equal(second, text.text);
        Assert.True(intro.transform.position.x > 10f);
        Run(3f);
        Assert.Equal("loadingScreen", SceneManager.GetActiveScene().name);
        Assert.Equal("lvlSelect", PlayerPrefs.GetString("nextLvl"));
    }

    [Fact]
    public void TheMenuReadsInSpanishOnlyInSpanish()
    {
        var english = Add<AutomaticLanguage>("english");
        var play = Add<Text>("play");
        play.text = "Play";
        Engine.Set(english, "btnJugar", play);
        // In English, AutomaticLanguage leaves the Play label as it was set.
        Engine.Step(0.1f);
        Assert.Equal("Play", play.text);
        Spanish();
        var menu = Add<AutomaticLanguage>("menu");
        // Each label is a Text whose object and field share a name.
        var labels = new[] { "btnJugar", "btnOpciones", "btnCalificar", "btnAtras", "txtSeleccionDeNivel", "btnBorrarDatos", "confirmacionBorrarDatos", "botonCancelar", "botonCreditos" }
            .Select(f => { var t = Add<Text>(f); Engine.Set(menu, f, t); return t; }).ToArray();
        Engine.Step(0.1f);
        Assert.Equal(new[] { "Jugar", "Opciones", "Calificar", "Atras", "Selección de nivel", "Borrar datos", "¿Borrar todos los datos?", "Cancelar", "Créditos" },
            labels.Select(t => t.text));
        // The fifth label, the level selection title, drops to size 10 from the default 14.
        Assert.Equal(10, labels[4].fontSize);
    }

    [Fact]
    public void BackGoesToTheMainMenu()
    {
        Add<BackButton>("back").BtnBack();
        Engine.Step(0.1f);
        Assert.Equal("mainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheCameraFollowsItsTargetOrThePlayer()
    {
        // A CameraControl with no objetivo follows the object tagged Player instead; both cameras
        // keep z at -10.
        var player = new GameObject("hero") { tag = "Player" };
        var target = new GameObject("target");
        var follows = Add<CameraControl>("camera");
        var fallsBack = Add<CameraControl>("camera2");
        Engine.Set(follows, "objetivo", target.transform);
        player.transform.position = new Vector3(1f, 2f, 0f);
        target.transform.position = new Vector3(5f, 6f, 0f);
        Engine.Step(0.1f);
        Assert.Equal(new Vector3(5f, 6f, -10f), follows.transform.position);
        Assert.Equal(new Vector3(1f, 2f, -10f), fallsBack.transform.position);
    }

    [Fact]
    public void TheSeasonSubtitleComesFromControlEventos()
    {
        Add<ControlEventos>("ControlEventos").mensaje = "Winter is here";
        var season = Add<ConfigurarTemporada>("season");
        var subtitle = Add<Text>("subtitle");
        Engine.Set(season, "subTitulo", subtitle);
        Engine.Step(0.1f);
        Assert.Equal("Winter is here", subtitle.text);
    }

    [Fact]
    public void FreeCoinsOncePerDay()
    {
        PlayerPrefs.SetInt("coins", 3);
        // The first panel of the day shows and adds 20 coins, 3 to 23; a second CountDays on the
        // same day stays hidden and adds nothing.
        Assert.True(FreeCoinsPanel().activeSelf);
        Assert.Equal(23, PlayerPrefs.GetInt("coins"));
        Assert.False(FreeCoinsPanel().activeSelf);
        Assert.Equal(23, PlayerPrefs.GetInt("coins"));
    }

    static GameObject FreeCoinsPanel()
    {
        // Each call builds a new CountDays with a hidden panel and steps once so it decides
        // whether to show it.
        var days = Add<CountDays>("days");
        var panel = Inactive("freeCoins");
        Engine.Set(days, "_panelFreeCoins", panel);
        Engine.Step(0.1f);
        return panel;
    }

    [Fact]
    public void TheCoinsHeldShow()
    {
        PlayerPrefs.SetInt("coins", 7);
        var text = Add<Text>("coinsText");
        Engine.Set(Add<CurrentCoins>("coins"), "coinsTxt", text);
        Engine.Step(0.1f);
        Assert.Equal("x7", text.text);
    }

    [Fact]
    public void RemainsVanishAfterTwoAndAHalfSeconds()
    {
        var remains = Add<DestruirConTiempo>("remains").gameObject;
        // The remains survive 2.4 s and are gone by 2.7 s.
        Run(2.4f);
        Assert.True(remains);
        Run(0.3f);
        Assert.False(remains);
    }

    [Fact]
    public void HintsFadeOnATouch()
    {
        var fade = Add<FadeOnUse>("hints");
        var parts = new Behaviour[] { Add<Image>("a"), Add<Image>("b"), Add<Text>("c"), Add<Text>("d") };
        var fields = new[] { "imgMoveSection", "imgJumpSection", "txtMoveSection", "txtJumpSection" };
        for (int i = 0; i < 4; i++) Engine.Set(fade, fields[i], parts[i]);
        Engine.Step(0.1f);
        Assert.Equal(1f, ((Image)parts[0]).color.a);
        // Any touch sets the alpha of both images and both texts to 0.003.
        Input.touches.Add(new Touch());
        Engine.Step(0.1f);
        Assert.All(parts, p => Assert.Equal(0.003f, p is Image m ? m.color.a : ((Text)p).color.a));
    }

    [Fact]
    public void ShopCardsShowPriceOwnedOrComingSoon()
    {
        // A saved warriorMask of 1 counts as owned, so its price reads Owned and is set to 0.
        PlayerPrefs.SetInt("warriorMask", 1);
        var items = new[] { Wereable.itemsName.pumpkinMask, Wereable.itemsName.warriorMask, Wereable.itemsName.noAvailable };
        var titles = items.Select(i => Add<Text>("title")).ToArray();
        var prices = items.Select(i => Add<Text>("price")).ToArray();
        var cards = items.Select((item, i) =>
        {
            var card = Add<Wereable>("card");
            card.gameObject.AddComponent<Button>();
            card.itemName = item;
            card.price = 50;
            Engine.Set(card, "_title", titles[i]);
            Engine.Set(card, "_price", prices[i]);
            return card;
        }).ToArray();
        Engine.Step(0.1f);
        Assert.StartsWith("Pumpkin Mask:\n\nSpooky", titles[0].text);
        Assert.Equal(new[] { "$ 50", "Owned" }, prices.Take(2).Select(p => p.text));
        Assert.Equal(0, cards[1].price);
        // The noAvailable card reads Coming soon and its button is disabled, while the other two
        // stay interactable.
        Assert.StartsWith("Coming soon!", titles[2].text);
        Assert.Equal(new[] { true, true, false }, cards.Select(c => c.GetComponent<Button>().interactable));
    }

    [Fact]
    public void LightsPulseAndFlicker()
    {
        var light = Add<AnimarLuz>("light");
        var sprite = light.gameObject.AddComponent<SpriteRenderer>();
        var flicker = Add<AnimarLuzAlpha>("flicker");
        var flame = flicker.gameObject.AddComponent<SpriteRenderer>();
        // Starting from an alpha of 40/255, the pulsing light dips to between 5 and 10 out of 255
        // and rises to between 70 and 75 over 100 steps (10 s).
        sprite.color = new Color(1f, 1f, 1f, 40f / 255);
        float min = 1f, max = 0f;
        for (int i = 0; i < 100; i++)
        {
            Engine.Step(0.1f);
            min = System.Math.Min(min, sprite.color.a);
            max = System.Math.Max(max, sprite.color.a);
            // At the third step the flickering flame is fully opaque; after ten seconds it sits
            // between 110 and 130 out of 255.
            if (i == 2) Assert.Equal(1f, flame.color.a);
        }
        Assert.InRange(min * 255, 5f, 10f);
        Assert.InRange(max * 255, 70f, 75f);
        Assert.InRange(flame.color.a * 255, 110f, 130f);
    }
}
