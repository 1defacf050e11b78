using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests
{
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
            extend.coinNumAdd = coins.scoreText.gameObject;
        });
        Host.Frame();
        var image = extend.GetComponent<Image>();
        foreach (var (count, fill, x) in new[] { (7, 0.3f, 59.3f), (42, 0.3f, 39.4f), (250, 0.4f, 19.5f), (1000, 0.5f, -0.1999969f), (123456789, 1f, -98.89999f) })
        {
            coins.scoreCount = count;
            Host.Frame();
            Assert.Equal(fill, image.fillAmount, 3);
            Assert.Equal(x, coins.scoreText.transform.localPosition.x, 3);
        }
    }

    [Fact]
    public void CoinsAreSavedOnEveryChangeAndShownClampedAtZero()
    {
        Fresh.Start();
        PlayerPrefs.SetInt("CurrentPlayerScore", 150);
        CoinManager coins = null;
        Host.LoadScene("Test", () =>
        {
            coins = Make<CoinManager>("CoinManager");
            coins.scoreText = Make<Text>("Txt_Coin");
        });
        Host.Frame();
        Assert.Equal(150, coins.scoreCount);
        coins.AddPoints(12);
        Assert.Equal(162, PlayerPrefs.GetInt("CurrentPlayerScore"));
        coins.XorPoints(200);
        Assert.Equal(-38, PlayerPrefs.GetInt("CurrentPlayerScore"));
        Host.Frame();
        Assert.Equal("0", coins.scoreText.text);
        coins.Reset();
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentPlayerScore"));
    }
}
