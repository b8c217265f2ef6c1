/*
 * Checks the main menu scene from a fresh start through the Play helpers. It covers the banner ad,
 * the character sliding in, out and back around the level select panel, which level buttons are
 * open, the two store links, and the rewarded video that adds candies.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void OpeningTheMenuShowsTheBannerSlidesTheCharacterInAndOpensOnlyLevel1()
    {
        Do("wait 1.5");
        Assert.Contains("Banner ad menu-banner shown", Output.ToString());
        Assert.Equal(new Vector3(16, 18, 0), At("Character"));
        // Two candies are held at the start; a watched video brings the count to 4.
        Assert.Equal("2", TextOf("Candies"));
        Assert.True(Shown("MainMenuPanel"));
        Assert.False(Shown("LevelSelectPanel"));
        Do("tap Play; wait 2.1");
        Assert.True(Get<Button>("Level1").interactable);
        Assert.False(Get<Image>("Lock1").enabled);
        Assert.False(Get<Button>("Level2").interactable);
        Assert.True(Get<Image>("Lock2").enabled);
    }

    [Fact]
    public void PlayFliesTheCharacterOutThenShowsLevelSelectAndBackSlidesItIn()
    {
        Do("wait 1.5; tap Play; wait 0.5");
        Assert.True(At("Character").x > 16);
        Assert.True(Shown("MainMenuPanel"));
        Do("wait 1.6");
        Assert.True(Shown("LevelSelectPanel"));
        Assert.False(Shown("MainMenuPanel"));
        Do("tap Back; wait 1.5");
        Assert.Equal(new Vector3(16, 18, 0), At("Character"));
    }

    [Fact]
    public void AnOpenLevelButtonLoadsItsLevelAndALockedOneDoesNothing()
    {
        Do("tap Play; wait 2.1; tap Level2");
        // A tap on the locked Level2 button leaves scene 0 active; Level1 loads build index 2 and
        // saves 1 under Level.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Do("tap Level1");
        Assert.Equal(2, SceneManager.GetActiveScene().buildIndex);
        Assert.NotNull(Object.FindObjectOfType<GameManager>());
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Contains("Banner ad menu-banner removed", Output.ToString());
    }

    [Fact]
    public void MoreAndRateOpenTheStorePages()
    {
        Do("tap More; tap Rate");
        // The stub's OpenURL prints each address after "Browser opens", so the captured lines show
        // which pages opened and in what order.
        var opened = Output.ToString().Split('\n').Where(line => line.StartsWith("Browser opens ")).ToArray();
        Assert.Equal(2, opened.Length);
        Assert.Contains("/developer?", opened[0]);
        Assert.Contains("/details?", opened[1]);
    }

    [Fact]
    public void AWatchedVideoGrantsTwoCandiesAndAMissingOneSaysSo()
    {
        Do("tap Video");
        Assert.Equal(4, PlayerPrefs.GetInt("Candies"));
        Assert.Equal("Great, you have been rewarded with 2 candies", TextOf("ResultText"));
        Do("wait 2.1");
        Assert.False(Shown("ResultImage"));
        var menu = Object.FindObjectOfType<MenuScript>();
        // Clearing the ad id and requesting again leaves no video ready, so the next tap shows the
        // sorry text and adds no candies.
        menu.rewardedAdID = "";
        menu.RequestRewardBasedVideo();
        Do("tap Video");
        Assert.Equal("Sorry, the Ad is not available", TextOf("ResultText"));
        Assert.Equal(4, PlayerPrefs.GetInt("Candies"));
    }

    [Fact]
    public void AfterALevelNextShowsLevelSelectAndAVideoGrantsTwoCandiesOnce()
    {
        PassLevel1();
        Do("tap Next");
        Assert.True(Shown("LevelSelectPanel"));
        Assert.False(Shown("MainMenuPanel"));
        Assert.True(Get<Button>("Level2").interactable);
        // The video still grants two candies after a level: 2 + 2 = 4.
        Do("tap Back; tap Video");
        Assert.Equal(4, PlayerPrefs.GetInt("Candies"));
    }
}
