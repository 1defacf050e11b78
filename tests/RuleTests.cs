/*
 * Checks game rules end to end. Each test starts from a hand-built scene or a running game and
 * drives it by frames, taps and drops. It then checks static game state, saved PlayerPrefs and
 * which objects or panels exist. Waits use Until on a game condition, such as the floor count
 * reaching one, rather than fixed times, so each step follows the game's own order. Most tests are
 * table-driven, looping over tuples that pair an input with its expected result.
 */
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Player;

public class RuleTests
{
    /// <summary>
    /// Builds a fresh GameObject carrying one component of type T and returns that component, so a
    /// test can assemble just the objects it needs.
    /// </summary>
    static T Make<T>(string name) where T : Component, new()
    {
        return new GameObject(name).AddComponent<T>();
    }

    [Fact]
    public void CoinCounterWidthFollowsTheDigits()
    {
        Fresh.Start();
        CoinManager coins = null;
        CoinExtend extend = null;
        Host.LoadScene("Test", () =>
        {
            coins = Make<CoinManager>("CoinManager");
            coins.scoreText = Make<Text>("Txt_Coin");
            extend = Make<CoinExtend>("Img_CoinBack");
            extend.gameObject.AddComponent<Image>();
            // The extender gets the same object as the coin text, so both the fill and the text
            // position react to one count.
            extend.coinNumAdd = coins.scoreText.gameObject;
        });
        // One frame lets the new components start before the loop begins changing the count.
        Host.Frame();
        var image = extend.GetComponent<Image>();
        // Fill is 0.3 up to two digits, then 0.1 more per digit, so nine digits reach 1. Each
        // extra digit moves the text left by roughly 20 units, from 59.3 down to -98.9.
        foreach (var (count, fill, x) in new[] { (7, 0.3f, 59.3f), (42, 0.3f, 39.4f), (250, 0.4f, 19.5f), (1000, 0.5f, -0.1999969f), (123456789, 1f, -98.89999f) })
        {
            coins.scoreCount = count;
            Host.Frame();
            // The last argument compares to three decimal places.
            Assert.Equal(fill, image.fillAmount, 3);
            Assert.Equal(x, coins.scoreText.transform.localPosition.x, 3);
        }
    }

    [Fact]
    public void CoinsAreSavedOnEveryChangeAndShownClampedAtZero()
    {
        Fresh.Start();
        // Seeded before the scene loads, so the manager starts with 150.
        PlayerPrefs.SetInt("CurrentPlayerScore", 150);
        CoinManager coins = null;
        Host.LoadScene("Test", () =>
        {
            coins = Make<CoinManager>("CoinManager");
            coins.scoreText = Make<Text>("Txt_Coin");
        });
        Host.Frame();
        Assert.Equal(150, coins.scoreCount);
        // Saving happens inside the call, with no frame needed.
        coins.AddPoints(12);
        Assert.Equal(162, PlayerPrefs.GetInt("CurrentPlayerScore"));
        coins.SubtractPoints(200);
        // The saved value may go negative: 162 minus 200 is -38.
        Assert.Equal(-38, PlayerPrefs.GetInt("CurrentPlayerScore"));
        Host.Frame();
        // After a frame the text shows the count clamped at zero, not -38.
        Assert.Equal("0", coins.scoreText.text);
        coins.Reset();
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentPlayerScore"));
    }

    [Fact]
    public void LandingAccuracyFillsManaInBands()
    {
        var p = InGame();
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        // The distance from the centre, which counts half on the first floors.
        foreach (var (x, mana) in new[] { (0.04f, 50f), (0.1f, 30f), (0.2f, 20f), (0.3f, 10f) })
        {
            // Mana is zeroed each case so only this build's gain is measured.
            SliderMana.playerMana = 0;
            p.Build(x);
            Assert.Equal(mana, SliderMana.playerMana);
        }
    }

    [Fact]
    public void ExactDropsShowTheirEffects()
    {
        var p = InGame();
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        // Each drop: where it lands, then whether it is centred on the house below (Pinpoint) and
        // whether the house below is centred on the tower (BreakneckSpeed).
        foreach (var (x, pinpoint, breakneck) in new[] { (0f, 1, 1), (0.5f, 0, 1), (0.5f, 1, 0), (0f, 0, 0) })
        {
            // The floor is recorded so the wait below ends once this drop is counted.
            int floor = ScoreManager.floorNum;
            p.DropAt(x);
            // Effects are counted at the moment the landing is registered.
            p.Until(() => HouseFloor.checkCol);
            // Traced: 0 on 0 gives both; 0.5 on 0 gives only BreakneckSpeed; 0.5 on 0.5 gives only
            // Pinpoint; 0 on 0.5 gives neither.
            Assert.Equal(pinpoint, Count("Pinpoint(Clone)"));
            Assert.Equal(breakneck, Count("BreakneckSpeed(Clone)"));
            p.Until(() => ScoreManager.floorNum > floor);
        }
    }

    [Fact]
    public void TheCraneBringsBigHousesThenTheTopHouseThenSmallOnes()
    {
        var p = InGame();
        var crane = Find("Clip").GetComponent<ClipController>();
        // Floor 0 expects no new house; the other rows give the tag the new house must carry.
        foreach (var (floor, tag) in new[] { (0, null), (8, "bigHouse"), (9, "topHouse"), (10, "smallHouse") })
        {
            float made = ClipController.idName;
            ScoreManager.floorNum = floor;
            // Both flags are cleared so every case starts from the same state.
            HouseCheckScript.housed = false;
            HouseFloor.checkCol = false;
            crane.TestCheck();
            // A new house raises idName by one and is named after it, which the next line uses to
            // find it.
            Assert.Equal(tag == null ? made : made + 1, ClipController.idName);
            if (tag != null) Assert.Equal(tag, Find("" + ClipController.idName).tag);
        }
    }

    [Fact]
    public void AMissOpensTheGameOverPanelOnlyWhileAContinueIsPossible()
    {
        // Coins, network, continues used, then whether the panel opens (else the game ends at once).
        foreach (var (coins, net, paid, video, panel) in new[] {
            (0, false, false, false, false), (1000, false, false, false, true), (1000, false, true, false, false),
            (0, true, false, false, true), (1000, true, true, true, false) })
        {
            var p = InGame(coins);
            // The flags are set only after the network check ends, so the case's values are the
            // ones in place at the miss.
            p.AwaitNetworkCheck(() => !Shown("DotNet"));
            TestNetwork.current.checkNet = net;
            GameOverManager.checkButton1000 = paid;
            GameOverManager.checkFreeVideo = video;
            p.TapAt(0);
            p.Until(() => ScoreManager.floorNum == 1);
            // A tap this far from centre makes the drop miss.
            p.TapAt(2.8f);
            p.Until(() => Shown("Pn_GameOver") || Shown("Pn_Continue"));
            Assert.Equal(panel, Shown("Pn_GameOver"));
            Assert.Equal(!panel, Shown("Pn_Continue"));
            // Only the no-coin network row gets here; after paying, the coins read 12 and the
            // game-over panel stays.
            if (panel && coins < 1000)
            {
                p.Do("pay1000", "wait 1");
                Assert.Equal(12, p.Coins);
                Assert.False(Shown("Pn_Button1000"));
                Assert.True(Shown("Pn_GameOver"));
            }
        }
    }

    [Fact]
    public void FullManaBuildsNothingOnceTheGameIsOver()
    {
        var p = InGame();
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        p.TapAt(2.8f);
        p.Until(() => HouseFloor.OnGameOver);
        // Full mana after game over must not finish: the floor stays 1 and mana reads 90.
        SliderMana.playerMana = 100;
        p.Do("wait 3");
        Assert.False(SliderMana.Done);
        Assert.Equal(1, ScoreManager.floorNum);
        Assert.Equal(90, SliderMana.playerMana);
    }

    [Fact]
    public void EffectsComeOncePerHeightBandAndAgainInTheNextGame()
    {
        var p = InGame();
        void At(int floor, float height)
        {
            ScoreManager.floorNum = floor;
            // Only height changes; the z value stays fixed.
            Find("Main Camera").transform.localPosition = new Vector3(0, height, -725.615f);
            p.Do("wait 0.1");
        }
        At(3, 0);
        Assert.Equal(1, Count("Effect0(Clone)"));
        At(10, 10);
        Assert.Equal(0, Count("Effect1(Clone)"));
        // Heights 11 and 22 together still give one Effect1, so each band fires once.
        At(10, 11);
        At(20, 22);
        Assert.Equal(1, Count("Effect1(Clone)"));
        Assert.Equal(1, Count("EffectBoat(Clone)"));
        At(102, 122);
        // Height 122 alone is not enough; floor 120 is also needed.
        Assert.Equal(0, Count("Point120Par(Clone)"));
        At(120, 122);
        Assert.Equal(1, Count("Point120Par(Clone)"));
        // After a replay the same point fires again in the new game.
        p.Do("pause", "replay", "wait 1.5", "start", "wait 1");
        At(120, 122);
        Assert.Equal(1, Count("Point120Par(Clone)"));
    }

    [Fact]
    public void TheFirstHouseHangsOnTheCraneUntilTheTap()
    {
        var p = InGame();
        p.Do("wait 3");
        Assert.True(HouseCheckScript.housed);
        // Untapped for three seconds, house "1" sits at the crane check's height.
        Assert.Equal(Find("clipCheck").transform.position.y, Find("1").transform.position.y, 3);
    }

    [Fact]
    public void AGameBelowTheRecordKeepsTheRecord()
    {
        string prefs = Path.GetTempFileName();
        // The prefs file sets a record of 5, above the single floor this game reaches.
        File.WriteAllText(prefs, "HighFloor=5\n");
        var p = new Player(prefsFile: prefs);
        p.Do("play", "start", "wait 1");
        p.TapAt(0);
        p.Until(() => ScoreManager.floorNum == 1);
        p.TapAt(2.8f);
        p.Until(() => Shown("Pn_FloorScore"));
        Assert.Equal(5, ScoreManager.highFloor);
        Assert.Equal(5, PlayerPrefs.GetInt("HighFloor"));
    }
}
