// The scene as Unity would load it: its objects, their components and their Inspector values.
// The art is blank placeholders.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene in code, filling in what the Inspector would hold, and returns the ManagerGame
/// that Program drives.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Eight creatures size the creature slots, the info pages and the dinos sprites.
    /// </summary>
    public const int Creatures = 8;
    /// <summary>
    /// This count sizes the eggs, the specials, their info pages, the incubators and the hatched
    /// sprites.
    /// </summary>
    public const int Eggs = 8;

    // Objects are added so that the Starts that need an object that ManagerGame.Start hides (the
    // Effect's and the Gift's) run before it, as Unity's script order would set them.
    public static ManagerGame Load()
    {
        // The platform is set before any script starts, so the scripts take the phone path.
        Application.isMobilePlatform = true;

        // PocketBall's Start finds ManagerGame through this tag, so the tag must be set.
        GameObject code = Add("Code");
        code.tag = "Code";

        GameObject mainCamera = Add("Camera");
        // Camera.main looks up this tag, and Program's "tap" measures from it.
        mainCamera.tag = "MainCamera";
        mainCamera.transform.position = new Vector3(0f, 1f, -10f);
        mainCamera.AddComponent<Camera>();
        GameObject plane = Add("WebCamPlane", mainCamera);
        plane.AddComponent<MeshRenderer>();
        mainCamera.AddComponent<CameraScript>().webCameraPlane = plane;

        GameObject ball = Add("Ball");
        ball.tag = "Pokeball";
        // With speed 20 and 0.02-second frames, the ball moves 0.4 units a frame. The creature is
        // sqrt(1 + 121) ≈ 11.05 units away, so the ball reaches it in 28 frames.
        ball.transform.position = new Vector3(0f, -1f, -8f);
        ball.AddComponent<SphereCollider>().radius = 0.3f;
        ball.AddComponent<PocketBall>().speed = 20f;
        Add("BallEffect").AddComponent<Effect>();

        GameObject creature = Add("Creature");
        creature.transform.position = new Vector3(0f, 0f, 3f);
        Add("Mesh", creature).AddComponent<MeshRenderer>();
        // The collider child is placed at the creature's position so that a tap on "Collider" hits
        // at (0, 0, 3), using the default radius of 0.5.
        GameObject collider = Add("Collider", creature);
        collider.transform.position = creature.transform.position;
        collider.AddComponent<SphereCollider>();

        GameObject gift = Add("Gift");
        gift.AddComponent<SphereCollider>();
        GameObject box = Add("GiftBox", gift);
        box.AddComponent<MeshRenderer>();
        box.AddComponent<GiftEffect>();
        Gift giftScript = gift.AddComponent<Gift>();
        // This gives four prize sprites, Prize0 to Prize3.
        giftScript.giftSprites = Sprites("Prize", 4);
        giftScript.openGift = Blank("OpenGift");
        giftScript.closeGift = Blank("ClosedGift");
        giftScript.panelGift = Add("GiftPanel");
        giftScript.giftText = Label("GiftPanelText", giftScript.panelGift);
        giftScript.realGiftImage = Picture("GiftPanelImage", giftScript.panelGift).GetComponent<Image>();

        // IncubatorControl shares ManagerGame's object, because Program finds it with
        // manager.GetComponent.
        ManagerGame manager = code.AddComponent<ManagerGame>();
        IncubatorControl control = code.AddComponent<IncubatorControl>();
        code.AddComponent<AudioSource>();
        Add("CubemonEffect").AddComponent<EffectCubemon>();

        // These numbers are fixed here, since a start setting can replace only string fields.
        manager.minDist = 2f;
        manager.maxDist = 6f;
        manager.pricePixelballs = 30;
        manager.priceIncubator = 60;
        // Start settings can replace these ids. An empty value such as "adUnitIdBanner=" leaves
        // the stub ad without an id, so it fails to load.
        manager.zoneId = "rewardedVideo";
        manager.UnityAdsID = "unity-ads-game";
        manager.adUnitIdBanner = "admob-banner";
        manager.adUnitIdInterestitial = "admob-interstitial";
        manager.adUnitIdVideo = "admob-video";

        manager.pokeball = ball;
        manager.go = creature;
        manager.gift = gift;
        manager.mainCamera = mainCamera;
        manager.fondo = Add("Background");
        manager.inGame = Picture("InGame");
        manager.imageBtnPokedinos = Add("PokedinosBadge");
        manager.imageBtnEggs = Add("EggsBadge");
        manager.imageBtnSpecials = Add("SpecialsBadge");
        manager.imagePanelEggs = Picture("IncubatorPanelEgg");
        manager.imagePanelEndEgg = Picture("HatchedEgg");
        manager.imagePanelEndDino = Picture("HatchedSpecial");
        manager.videoReward = Add("VideoPrompt");
        // The video prompt starts hidden.
        manager.videoReward.SetActive(false);
        manager.videoText = Label("VideoPromptText", manager.videoReward);

        manager.consola = Label("Console");
        manager.consola.gameObject.AddComponent<AudioSource>();
        manager.morePocketBall = Label("MoreBalls");
        manager.pixelballsTextInGame = Label("Balls");
        manager.incubatorTextInGame = Label("Incubators");
        manager.moneyTextInGame = Label("Money");
        manager.pixelmonHunter = Label("Captures");
        manager.incubatorText = Label("EggsIncubators");
        manager.pricePixelballsText = Label("PriceBalls");
        manager.priceIncubatorText = Label("PriceIncubator");
        manager.pixelballsTextInShop = Label("ShopBalls");
        manager.incubatorTextInShop = Label("ShopIncubators");
        manager.moneyTextInShop = Label("ShopMoney");
        foreach (Text counter in new[] { manager.pixelballsTextInShop, manager.incubatorTextInShop, manager.moneyTextInShop })
        {
            // Each shop counter gets an Animation.
            counter.gameObject.AddComponent<Animation>();
        }
        // Screen lists these buttons whenever they are interactable.
        manager.btnBuyPixelballs = Add("BuyBalls").AddComponent<Button>();
        manager.btnBuyIncubator = Add("BuyIncubator").AddComponent<Button>();

        // Every panel is a root object with an Animator, and Screen reads its bools.
        manager.animPanelMenu = Panel("Menu");
        manager.animMenuPokedinos = Panel("Pokedinos");
        manager.animMenuEggs = Panel("Eggs");
        manager.animMenuSpecials = Panel("Specials");
        manager.animMenuShop = Panel("Shop");
        manager.animHelp = Panel("Help");
        manager.animInfo = Panel("Info");
        manager.animIncubator = Panel("IncubatorPanel");
        manager.animSpecials = Panel("SpecialInfo");

        manager.dinos = Sprites("Creature", Creatures);
        manager.buttons = new GameObject[Creatures];
        manager.panelInfo = new GameObject[Creatures];
        for (int i = 0; i < Creatures; i++)
        {
            // Each creature slot is an image with a Button and a count label, and its hidden info
            // page carries a scrolling effect.
            manager.buttons[i] = Picture("Slot" + i);
            manager.buttons[i].AddComponent<Button>();
            Label("Slot" + i + "Count", manager.buttons[i]);
            manager.panelInfo[i] = Page("Info" + i);
            EffectInfoPoke scroll = Add("Info" + i + "Scroll", manager.panelInfo[i]).AddComponent<EffectInfoPoke>();
            scroll.scrollSpeed = 1f;
            scroll.tileSizeX = 4f;
        }

        manager.buttonsEggs = new Button[Eggs];
        manager.buttonsSpecials = new Button[Eggs];
        manager.panelInfoSpecials = new GameObject[Eggs];
        manager.incubatorImage = new GameObject[Eggs];
        // These are Hatched0 to Hatched7. Screen marks egg i 'H' when its sprite is end[i].
        control.end = Sprites("Hatched", Eggs);
        // Both fields hold the same array, so the incubators filled in below are seen through
        // either of them.
        control.incubator = manager.incubatorImage;
        for (int i = 0; i < Eggs; i++)
        {
            // Eggs and specials both start locked, dark and half transparent.
            manager.buttonsEggs[i] = Locked("Egg" + i);
            manager.buttonsSpecials[i] = Locked("Special" + i);
            manager.panelInfoSpecials[i] = Page("SpecialInfo" + i);
            EffectInfoSpecial scroll = Add("SpecialInfo" + i + "Scroll", manager.panelInfoSpecials[i]).AddComponent<EffectInfoSpecial>();
            scroll.scrollSpeed = 1f;
            scroll.tileSizeY = 4f;

            manager.incubatorImage[i] = Picture("Incubator" + i);
            Incubator incubator = manager.incubatorImage[i].AddComponent<Incubator>();
            // Incubator i takes 60 + 30·i seconds, from 60 for the first to 270 for the eighth,
            // and starts with that full time.
            incubator.totalTime = 60f + 30f * i;
            incubator.currentTime = incubator.totalTime;
            incubator.timeText = Label("Incubator" + i + "Time", manager.incubatorImage[i]);
            incubator.timeImage = Picture("Incubator" + i + "Fill", manager.incubatorImage[i]).GetComponent<Image>();
        }
        return manager;
    }

    static GameObject Add(string name, GameObject parent = null)
    {
        GameObject obj = new GameObject(name);
        // A null parent leaves the object at the root.
        obj.transform.parent = parent?.transform;
        return obj;
    }

    static Text Label(string name, GameObject parent = null) => Add(name, parent).AddComponent<Text>();

    static GameObject Picture(string name, GameObject parent = null)
    {
        GameObject obj = Add(name, parent);
        obj.AddComponent<Image>();
        return obj;
    }

    static Animator Panel(string name) => Add(name).AddComponent<Animator>();

    /// <summary>
    /// A page starts inactive, so Screen does not list it and Raycast skips its colliders.
    /// </summary>
    static GameObject Page(string name)
    {
        GameObject page = Add(name);
        page.SetActive(false);
        return page;
    }

    // An egg or a special still to get: its button tinted dark.
    static Button Locked(string name)
    {
        GameObject obj = Picture(name);
        obj.GetComponent<Image>().sprite = Blank(name);
        obj.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.5f);
        return obj.AddComponent<Button>();
    }

    /// <summary>
    /// The sprite and its texture share the given name.
    /// </summary>
    static Sprite Blank(string name) => new Sprite { name = name, texture = new Texture2D { name = name } };

    /// <summary>
    /// Names are numbered from 0, so Sprites("Prize", 4) gives Prize0 to Prize3.
    /// </summary>
    static Sprite[] Sprites(string name, int count) => Enumerable.Range(0, count).Select(i => Blank(name + i)).ToArray();
}
