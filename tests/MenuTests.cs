/*
 * Checks the shop menu opened by Play.Menu through its shown texts, sliders and PlayerPrefs.
 * Shop.GreedIsGood sets coins to 1000 rather than adding to them, since the reset test shows 1000
 * after 100, and tests without it check refusals.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void UpgradesCostTheirLevelTimesTheirPrice()
    {
        // Each buy costs the current level times a base price: Ammo 10 + 20, Speed 15 and Hints 20
        // spend 65 of 1000, and the shown prices are the next ones.
        Menu("Shop.GreedIsGood", "Shop.Ammo", "Shop.Speed", "Shop.Hints", "Shop.Ammo");
        Assert.Equal(": 935", Text("Coins"));
        Assert.Equal(("x3", "30", "x2", "30", "x2", "40"),
            (Text("AmmoLevel"), Text("AmmoPrice"), Text("SpeedLevel"), Text("SpeedPrice"), Text("HintsLevel"), Text("HintsPrice")));
        Assert.Equal(3, GameObject.Find("AmmoSlider").GetComponent<Slider>().value);
    }

    [Fact]
    public void UpgradeIsRefusedWithoutCoinsOrAtTheSliderMaximum()
    {
        Menu("Shop.Ammo");
        Assert.Equal("x1", Text("AmmoLevel"));
        // Hints cost 20 and 40 to reach x3; the third buy is refused at the slider maximum,
        // leaving 940.
        Run("Shop.GreedIsGood", "Shop.Hints", "Shop.Hints", "Shop.Hints");
        Assert.Equal(("x3", ": 940"), (Text("HintsLevel"), Text("Coins")));
    }

    [Fact]
    public void SellLeatherSellsItAllAtThreeCoinsEach()
    {
        PlayerPrefs.SetInt("Leather", 5);
        Menu("wait 0.02");
        Assert.Equal((": 5", ": 15"), (Text("LeatherCount"), Text("LeatherMoney")));
        Run("Shop.SellLeather");
        Assert.Equal((": 0", ": 0", ": 15"), (Text("LeatherCount"), Text("LeatherMoney"), Text("Coins")));
    }

    [Fact]
    public void BoughtAndSelectedGunStaysChosenIntoTheLevel()
    {
        Menu();
        Assert.True(Shows("Gun1") && Shows("Selected"));
        // Without coins the 100-coin Gun2 stays unbought; once bought and selected, it is the
        // weapon carried into level 1.
        Run("Shop.NextWeapon", "Shop.BuyGun");
        Assert.True(Shows("Gun2") && !Shows("Gun1") && Shows("Buy"));
        Assert.Equal("100", Text("GunPrice"));
        Run("Shop.GreedIsGood", "Shop.BuyGun", "Shop.SelectGun", "Shop.PrevWeapon");
        Assert.True(Shows("Gun1") && Shows("Select") && !Shows("Selected"));
        Menu();
        Assert.True(Shows("Gun2") && Shows("Selected") && !Shows("PricePanel"));
        Scenes.Level(1);
        Run("wait 0.02");
        Assert.True(Shows("Rifle") && !Shows("Pistol"));
        PlayerPrefs.DeleteAll();
        // Loaded straight after DeleteAll, with no menu to store levels, the level gives the
        // pistol no reserve: 7/0 after one shot.
        Scenes.Level(1);
        Run("WeaponSelect.StartFire", "wait 0.02");
        Assert.Equal("7/0", Text("Ammo"));
    }

    [Fact]
    public void ResetStartsAgainWithAHundredCoins()
    {
        Menu("Shop.GreedIsGood", "Shop.Ammo", "Shop.Reset");
        Assert.Equal((100f, 0f, 0), (PlayerPrefs.GetFloat("coins"), PlayerPrefs.GetFloat("ammoLevel"), PlayerPrefs.GetInt("Weapon")));
        Run("Shop.GreedIsGood", "wait 0.02");
        Assert.Equal(": 1000", Text("Coins"));
    }

    [Fact]
    public void SensivitySliderShowsAndStoresTheSetting()
    {
        Menu();
        Assert.Equal(5, GameObject.Find("SensivitySlider").GetComponent<Slider>().value);
        Run("slider SensivitySlider 8");
        Menu();
        Assert.Equal(8, GameObject.Find("SensivitySlider").GetComponent<Slider>().value);
    }
}
