/*
 * Tests drive the whole game through Program.Run text commands (restart, press, tap, wait, gyro,
 * jump). They read the results back from the ManagerGame on the "Code" object, from PlayerPrefs,
 * and from the log that Debug.Log writes to Console.Error. Engine, Time, Input and PlayerPrefs are
 * all static, so one test's scene would leak into another's; that is why the assembly turns test
 * parallelization off. Restart passes host settings before the restart command, so one test can
 * start several games in a row; their saved values carry over because only the constructor wipes
 * PlayerPrefs.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using GoogleMobileAds.Api;
using GooglePlayGames.Native.Cwrapper;
using GooglePlayGames.Native.PInvoke;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game afresh, with nothing saved, through the example's host: its scene, its
// commands and the engine stand-in's frame loop.
public class GameTests
{
    /// <summary>
    /// Collects everything written to Console.Error, which is where Debug.Log goes, so tests can
    /// count the ad services' messages.
    /// </summary>
    readonly StringWriter log = new StringWriter();
    ManagerGame game;

    /// <summary>
    /// The order matters: prefs are wiped before the first restart so it finds no save, and the
    /// error stream is redirected before it so its log is captured.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Console.SetError(log);
        Restart();
    }

    /// <summary>
    /// Settings are stored before "restart" so the new game reads them. The log is cleared first,
    /// so later counts only see this game's output; the three "rewarded video loaded" lines
    /// expected later depend on that. PlayerPrefs are not touched here, so a second Restart
    /// continues the saved game.
    /// </summary>
    void Restart(params string[] settings)
    {
        Program.settings = settings;
        log.GetStringBuilder().Clear();
        Run("restart");
        // Looked up again after each restart, so that game refers to the ManagerGame in the scene
        // now loaded.
        game = Find("Code").GetComponent<ManagerGame>();
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            // A reply containing "unknown" fails the test, so a mistyped command cannot pass
            // silently by doing nothing.
            Assert.DoesNotContain("unknown", Program.Run(command));
        }
    }

    /// <summary>
    /// Takes the first object with that name in scene order, active or not. It throws when none is
    /// left, for instance after Object.Destroy has removed it.
    /// </summary>
    static GameObject Find(string name) => Engine.objects.First(o => o.name == name);

    static Text GiftText => Find("GiftPanelText").GetComponent<Text>();

    /// <summary>
    /// The condition is checked before each step, so nothing runs when it already holds. The test
    /// fails once more than most seconds (counted in Program.Step units) have gone by without it.
    /// With most = 40 the last allowed check is at waited = 40.
    /// </summary>
    void WaitFor(Func<bool> shown, float most)
    {
        for (float waited = 0f; !shown(); waited += Program.Step)
        {
            Assert.True(waited <= most, "not shown in " + most + " s");
            Run("wait 0.02");
        }
    }

    void ShowCreature()
    {
        Run("press Play");
        // The creature appears only after Play and some seconds of searching; 40 s leaves room for
        // the slowest search.
        WaitFor(() => game.go.activeSelf, 40f);
    }

    void Catch()
    {
        ShowCreature();
        // The extra second lets the thrown ball finish its flight and the capture be counted.
        Run("tap Creature", "tap Ball", "wait 1");
    }

    /// <summary>
    /// An egg counts as owned when its button image is white; the others are tinted.
    /// </summary>
    int OwnedEggs() => game.buttonsEggs.Count(b => b.image.color == Color.white);

    /// <summary>
    /// Two unit quaternions give the same rotation when their dot product is near 1 or near -1,
    /// because q and -q are equal as rotations. A bound of 0.9999 allows about 1.6 degrees of
    /// difference.
    /// </summary>
    static void Near(Quaternion expected, Quaternion actual)
    {
        float dot = expected.x * actual.x + expected.y * actual.y + expected.z * actual.z + expected.w * actual.w;
        Assert.True(Math.Abs(dot) > 0.9999f, expected + " != " + actual);
    }

    [Fact]
    public void NewGameStartsFromTheFirstValues()
    {
        // A new game writes its starting values straight away: 10 balls, 1 incubator, 100 coins.
        Assert.Equal((10, 1, 100), (PlayerPrefs.GetInt("PocketBall"), PlayerPrefs.GetInt("TotalIncubator"), PlayerPrefs.GetInt("Money")));
        Assert.Equal((10, 1, 100), (game.pixelballsCount, game.totalIncubator, game.money));
        // The playing time is saved every frame, so after the single restart frame it is at most
        // 0.05 s.
        Assert.InRange(float.Parse(PlayerPrefs.GetString("TimeInGame"), CultureInfo.InvariantCulture), 0f, 0.05f);
        Assert.All(Enumerable.Range(0, Scene.Creatures), i => Assert.Equal(0, PlayerPrefs.GetInt("Pixelmon" + i)));
        // No creature is caught yet, so every creature button is locked and its count text hidden.
        Assert.All(game.buttons, b => Assert.False(b.GetComponent<Button>().interactable || b.GetComponentInChildren<Text>().enabled));
        Assert.All(game.buttonsEggs.Concat(game.buttonsSpecials), b => Assert.False(b.interactable));
        Assert.All(game.incubatorImage.Append(game.pokeball).Append(game.go).Append(game.gift), o => Assert.False(o.activeSelf));
        Assert.True(game.animPanelMenu.bools["MenuOn"] && game.fondo.activeSelf && BannerView.showing && Advertisement.IsReady());
        Assert.Equal(("30", "60"), (game.pricePixelballsText.text, game.priceIncubatorText.text));
        Assert.StartsWith("You ", GiftText.text.Replace("Great!! ", ""));
        // The gift is placed on a ring between minDist and maxDist from the origin, at the
        // camera's height.
        Assert.InRange(Vector3.Distance(game.gift.transform.position, Vector3.zero), game.minDist, game.maxDist);
        Assert.Equal(game.mainCamera.transform.position.y, game.gift.transform.position.y);
        Assert.Contains(game.go.GetComponentInChildren<MeshRenderer>().material.mainTexture, game.dinos.Select(d => d.texture));
    }

    [Fact]
    public void ContinuedGameBringsBackWhatWasSaved()
    {
        Catch();
        // Catches one creature, buys an incubator (so two are free), grants special 6, and marks
        // eggs 1, 2 and 5 as caught.
        Run("press BuyIncubator", "press SpecialsSave 6", "press EggCatch 1", "press EggCatch 2", "press EggCatch 5");
        // Eggs 2 and 5 go into incubators 10 s apart, so the two timers must be restored to
        // different values.
        Run("press OpenPanelEggs 2", "press YesPanelEggs", "wait 10", "press OpenPanelEggs 5", "press YesPanelEggs", "wait 1");
        float[] times = game.incubatorImage.Select(i => i.GetComponent<Incubator>().currentTime).ToArray();
        var saved = (game.pixelballsCount, game.totalIncubator, game.money, game.pixelmonHunter.text);
        float played = float.Parse(PlayerPrefs.GetString("TimeInGame"), CultureInfo.InvariantCulture);

        Restart();

        Assert.Equal(saved, (game.pixelballsCount, game.totalIncubator, game.money, game.pixelmonHunter.text));
        // The continued game picks up the saved playing time plus the one Program.Step of the
        // restart frame, to three decimals.
        Assert.Equal(played + Program.Step, float.Parse(game.totalTimeGame, CultureInfo.InvariantCulture), 3);
        Assert.True(played > 10f);
        Assert.Single(game.buttons, b => b.GetComponent<Button>().interactable);
        Assert.Equal(new[] { 6 }, Enumerable.Range(0, Scene.Eggs).Where(i => game.buttonsSpecials[i].interactable));
        Assert.Equal(new[] { 1, 2, 5 }, Enumerable.Range(0, Scene.Eggs).Where(i => game.buttonsEggs[i].image.color == Color.white));
        // Only the eggs placed in incubators show their incubator again after loading.
        Assert.Equal(new[] { 2, 5 }, Enumerable.Range(0, Scene.Eggs).Where(i => game.incubatorImage[i].activeSelf));
        // A restored timer may have run down by at most 0.05 s since the save, and never up.
        Assert.All(Enumerable.Range(0, Scene.Eggs), i => Assert.InRange(game.incubatorImage[i].GetComponent<Incubator>().currentTime, times[i] - 0.05f, times[i]));
    }

    [Fact]
    public void EveryFrameShowsTheCountersAndSavesTheTimes()
    {
        // Egg 0 goes into the only incubator, leaving none free; then balls are set to 0 and coins
        // to 30.
        Run("press EggCatch 0", "press OpenPanelEggs 0", "press YesPanelEggs", "press Pokedinos true");
        game.pixelballsCount = 0;
        game.money = 30;
        Run("wait 10");
        // Counters at zero are drawn red: 0 balls, and 0 free incubators after the only one was
        // used.
        Assert.All(new[] { game.pixelballsTextInGame, game.pixelballsTextInShop, game.incubatorTextInShop, game.incubatorText }, t => Assert.Equal(Color.red, t.color));
        Assert.Equal(("0", "X 0", "30"), (game.pixelballsTextInGame.text, game.incubatorText.text, game.moneyTextInShop.text));
        // 30 coins is exactly the ball price, so the coin text stays white, the ball button is
        // enabled and the incubator button (60) is not.
        Assert.Equal(Color.white, game.moneyTextInGame.color);
        Assert.True(game.morePocketBall.enabled && game.animMenuPokedinos.bools["PokedinosOn"]);
        Assert.True(game.btnBuyPixelballs.interactable);
        Assert.False(game.btnBuyIncubator.interactable);
        Assert.InRange(float.Parse(PlayerPrefs.GetString("TimeInGame"), CultureInfo.InvariantCulture), 9.9f, 10.1f);
        // The first comma-separated field is skipped; the rest hold one saved time per egg, in egg
        // order.
        float[] saved = PlayerPrefs.GetString("SavedTime").Split(',').Skip(1).Select(t => float.Parse(t, CultureInfo.InvariantCulture)).ToArray();
        // Each saved time is at most one 0.02 s frame older than the live timer.
        Assert.All(Enumerable.Range(0, Scene.Eggs), i => Assert.InRange(saved[i] - game.incubatorImage[i].GetComponent<Incubator>().currentTime, 0f, 0.021f));
        // Buying balls spends the 30 coins, leaving 0, so the coin text turns red and the buy
        // button locks.
        Run("press Play", "press BuyPixelballs");
        Assert.False(game.morePocketBall.enabled || game.btnBuyPixelballs.interactable);
        Assert.Equal(Color.red, game.moneyTextInGame.color);
    }

    [Fact]
    public void MenusAndPagesOpenAndClose()
    {
        Run("press Play");
        Assert.False(game.fondo.activeSelf || BannerView.showing || game.animPanelMenu.bools["MenuOn"]);
        Run("press Menu true");
        Assert.True(game.fondo.activeSelf && BannerView.showing && game.animPanelMenu.bools["MenuOn"]);
        // Each page is driven by its own animator bool, named after the page plus "On".
        foreach ((string page, Animator panel) in new[] { ("Help", game.animHelp), ("Pokedinos", game.animMenuPokedinos), ("Specials", game.animMenuSpecials), ("Eggs", game.animMenuEggs), ("Shop", game.animMenuShop) })
        {
            Run("press " + page + " true");
            Assert.True(panel.bools[page + "On"], page);
            Run("press " + page + " false");
            Assert.False(panel.bools[page + "On"], page);
        }
        // Opening Info2 after Info3 leaves only Info2 showing, so opening a panel hides the
        // others.
        Run("press OpenInfo 3", "press OpenInfo 2");
        Assert.True(game.animInfo.bools["InfoOn"]);
        Assert.Equal(new[] { "Info2" }, game.panelInfo.Where(p => p.activeSelf).Select(p => p.name));
        Run("press CloseInfo 2", "press OpenInfoSpecials 4");
        Assert.False(game.animInfo.bools["InfoOn"]);
        Assert.True(game.animSpecials.bools["SpecialsOn"]);
        Assert.Equal(new[] { "SpecialInfo4" }, game.panelInfoSpecials.Where(p => p.activeSelf).Select(p => p.name));
        Run("press CloseInfoSpecials 4");
        Assert.False(game.animSpecials.bools["SpecialsOn"] || game.panelInfoSpecials.Any(p => p.activeSelf));
    }

    [Fact]
    public void SearchRunsThroughItsMessagesThenShowsTheCreature()
    {
        // Without Play the search never starts, however long the game runs.
        Run("wait 25");
        Assert.False(game.go.activeSelf);
        Run("press Play");
        List<string> messages = new List<string>();
        float start = Time.time;
        // Records each new console text in order, so the whole sequence of search messages can be
        // compared at the end.
        WaitFor(() =>
        {
            if (messages.LastOrDefault() != game.consola.text)
            {
                messages.Add(game.consola.text);
            }
            return game.go.activeSelf;
        }, 20.1f);
        // The search takes at least about 5 s and at most about 20 s.
        Assert.InRange(Time.time - start, 4.9f, 20.1f);
        Assert.Equal(new[] { "Searching pixelmons...", "There's a pixelmon very near here...", "Follow just a few steps more ...", "Add it to your collection!" }, messages);
        Assert.Contains(game.go.GetComponentInChildren<MeshRenderer>().material.mainTexture, game.dinos.Select(d => d.texture));
    }

    [Fact]
    public void CatchCountsAndSavesTheCaptureThenSearchesAgain()
    {
        ShowCreature();
        Vector3 ballStart = game.pokeball.transform.position;
        Run("tap Creature");
        Assert.True(game.pokeball.activeSelf);
        Run("tap Ball", "wait 1");
        // The creature that was caught is the one whose button unlocked.
        int caught = Array.FindIndex(game.buttons, b => b.GetComponent<Button>().interactable);
        Assert.Equal((1, "x 1", "1"), (PlayerPrefs.GetInt("Pixelmon" + caught), game.buttons[caught].GetComponentInChildren<Text>().text, game.pixelmonHunter.text));
        // One ball was thrown from the starting 10, and the new count is saved.
        Assert.Equal((9, 9), (game.pixelballsCount, PlayerPrefs.GetInt("PocketBall")));
        Assert.False(game.go.activeSelf || game.pokeball.activeSelf || game.inAnim);
        // After the catch the ball goes back to where it started, ready for the next throw.
        Assert.Equal(ballStart, game.pokeball.transform.position);
        Assert.Equal(1, game.consola.GetComponent<AudioSource>().plays);
        Assert.Contains("AdMob: interstitial shown", log.ToString());
        Assert.True(game.animInfo.bools["InfoOn"] && game.panelInfo[caught].activeSelf && game.imageBtnPokedinos.activeSelf);
        Assert.Equal("Searching pixelmons...", game.consola.text);
        float caughtAt = Time.time;
        WaitFor(() => game.go.activeSelf, 40f);
        // The next creature appears no sooner than about 9.5 s after a catch.
        Assert.InRange(Time.time - caughtAt, 9.5f, 40f);
    }

    [Fact]
    public void BallIsNotThrownWithNoneLeft()
    {
        ShowCreature();
        // With no balls, tapping the ball neither moves it nor catches the creature.
        game.pixelballsCount = 0;
        Vector3 ballStart = game.pokeball.transform.position;
        Run("tap Creature", "tap Ball", "wait 2");
        Assert.Equal((0, "0"), (game.pixelballsCount, game.pixelmonHunter.text));
        Assert.Equal(ballStart, game.pokeball.transform.position);
        Assert.True(game.go.activeSelf);
    }

    [Fact]
    public void EveryCreatureCanBeChosen()
    {
        HashSet<Texture> chosen = new HashSet<Texture>();
        for (int i = 0; i < 300; i++)
        {
            // Each MoveNext runs the routine only up to its first yield, which picks a creature;
            // 300 picks are expected to reach every creature at least once.
            game.posiciono().MoveNext();
            chosen.Add(game.go.GetComponentInChildren<MeshRenderer>().material.mainTexture);
        }
        Assert.Equal(Scene.Creatures, chosen.Count);
    }

    [Fact]
    public void GiftAppearsAndGrantsThePrizeRolledBefore()
    {
        // The gift appears only after about 30 s of play: not by 29.9 s, but within another 30.2
        // s.
        Run("press Play", "wait 29.9");
        Assert.False(game.gift.activeSelf);
        WaitFor(() => game.gift.activeSelf, 30.2f);
        // The gift is turned to face the camera.
        Near(Quaternion.LookRotation(game.mainCamera.transform.position - game.gift.transform.position), game.gift.transform.rotation);
        string prize = GiftText.text;
        var before = (game.pixelballsCount, game.money, game.totalIncubator, OwnedEggs());
        Run("tap Gift");
        Assert.True(Find("GiftPanel").activeSelf && !game.gift.activeSelf);
        // Reads the expected grant from the prize text: the coin count is its third word, and the
        // ball count comes from "1 P" or "3 P".
        int coins = prize.Contains("pixelbills") ? int.Parse(prize.Split(' ')[2]) : 0;
        int balls = prize.Contains("1 P") ? 1 : prize.Contains("3 P") ? 3 : 0;
        int incubators = prize.Contains("Incubator") ? 1 : 0;
        int eggs = prize.Contains("Egg") ? 1 : 0;
        Assert.Equal((before.pixelballsCount + balls, before.money + coins, before.totalIncubator + incubators, before.Item4 + eggs),
            (game.pixelballsCount, game.money, game.totalIncubator, OwnedEggs()));
        Assert.Equal((game.pixelballsCount, game.money, game.totalIncubator), (PlayerPrefs.GetInt("PocketBall"), PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("TotalIncubator")));
        // The saved egg list holds one comma per egg, and the new game had no eggs before the
        // gift.
        Assert.Equal(eggs, PlayerPrefs.GetString("Eggs").Count(c => c == ','));
        // After the panel is closed, the next gift is at least 79.9 s away, and it appears within
        // 40.2 s after that.
        Run("press Close", "wait 79.9");
        Assert.False(Find("GiftPanel").activeSelf || game.gift.activeSelf);
        WaitFor(() => game.gift.activeSelf, 40.2f);
        Run("jump");
        // "jump" opens the prize panel and hides the gift, just as tapping it does.
        Assert.True(Find("GiftPanel").activeSelf && !game.gift.activeSelf);
    }

    // Missing eggs 0, under 3, 3 to 6 and over 6: the coins of each tier, and eggs only among the missing.
    [Theory]
    [InlineData(0, 5, 19)]
    [InlineData(2, 10, 29)]
    [InlineData(4, 20, 39)]
    [InlineData(8, 20, 39)]
    public void GiftPrizesFollowTheTierOfMissingEggs(int missing, int fewestCoins, int mostCoins)
    {
        // Marks every egg from index missing upward as caught, so eggs 0 to missing - 1 remain
        // missing.
        for (int i = missing; i < Scene.Eggs; i++)
        {
            Run("press EggCatch " + i);
        }
        // The prize wording for balls changes once no egg is missing.
        string[] others = missing == 0
            ? new[] { "You win 1 PixelBall", "You win 3 Pixelballs", "You have 1 Incubator more!!" }
            : new[] { "You win 1 Pocket Ball", "You win 3 Pocket Balls", "You have 1 Incubator more!!" };
        // Each Close re-rolls the prize, so 200 closes sample the tier's whole range.
        for (int roll = 0; roll < 200; roll++)
        {
            Run("press Close");
            string prize = GiftText.text;
            if (prize.Contains("pixelbills"))
            {
                Assert.InRange(int.Parse(prize.Split(' ')[2]), fewestCoins, mostCoins);
            }
            else if (prize.Contains("Egg"))
            {
                Sprite egg = Find("GiftPanelImage").GetComponent<Image>().sprite;
                // An egg prize must be one of the missing eggs, matched through its sprite.
                Assert.InRange(Array.FindIndex(game.buttonsEggs, b => b.image.sprite == egg), 0, missing - 1);
            }
            else
            {
                Assert.Contains(prize, others);
            }
        }
    }

    [Fact]
    public void IncubatedEggHatchesIntoItsSpecial()
    {
        IncubatorControl control = game.GetComponent<IncubatorControl>();
        Incubator incubator = game.incubatorImage[1].GetComponent<Incubator>();
        // Opening the panel for a caught egg shows that egg's sprite and raises the incubator
        // panel.
        Run("press EggCatch 1", "press EggCatch 2", "press OpenPanelEggs 1");
        Assert.True(game.animIncubator.bools["IncubatorOn"]);
        Assert.Equal(game.buttonsEggs[1].image.sprite, game.imagePanelEggs.GetComponent<Image>().sprite);
        Run("press ClosePanelEggs");
        Assert.False(game.animIncubator.bools["IncubatorOn"]);
        // Incubating egg 1 uses the only free incubator, so the panel for egg 2 no longer opens.
        Run("press OpenPanelEggs 1", "press YesPanelEggs", "press OpenPanelEggs 2");
        Assert.False(game.animIncubator.bools["IncubatorOn"]);
        Assert.Equal((0, ",1"), (PlayerPrefs.GetInt("TotalIncubator"), PlayerPrefs.GetString("InIncubators")));
        Run("wait 30");
        float left = incubator.currentTime;
        // The timer text is minutes:seconds; 95 s left would read 01:35.
        Assert.Equal(string.Format("{0:00}:{1:00}", (int)left / 60, (int)left % 60), incubator.timeText.text);
        // The fill rises as time runs down: with 30 s of a 120 s total left it would be 0.75.
        Assert.Equal(1f - left / incubator.totalTime, incubator.timeImage.fillAmount, 3);
        // Waiting slightly past the remaining time makes the egg hatch.
        Run("wait " + (left + 0.1f).ToString(CultureInfo.InvariantCulture));
        Assert.Equal(1, game.GetComponent<AudioSource>().plays);
        Assert.True(game.imageBtnSpecials.activeSelf && game.panelInfoSpecials[1].activeSelf && game.buttonsSpecials[1].interactable);
        // Hatching gives the incubator back and saves special 1.
        Assert.Equal((1, ",1"), (PlayerPrefs.GetInt("TotalIncubator"), PlayerPrefs.GetString("Specials")));
        Assert.Equal(control.end[1], game.buttonsEggs[1].image.sprite);
        Assert.False(incubator.GetComponent<Image>().enabled);
        Run("press OpenPanelEggs 1");
        Assert.Equal(control.end[1], game.imagePanelEndEgg.GetComponent<Image>().sprite);
        Assert.Equal(game.buttonsSpecials[1].image.sprite, game.imagePanelEndDino.GetComponent<Image>().sprite);
    }

    [Fact]
    public void ShopSellsBallsAndIncubatorsForTheirPrices()
    {
        // Balls cost 30 and give 5; an incubator costs 60. Starting from 10 balls, 1 incubator and
        // 100 coins, that leaves 15, 2 and 10.
        Run("press BuyPixelballs", "press BuyIncubator");
        Assert.Equal((15, 2, 10), (game.pixelballsCount, game.totalIncubator, game.money));
        Assert.Equal((15, 2, 10), (PlayerPrefs.GetInt("PocketBall"), PlayerPrefs.GetInt("TotalIncubator"), PlayerPrefs.GetInt("Money")));
    }

    [Fact]
    public void RewardVideoPaysThroughAdMob()
    {
        Run("press VideoMoney", "press VideoMoney");
        // Each video pays 100: 100 + 2 × 100 = 300.
        Assert.Equal((300, 300), (game.money, PlayerPrefs.GetInt("Money")));
        Assert.Contains("AdMob: rewarded video shown", log.ToString());
        Assert.False(game.videoReward.activeSelf);
        // One load at the start and one after each video, however many videos were closed.
        Assert.Equal(3, log.ToString().Split("AdMob: rewarded video loaded").Length - 1);
    }

    // Without AdMob ids the videos come from Unity Ads; without either, the retry prompt.
    [Fact]
    public void AdsFallBackToUnityAdsThenToTheRetryPrompt()
    {
        // With the AdMob ids emptied, both the reward video and the catch interstitial come from
        // Unity Ads, so two videos are shown.
        Restart("adUnitIdVideo=", "adUnitIdInterestitial=");
        Run("press VideoMoney");
        Assert.Equal(200, game.money);
        Catch();
        Assert.Equal(2, log.ToString().Split("Unity Ads: video shown").Length - 1);
        Assert.DoesNotContain("AdMob", log.ToString());

        Restart("adUnitIdVideo=", "UnityAdsID=");
        Run("press VideoMoney");
        // Still 200, the coins saved by the previous game, since the failed video pays nothing.
        Assert.Equal(200, game.money);
        Assert.True(game.videoReward.activeSelf);
        Assert.Equal("Video failed to show. Retry?", game.videoText.text);
        Run("press VideoNo");
        Assert.False(game.videoReward.activeSelf);
    }

    [Fact]
    public void CameraShowsTheWebcamAndFollowsTheGyro()
    {
        Transform camera = game.mainCamera.transform;
        // The webcam plane plays a camera texture and the gyro is switched on at start.
        Assert.True(((WebCamTexture)Find("WebCamPlane").GetComponent<MeshRenderer>().material.mainTexture).isPlaying);
        Assert.True(Input.gyro.enabled);
        // The camera's parent is tilted 90° about x.
        Near(Quaternion.AngleAxis(90f, Vector3.right), camera.parent.rotation);
        Run("gyro 0.5 0.5 0.5 0.5");
        // The gyro reading (0.5, 0.5, 0.5, 0.5) reaches the camera with z and w negated.
        Near(new Quaternion(0.5f, 0.5f, -0.5f, -0.5f), camera.localRotation);
    }

    [Fact]
    public void EffectsFollowScrollSpinAndExpire()
    {
        // 3.8 s after the info panels open, a CubemonEffect object exists.
        Run("press OpenInfo 0", "press OpenInfoSpecials 0", "wait 3.8");
        Assert.Contains(Engine.objects, o => o.name == "CubemonEffect");
        EffectInfoPoke poke = game.panelInfo[0].GetComponentInChildren<EffectInfoPoke>();
        EffectInfoSpecial special = game.panelInfoSpecials[0].GetComponentInChildren<EffectInfoSpecial>();
        foreach (int dir in new[] { 0, 1 })
        {
            // Direction 0 scrolls forward and 1 backward, repeating every 4 s.
            poke.dir = special.dir = dir;
            Run("wait 0.02");
            float offset = Time.time % 4f;
            Assert.Equal(dir == 0 ? offset : -offset, poke.transform.position.x, 3);
            Assert.Equal(dir == 0 ? offset : -offset, special.transform.position.y, 3);
        }
        game.gift.SetActive(true);
        // With the gift shown, the CubemonEffect is gone 0.2 s later, and the gift box has turned
        // to -15° about z.
        Run("wait 0.2");
        Assert.DoesNotContain(Engine.objects, o => o.name == "CubemonEffect");
        Near(Quaternion.AngleAxis(-15f, new Vector3(0f, 0f, 1f)), Find("GiftBox").transform.localRotation);
        ShowCreature();
        Run("tap Creature", "tap Ball", "wait 0.1");
        // The ball effect stays on the ball while the ball is in flight.
        Assert.Equal(game.pokeball.transform.position, Find("BallEffect").transform.position);
    }

    [Fact]
    public void CaptureCapabilitiesResponseReadsAndReleasesTheNativeResponse()
    {
        // A null native pointer gives no response object.
        Assert.Null(GetCaptureCapabilitiesResponse.FromPointer(IntPtr.Zero));
        GetCaptureCapabilitiesResponse response = GetCaptureCapabilitiesResponse.FromPointer(VideoManager.NewCaptureCapabilitiesResponse(CommonErrorStatus.ResponseStatus.Valid, new IntPtr(1234)));
        Assert.Equal(CommonErrorStatus.ResponseStatus.Valid, response.GetStatus());
        Assert.True(response.RequestSucceeded());
        Assert.Equal(new IntPtr(1234), response.GetData().pointer);
        response.Dispose();
        response.Dispose(); // a second release would free the native memory twice and abort the process
    }

    [Fact]
    public void CaptureCapabilitiesFailureHasNoSuccessAndNoData()
    {
        using GetCaptureCapabilitiesResponse response = GetCaptureCapabilitiesResponse.FromPointer(VideoManager.NewCaptureCapabilitiesResponse(CommonErrorStatus.ResponseStatus.Failed, IntPtr.Zero));
        Assert.False(response.RequestSucceeded());
        Assert.Null(response.GetData());
    }
}
