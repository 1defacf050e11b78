/*
 * Tests each game feature end to end: each test builds a Player, which resets the engine host and
 * the scripts' statics and gives PlayerPrefs a new temporary file, then sends the game a player's
 * commands and runs frames until a condition holds. Results are read back from objects found by
 * name, the scripts' statics and PlayerPrefs. Persistence tests save the prefs and start a second
 * Player on the same file, whose reset statics leave that file as the only source of the value.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

// One test for each thing the game does, driving the example's scene with its commands as a player does.
public class JobTests
{
    [Fact]
    public void MenuBirdGlidesToItsPerchAndFliesOffAfterPlay()
    {
        var p = new Player();
        // Ten seconds let the menu bird reach its perch; after play, no object named Bird may be
        // found.
        p.Do("wait 10");
        Assert.True(BirdFlyScript.checkOK);
        Assert.True(Find("BirdJump").GetComponent<Image>().enabled);
        p.Do("play", "wait 3");
        Assert.Null(Find("Bird"));
    }

    [Fact]
    public void PlayOpensTheItemPanelReplayReopensItAndBackReturnsToTheMenu()
    {
        var p = new Player();
        p.Do("play");
        Assert.True(Shown("LoadItem"));
        Assert.False(Shown("Menu"));
        p.Do("start", "wait 1");
        p.TapAt(0);
        // Replay after a counted floor must reset the count to 0 and reopen the item panel, not
        // the menu.
        p.Do("wait 3", "pause", "replay", "wait 1.5");
        Assert.Equal(0, ScoreManager.floorNum);
        Assert.True(Shown("LoadItem"));
        Assert.False(Shown("Menu"));
        p.Do("start", "wait 1");
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        p.Do("pause", "back", "wait 1.5");
        Assert.True(Shown("Menu"));
        Assert.False(Shown("LoadItem"));
        Assert.Equal(0, ScoreManager.floorNum);
    }

    [Fact]
    public void HouseStylesAreUnlockedForTheirPriceAndSetTheHouses()
    {
        // Of 1500 coins, house1 takes 1000; the 500 left cannot buy house2, so its pref stays 0,
        // the coins stay and the price image shakes.
        var p = new Player(coins: 1500);
        p.Do("play", "next");
        var picture = Find("Img_House1").GetComponent<Image>();
        Assert.Equal("house1 locked", picture.sprite.name);
        p.Do("unlock");
        Assert.Equal(1, PlayerPrefs.GetInt("lockHouse1"));
        Assert.Equal(500, p.Coins);
        Assert.Equal("house1", picture.sprite.name);
        p.Do("next", "unlock");
        Assert.Equal(0, PlayerPrefs.GetInt("lockHouse2"));
        Assert.Equal(500, p.Coins);
        Assert.True(Find("Img_Price").GetComponent<Animator>().GetBool("isShake"));
        // Starting with the unlocked style gives ground 0 and house 1 its sprites and a collider
        // 1.8 wide.
        p.Do("prev", "start", "wait 1");
        Assert.Equal(1.8f, Find("0").GetComponent<BoxCollider2D>().size.x);
        Assert.Equal("ground1", Find("0").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("bigHouse1", Find("1").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1.8f, Find("1").GetComponent<BoxCollider2D>().size.x);
    }

    [Fact]
    public void SoonBuildsTheChosenFloorsAndItemsNeedTheirPrice()
    {
        // Soon takes 500 of the 650 coins and shows a floor count from 2 to 20.
        var p = new Player(coins: 650);
        p.Do("play", "soon", "wait 0.2");
        Assert.Equal(150, p.Coins);
        int floors = int.Parse(Find("Txt_Soon").GetComponent<Text>().text);
        Assert.InRange(floors, 2, 20);
        // After stop, the tower must have that many floors, each about one unit above the last.
        p.Do("stop", "wait 4");
        Assert.Equal(floors, ScoreManager.floorNum);
        for (int i = 2; i <= floors; i++)
            Assert.Equal(Find("" + (i - 1)).transform.position.y + 1, Find("" + i).transform.position.y, 1);
        // With 150 coins left, double stays off and takes nothing.
        p.Do("double");
        Assert.False(Pn_LoadItem.doubleOK);
        Assert.Equal(150, p.Coins);
        p.Do("start", "wait 1");
        Assert.True(Shown("Scene1"));
        Assert.True(HouseCheckScript.housed);
    }

    [Fact]
    public void TapsBuildTheTowerCountCoinsAndRaiseTheCamera()
    {
        var p = InGame();
        float camera = CameraExtend.cameraCurrent;
        p.TapAt(0);
        p.Do("wait 3");
        Assert.Equal(1, ScoreManager.floorNum);
        // One counted floor is worth 12 coins: 0 becomes 12.
        Assert.Equal(12, p.Coins);
        Assert.Equal("1", Find("Txt_Floor").GetComponent<Text>().text);
        Assert.True(Find("LastRecord").GetComponent<SpriteRenderer>().enabled);
        p.TapAt(0.5f);
        p.Until(() => ScoreManager.floorNum == 2);
        p.TapAt(-0.5f);
        p.Until(() => ScoreManager.floorNum == 3);
        // After three floors: at least 30 coins, mana over 10, crane speed over 5, camera over one
        // unit higher.
        p.Do("wait 3");
        Assert.True(p.Coins >= 30);
        Assert.True(SliderMana.playerMana > 10);
        Assert.True(ClipController.speed > 5);
        Assert.True(CameraExtend.cameraCurrent > camera + 1);
        Assert.True(Find("3").transform.position.y > Find("2").transform.position.y);
    }

    [Fact]
    public void FullManaBuildsFiveFloorsWithFirmsAndEmptiesTheBar()
    {
        var p = InGame();
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        // Taps within 0.05 of the centre until mana is full, waiting for each floor to count
        // before the next tap.
        while (!SliderMana.Done)
        {
            int floor = ScoreManager.floorNum;
            p.TapAt(0, 0.05f);
            p.Until(() => ScoreManager.floorNum > floor);
        }
        // The full bar must read 0 while five more floors build within 5 s, held by exactly one
        // left and one right firm.
        int full = ScoreManager.floorNum;
        Assert.Equal(0, Find("Sld_Mana").GetComponent<Slider>().value);
        p.Until(() => ScoreManager.floorNum == full + 5, 5);
        Assert.Single(GameObject.FindGameObjectsWithTag("Firm Left"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Firm Right"));
        p.Until(() => !SliderMana.Done && HouseCheckScript.housed, 10);
        Assert.True(Find("" + (full + 5)).transform.position.y > Find("" + full).transform.position.y + 4);
    }

    [Fact]
    public void ItemsInPlayAimArrangeFirmAndSlow()
    {
        // 2100 coins pay arrange 600, firm 600 and slow 900, as the checks against the count taken
        // below show.
        var p = InGame(coins: 2100);
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        p.Build(0.3f);
        p.Build(0.5f);
        p.Do("wait 2");
        int coins = p.Coins;
        p.Do("aim");
        Assert.True(ItemSkillManager.AimOK);
        Assert.True(Shown("Pn_AimItem"));
        // Arrange must pull houses 2 and 3, built at 0.3 and 0.5, to x 0.
        p.Do("arrange", "wait 4");
        Assert.Equal(coins - 600, p.Coins);
        Assert.Equal(0, Find("2").transform.position.x, 2);
        Assert.Equal(0, Find("3").transform.position.x, 2);
        // The firm's right piece is kinematic, so the physics step no longer moves it.
        p.Do("firm", "wait 4");
        Assert.Equal(coins - 1200, p.Coins);
        Assert.Equal(1, ItemSkillManager.countFirm);
        Assert.True(GameObject.FindGameObjectsWithTag("Firm Right")[0].GetComponent<Rigidbody2D>().isKinematic);
        float speed = ClipController.speed;
        p.Do("slow");
        Assert.True(ClipController.speed < speed);
        Assert.True(SlowItemBool.doneAnim);
        Assert.Equal(coins - 2100, p.Coins);
        p.Do("wait 2");
        Assert.False(SlowItemBool.doneAnim);
    }

    [Fact]
    public void PauseStopsTimeAndContinueResumes()
    {
        var p = InGame();
        p.TapAt(0);
        // The crane is read a second into the pause and must not move in the next two seconds.
        p.Do("wait 3", "pause", "wait 1");
        float x = ClipX;
        p.Do("wait 2");
        Assert.Equal(x, ClipX);
        Assert.True(Shown("Pn_Pause"));
        p.Do("continue", "wait 1.5");
        Assert.False(Shown("Pn_Pause"));
        Assert.NotEqual(x, ClipX);
    }

    [Fact]
    public void AMissOpensTheGameOverPanelAndAPaidContinuePlaysOn()
    {
        var p = InGame(coins: 1000);
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        // 1000 coins plus 12 for floor 1 make 1012; the tap at 2.8 misses, and paying 1000 leaves
        // 12.
        p.TapAt(2.8f);
        p.Until(() => Shown("Pn_GameOver"));
        p.Do("pay1000");
        Assert.Equal(12, p.Coins);
        p.Until(() => !HouseFloor.OnGameOver && HouseCheckScript.housed && !Shown("Pn_Button1000"), 10);
        Assert.Equal(1, ScoreManager.floorNum);
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 2);
        Assert.False(HouseFloor.OnGameOver);
    }

    [Fact]
    public void APaidContinueRestacksTheTowerWhenTheCountedTopHouseFalls()
    {
        var p = InGame(coins: 1000);
        p.Build(0);
        p.Build(0.3f);
        p.Build(-0.3f);
        // The top house falls off before the crane brings the next one.
        Find("3").transform.position = new Vector3(3, -3, 0);
        // Moving house 3 aside and down stands for its fall; after the paid continue, house 1 must
        // be solid and house 2 one unit above it.
        p.Until(() => Shown("Pn_GameOver"));
        p.Do("pay1000");
        p.Until(() => !HouseFloor.OnGameOver && HouseCheckScript.housed, 10);
        Assert.False(Find("1").GetComponent<BoxCollider2D>().isTrigger);
        Assert.Equal(Find("1").transform.position.y + 1, Find("2").transform.position.y, 1);
    }

    [Fact]
    public void GivingUpSlidesTheHousesAwayKeepsTheRecordAndTheNextGameMarksIt()
    {
        var p = InGame(coins: 1000);
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        p.TapAt(0.5f);
        p.Until(() => ScoreManager.floorNum == 2);
        // A miss on floor 2 ends the game; giving up sends house 1 past x 5 and house 2 past -5,
        // and HighFloor becomes 2.
        p.TapAt(-2.8f);
        p.Until(() => Shown("Pn_GameOver"));
        p.Do("giveup", "wait 1");
        Assert.True(Find("1").transform.position.x > 5);
        Assert.True(Find("2").transform.position.x < -5);
        Assert.True(Shown("Pn_FloorScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("HighFloor"));
        p.Do("replay", "wait 1.5", "start", "wait 1");
        p.TapAt(0);
        p.TapAt(0.5f);
        p.Until(() => Count("HighScore(Clone)") == 1);
        // A new Player on the saved file resets the statics, so highFloor 2 must come from the
        // file.
        PlayerPrefs.Save();
        new Player(prefsFile: p.prefs);
        Assert.Equal(2, ScoreManager.highFloor);
    }

    [Fact]
    public void CoinsAreKeptAcrossRunsAndTheCounterWidens()
    {
        var p = InGame(coins: 95);
        var counter = Find("Img_CoinBack").GetComponent<Image>();
        // 95 coins give a counter fill of 0.3; one floor makes 107 and widens it to 0.4.
        Assert.Equal(0.3f, counter.fillAmount);
        p.TapAt(0);
        p.Do("wait 3");
        Assert.Equal("107", Find("Txt_Coin").GetComponent<Text>().text);
        Assert.Equal(0.4f, counter.fillAmount);
        PlayerPrefs.Save();
        Assert.Equal(107, new Player(prefsFile: p.prefs).Coins);
    }

    [Fact]
    public void SceneryFollowsTheHeightRainAndChopComeBetweenTenAndTwentyFive()
    {
        var p = new Player(coins: 500);
        // Soon with 0.6 s before stop builds 16 to 20 floors, past ten, so the chop panel and one
        // rain must show.
        p.Do("play", "soon", "wait 0.6", "stop", "wait 4", "start", "wait 1");
        Assert.InRange(ScoreManager.floorNum, 16, 20);
        Assert.True(Shown("Pn_Chop"));
        Assert.Equal(1, Count("Rain(Clone)"));
        p.Until(() => !CameraExtend.doneIncrease);
        Assert.Equal(1, Count("Map2(Clone)"));
        Assert.Equal(1, Count("Effect1(Clone)"));
        Assert.True(Find("Effect1(Clone)").transform.position.x < 4);
        // Builds past floor 25, after which rain and the chop panel must be gone.
        while (ScoreManager.floorNum <= 25)
        {
            int floor = ScoreManager.floorNum;
            p.TapAt(0, 0.05f);
            p.Until(() => ScoreManager.floorNum > floor);
        }
        p.Do("wait 1");
        Assert.Equal(0, Count("Rain(Clone)"));
        Assert.False(Shown("Pn_Chop"));
    }

    [Fact]
    public void SocialPanelOpensClosesInvitesHidesAndShareTakesTheReward()
    {
        var p = new Player();
        p.Do("social");
        Assert.True(Shown("Pn_Social"));
        p.Do("closesocial", "wait 1");
        Assert.False(Shown("Pn_Social"));
        p.Do("invite");
        Assert.True(Find("Pn_Facebook").GetComponent<AudioSource>().isPlaying);
        p.Do("hidefb");
        Assert.False(Shown("Pn_Facebook"));
        p.Do("play", "start", "wait 1");
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        // A miss on floor 1 leads to the score panel and its Coin500 reward, which share must take
        // away.
        p.TapAt(2.8f);
        p.Until(() => Shown("Pn_FloorScore"));
        Assert.True(Shown("Coin500"));
        p.Do("share");
        Assert.Null(Find("Coin500"));
    }

    [Fact]
    public void RatePanelOpensTheStorePageAndCloses()
    {
        var p = new Player();
        var printed = new StringWriter();
        var console = Console.Out;
        // The store link is expected as an OpenURL line on the console, so output is captured and
        // restored in finally.
        Console.SetOut(printed);
        try
        {
            p.Do("rateus", "rateexit", "rate");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("OpenURL https://play.google.com/store/apps/", printed.ToString());
        // Rating stores Rate 1, shows the thank image and hides the rate button; the panel closes
        // a second later.
        Assert.Equal(1f, PlayerPrefs.GetFloat("Rate"));
        Assert.Equal("thank", Find("Img_RateText").GetComponent<Image>().sprite.name);
        Assert.False(Shown("rate"));
        p.Do("wait 1");
        Assert.False(Shown("Pn_Rate"));
        p.Do("rateus", "closerate", "wait 1");
        Assert.False(Shown("Pn_Rate"));
    }

    [Fact]
    public void EffectToggleSilencesEffectsAndMusicTogglePausesMusic()
    {
        var p = InGame();
        var music = Find("MusicManager").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        // In the pause panel, music pauses the music and effect silences effects, stored as Effect
        // 1.
        p.Do("pause", "music", "effect");
        Assert.False(music.isPlaying);
        Assert.Equal(1f, PlayerPrefs.GetFloat("Effect"));
        p.Do("continue", "wait 1.5");
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        Assert.False(Find("1").GetComponent<AudioSource>().isPlaying);
        Assert.False(Find("ScoreManager").GetComponent<AudioSource>().isPlaying);
        // Pressing both again resumes the music and stores Effect 0.
        p.Do("pause", "music", "effect");
        Assert.True(music.isPlaying);
        Assert.Equal(0f, PlayerPrefs.GetFloat("Effect"));
    }

    [Fact]
    public void NetworkIndicatorShowsWhetherTheCheckAnswered()
    {
        var proxy = HttpClient.DefaultProxy;
        // Port 0 lets the system pick a free port, read back below.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        Task.Run(() => Answer(listener));
        try
        {
            // HttpClient requests without a proxy of their own now go to this listener; the old
            // proxy is restored in finally.
            HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + port);
            var up = new Player();
            up.AwaitNetworkCheck(() => TestNetwork.current.checkNet);
            Assert.True(TestNetwork.current.checkNet);
            Assert.True(Shown("DotNet"));
            // Once the listener stops, the second Player's check gets no answer, so the indicator
            // must hide.
            listener.Stop();
            var down = new Player();
            down.AwaitNetworkCheck(() => !Shown("DotNet"));
            Assert.False(Shown("DotNet"));
            Assert.False(TestNetwork.current.checkNet);
        }
        finally
        {
            listener.Stop();
            HttpClient.DefaultProxy = proxy;
        }
    }

    // Answers every request with 200, as a proxy on this machine would.
    static void Answer(TcpListener listener)
    {
        try
        {
            // Stopping the listener makes a waiting AcceptTcpClient throw SocketException, which
            // ends the loop.
            while (true)
            {
                using (var client = listener.AcceptTcpClient())
                {
                    var stream = client.GetStream();
                    // The request is read once and ignored; each one gets the same 200 response
                    // with body ok.
                    stream.Read(new byte[4096], 0, 4096);
                    var answer = Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 2\r\nConnection: close\r\n\r\nok");
                    stream.Write(answer, 0, answer.Length);
                }
            }
        }
        catch (SocketException)
        {
        }
    }

    [Fact]
    public void QuitEndsTheRunAndSavesThePrefs()
    {
        var p = new Player(coins: 30);
        // Quit must write the prefs without an explicit Save, so the file holds the constructor's
        // CurrentPlayerScore=30.
        p.Do("quit");
        Assert.True(Host.quit);
        Assert.Contains("CurrentPlayerScore=30", File.ReadAllText(p.prefs));
    }

    [Fact]
    public void ShortLivedEffectsCleanThemselvesUp()
    {
        var p = InGame();
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        // The drop at 0.5 must raise smoke, a speed effect, snow1 and checkPos1.
        p.DropAt(0.5f);
        p.Until(() => Count("SmokeLeft(Clone)") > 0);
        Assert.Equal(1, Count("BreakneckSpeed(Clone)"));
        Assert.Equal(1, Count("snow1"));
        Assert.True(HouseFloor.checkPos1);
        // Smoke goes within 0.6 s, the rest within 1.8 s, when checkPos1 clears too.
        p.Do("wait 0.6");
        Assert.Equal(0, Count("SmokeLeft(Clone)"));
        p.Do("wait 1.2");
        Assert.Equal(0, Count("BreakneckSpeed(Clone)"));
        Assert.Equal(0, Count("snow1"));
        Assert.False(HouseFloor.checkPos1);
    }
}
