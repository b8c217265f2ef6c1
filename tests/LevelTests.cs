/*
 * Plays level scenes through the Play helpers and checks each step of serving a customer: the
 * customer arrives, a product slides onto the counter, its price is keyed on the calculator while
 * a pointer guides each key, and the product is billed and bagged. The customer then pays, the
 * paid bills go onto their slots and change goes back into the wallet. Further tests cover level
 * completion with its unlock and ad, patience running out into game over, candies, pause, restart
 * and mouse drags. Each test starts from Play's constructor, reads state through named objects and
 * tags, and uses waits in its commands to let animations and timers run.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Play
{
    /// <summary>
    /// Resting place of a product on the counter; tests compare against it after a product slides
    /// in and after a drop that misses the bag.
    /// </summary>
    static readonly Vector3 Counter = new Vector3(-109.9f, -104.9f, 0);

    /// <summary>
    /// Customer 1's patience, read from its slider; the tests turn a gap in it into seconds by
    /// multiplying by 100, so they take it to rise about 0.01 a second.
    /// </summary>
    static float Patience() => Get<Slider>("Patience1").value;

    [Fact]
    public void ACustomerWalksInAndTheFirstProductSlidesOntoTheCounter()
    {
        OpenLevel(1);
        // The customer's standing spot; level 2's second customer is checked against the same
        // point.
        Assert.Equal(new Vector3(-109, 60, 0), At("Customer1"));
        // Customer number over customer count in the level: 1/1 here, 2/2 for the second customer
        // of level 2.
        Assert.Equal("1/1", TextOf("Counter"));
        Assert.Equal(Counter, At("Products"));
        // The product's sprite is named after its price, and the price label adds a dollar sign.
        Assert.Equal("3.5", Get<Image>("Products").sprite.name);
        Assert.Equal("3.5$", TextOf("Price"));
        // The pointer starts on the first character of the price, the 3 of 3.5.
        Assert.Equal(At("3"), At("Thumbs"));
    }

    [Fact]
    public void EachRightKeyMovesThePointerOnAndAWrongOneSendsItToClear()
    {
        OpenLevel(1);
        Key("3");
        // A right key moves the pointer to the next character; a wrong one sends it to C.
        Assert.Equal(At("."), At("Thumbs"));
        Key("9");
        Assert.Equal(At("C"), At("Thumbs"));
        Key("C");
        Assert.Equal("0", TextOf("Result"));
        Assert.Equal(At("3"), At("Thumbs"));
        // Typing on after a wrong key keeps the pointer on C, and no text containing Exception may
        // reach the captured output.
        Key("39.55");
        Assert.Equal(At("C"), At("Thumbs"));
        Assert.DoesNotContain("Exception", Output.ToString());
        Key("C3.5");
        Assert.Equal("3.5", TextOf("Result"));
        Assert.Equal(At("+"), At("Thumbs"));
    }

    [Fact]
    public void PlusAddsOnlyAMatchingPriceToTheBillAndBringsTheBag()
    {
        OpenLevel(1);
        // The calculator also does plain arithmetic: 7 - 2 = 5.
        Key("7-2=");
        Assert.Equal("5", TextOf("Result"));
        // 3 is not the product's 3.5, so plus adds nothing to the bill.
        Key("C3+");
        Assert.Equal("Bill:0", TextOf("Bill"));
        Key("C3.5+");
        Assert.Equal("Bill:3.5", TextOf("Bill"));
        Assert.Equal("Bill:3.5", TextOf("BillingMachineText"));
        // A second after a matching plus, the bag has slid to x 301 and the pointer guiding the
        // drag is showing.
        Do("wait 1");
        Assert.Equal(301, At("HandBag").x);
        Assert.True(Get<Image>("GoTowardsThumb").enabled);
    }

    [Fact]
    public void AProductDroppedOnTheBagFillsItAndAnywhereElseGoesBack()
    {
        OpenLevel(1);
        Key("3.5+");
        // A drop on the bill counter misses the bag, so the product returns to the counter
        // position.
        Do("wait 1; drag Products Bill");
        Assert.Equal(Counter, At("Products"));
        Do("drag Products HandBag");
        // A drop on the bag fills it, and the next product, priced 2, takes over the product
        // image.
        Assert.Equal("FilledBag", Get<Image>("HandBag").sprite.name);
        Assert.Equal("2", Get<Image>("Products").sprite.name);
        // After 3.5 seconds the filled bag has moved on to x 462, an empty bag is back, and the
        // next product rests on the counter.
        Do("wait 3.5");
        Assert.Equal(462, At("HandBag").x);
        Assert.Equal("HandBag", Get<Image>("HandBag").sprite.name);
        Assert.Equal(Counter, At("Products"));
    }

    [Fact]
    public void AskingForCashOpensTheWalletAndLaysOutBillsOfTheAmountPaid()
    {
        OpenLevel(1);
        BagAll(1);
        Do("tap Dollar1");
        Assert.True(Get<Image>("Wallet").enabled);
        Assert.True(Get<Animator>("CashBox").GetBool("CashBox"));
        Assert.Equal("Amount:\n10$", TextOf("Amount1"));
        Do("wait 2.1");
        // Bill names such as $5(Clone) lose (Clone) and the dollar sign before parsing, so the
        // face values laid out must add up to the 10 shown as paid.
        Assert.Equal(10, Tagged("Dollars").Sum(bill => int.Parse(bill.name.Replace("(Clone)", "").Trim('$'))));
        // The pointer goes to 1, the first key of the amount 10.
        Assert.Equal(At("1"), At("Thumbs"));
    }

    [Fact]
    public void TotalShowsTheChangeAndThePointerHeadsForTheTopBillsSlot()
    {
        OpenLevel(1);
        BagAll(1);
        Do("tap Dollar1; wait 2.1");
        Key("10");
        Assert.Equal(At("Total"), At("Thumbs"));
        Do("tap Total");
        // Balance is paid minus bill: 10 - 5.5 = 4.5, so level 1's bill comes to 5.5.
        Assert.Equal("Balance:4.5", TextOf("Balance"));
        Assert.True(DollarDrag.CanDrag);
        // The slot shares the top bill's name without (Clone).
        var slot = At(Tagged("Dollars").Last().name.Replace("(Clone)", ""));
        float nearest = float.MaxValue;
        // Samples once before any wait, then once per 0.017 s step for 90 steps, about 1.5 s; the
        // pointer only has to pass within 4 units of the slot at some moment, not stay there.
        for (int frame = 0; frame < 90; frame++, Do("wait 0.017"))
            nearest = System.Math.Min(nearest, (At("MoneyThumb") - slot).magnitude);
        Assert.True(nearest <= 4);
    }

    [Fact]
    public void InLevel2ChangeComesInATenAFiveAndSmallCoinsAnEarlyTotalIsRefusedAndAfterItEveryLevelIsOpen()
    {
        // Level 2 only opens once level 1 is passed.
        PassLevel1();
        Do("tap Next; tap Level2; wait 6.5");
        BagAll(1);
        KeyPaid(1);
        PayBills();
        // Change for level 2's first customer comes as 10 + 5 + 0.25 + 0.25 = 15.50.
        Assert.Equal(new[] { "$10R(Clone)", "$5R(Clone)", "Quarter(Clone)", "Quarter(Clone)" }, ReturnChange());
        Do("wait 9");
        Assert.Equal(new Vector3(-109, 60, 0), At("Customer2"));
        Assert.Equal("2/2", TextOf("Counter"));
        // Total pressed before anything is keyed for the second customer is refused: the balance
        // stays empty, the customer stays and the level does not complete.
        Do("tap Total; wait 5");
        Assert.Equal("", TextOf("Balance"));
        Assert.Equal(new Vector3(-109, 60, 0), At("Customer2"));
        Assert.False(Shown("LevelcompletePanel"));
        BagAll(2);
        KeyPaid(2);
        PayBills();
        var coins = new[] { "Quarter(Clone)", "Dime(Clone)", "Nickel(Clone)" };
        // Skip(4) drops the first four names; the rest must be a quarter, a dime, a nickel and
        // four pennies, 0.44 in coins.
        Assert.Equal(coins.Concat(Enumerable.Repeat("Penny(Clone)", 4)), ReturnChange().Skip(4));
        Do("wait 7.2; tap Next");
        Assert.True(Shown("LevelSelectPanel"));
        Assert.False(Shown("MainMenuPanel"));
        Assert.True(Get<Button>("Level2").interactable);
        Assert.DoesNotContain("Exception", Output.ToString());
    }

    [Fact]
    public void APaidBillIsTakenOnItsOwnSlotAndFlashesRedOnAnother()
    {
        OpenLevel(1);
        BagAll(1);
        KeyPaid(1);
        Do("wait 0.6");
        var bill = Tagged("Dollars").Last();
        // $20 is not this bill's own slot, so the drop is refused.
        Do($"drag {bill.name} $20");
        Assert.Equal(Color.red, bill.GetComponent<Image>().color);
        // The refused bill ends at 320.6, 113.6, not on the $20 slot.
        Assert.Equal(new Vector3(320.6f, 113.6f, 0), bill.transform.position);
        // The red flash is over within 0.55 seconds.
        Do("wait 0.55");
        Assert.Equal(Color.white, bill.GetComponent<Image>().color);
        PayBills();
        // Once every paid bill sits on its own slot, the paid bills are gone and the first note of
        // change appears.
        Assert.Empty(Tagged("Dollars"));
        Assert.Single(Tagged("ReturnDollars"));
    }

    [Fact]
    public void ChangeIsHandedBackNoteByNoteAndTheLastOneEndsTheCustomer()
    {
        OpenLevel(1);
        BagAll(1);
        KeyPaid(1);
        PayBills();
        var first = Tagged("ReturnDollars").Single();
        // A note dropped anywhere but the wallet goes back to 176, -62, and no further note is
        // handed out.
        Do("drag $1R(Clone) Bill");
        Assert.Equal(new Vector3(176, -62, 0), first.transform.position);
        Assert.Single(Tagged("ReturnDollars"));
        Do("drag $1R(Clone) Wallet");
        Assert.Equal(2, Tagged("ReturnDollars").Length);
        var aside = new Vector3(0, -200, 0);
        // Dragging from the wallet to an empty point and back carries no note into it, so the
        // count stays at 2.
        Host.Drag(At("Wallet"), aside, false);
        Host.Drag(aside, At("Wallet"), false);
        Assert.Equal(2, Tagged("ReturnDollars").Length);
        var quarters = new[] { "Quarter(Clone)", "Quarter(Clone)" };
        // Level 1's change is four $1 notes and two quarters, 4.50, which matches the 4.5 balance.
        Assert.Equal(Enumerable.Repeat("$1R(Clone)", 4).Concat(quarters), ReturnChange());
        Do("wait 2.1");
        Assert.True(Get<Animator>("Wallet").GetBool("ReturnWallet"));
        Assert.True(Get<Animator>("CashBox").GetBool("CashBoxR"));
        Do("wait 2.5");
        // The served customer walks off to the right of the standing spot.
        Assert.True(At("Customer1").x > -109);
        Do("wait 3");
        Assert.True(Shown("LevelcompletePanel"));
        var culture = CultureInfo.CurrentCulture;
        // Like the invariant culture, but with a comma as the decimal point and a dot between
        // thousands, so the replay below formats and parses numbers the comma way wherever the
        // current culture applies.
        var comma = (CultureInfo)CultureInfo.InvariantCulture.Clone();
        comma.NumberFormat.NumberDecimalSeparator = ",";
        comma.NumberFormat.NumberGroupSeparator = ".";
        CultureInfo.CurrentCulture = comma;
        try
        {
            Do("tap Restart; wait 6");
            Serve(1);
            Do("wait 3.1");
            Assert.True(Shown("LevelcompletePanel"));
        }
        finally
        {
            // Restores the culture so that later tests on this thread run as before.
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void ALevelCompletesWithAnAdAndUnlocksTheNextLevelOnce()
    {
        PassLevel1();
        Assert.True(Shown("LevelcompletePanel"));
        Assert.Contains("InterstitialAd level-interstitial shown", Output.ToString());
        // Passing level 1 sets Passed to 2, and passing it again below leaves it at 2.
        Assert.Equal(2, PlayerPrefs.GetInt("Passed"));
        Do("tap Restart; wait 6");
        Serve(1);
        Do("wait 3.1");
        Assert.True(Shown("LevelcompletePanel"));
        Assert.Equal(2, PlayerPrefs.GetInt("Passed"));
    }

    [Fact]
    public void PatienceRunsOutIntoGameOverAndStopsTime()
    {
        OpenLevel(1);
        BagAll(1);
        KeyPaid(1);
        // Waits until patience nears 0.69: if it reads 0.5 now, that is (0.69 - 0.5) * 100 = 19
        // seconds. Anger has not shown by then, but it shows within 2 more seconds.
        Do($"wait {(0.69f - Patience()) * 100}");
        Assert.False(Shown("AngerImage"));
        Do("wait 2");
        Assert.True(Shown("AngerImage"));
        // Waits until patience nears 0.985: the bills are still out then and gone a second later,
        // when the customer walks off.
        Do($"wait {(0.985f - Patience()) * 100}");
        Assert.NotEmpty(Tagged("Dollars"));
        Do("wait 1");
        Assert.Empty(Tagged("Dollars"));
        Assert.True(At("Customer1").x > -109);
        Assert.False(Shown("GameOverPanel"));
        // Game over shows within 3 more seconds and stops time with a time scale of 0.
        Do("wait 3");
        Assert.True(Shown("GameOverPanel"));
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void ACandyResetsPatienceAndWithNoneLeftNothingHappens()
    {
        OpenLevel(1);
        Do("tap Candy");
        // A candy resets patience to about 0 and uses one of the two candies held at the start.
        Assert.True(Patience() < 0.001f);
        Assert.Equal("1", TextOf("CandyCount"));
        Do("tap Candy; wait 1");
        var patience = Patience();
        // With no candy left, the tap does nothing: patience keeps rising and the stored count
        // stays 0.
        Do("tap Candy");
        Assert.True(Patience() > patience);
        Assert.Equal(0, PlayerPrefs.GetInt("Candies"));
        Do("tap Pause; tap Menu");
        // The main menu shows the same count of 0.
        Assert.Equal("0", TextOf("Candies"));
    }

    [Fact]
    public void PauseStopsTimeWithAnAdAndResumeGoesOn()
    {
        Do("tap Play; wait 2.1; tap Level1; wait 1; tap Pause");
        Assert.True(Shown("PausePanel"));
        Assert.Contains("InterstitialAd level-interstitial shown", Output.ToString());
        var patience = Patience();
        Do("wait 6");
        // While paused, patience does not move over 6 seconds, and the first product stays at x
        // -400 instead of sliding in.
        Assert.Equal(patience, Patience());
        Assert.Equal(-400, At("Products").x);
        Do("tap Resume; wait 6");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(Counter, At("Products"));
    }

    [Fact]
    public void RestartReloadsTheLevelAndMenuOpensTheMainMenu()
    {
        OpenLevel(1);
        Do("tap Pause; tap Restart; wait 1");
        // Restart from pause brings the time scale back to 1 and starts patience over.
        Assert.Equal(1, Time.timeScale);
        Assert.True(Patience() < 0.02f);
        Do("tap Pause; tap Menu");
        // Menu from pause loads scene 0, with the main menu showing.
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.True(Shown("MainMenuPanel"));
    }

    [Fact]
    public void TheMouseDragsAnyBoxUnderIt()
    {
        OpenLevel(1);
        Do("mouse Wallet Bill");
        Assert.Equal(At("Bill"), At("Wallet"));
        // A mouse drag that starts where no box is moves nothing.
        Host.Drag(new Vector3(0, -200, 0), new Vector3(0, -150, 0), true);
        Assert.Equal(At("Bill"), At("Wallet"));
    }
}
