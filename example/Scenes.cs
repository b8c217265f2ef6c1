/*
 * Builds each scene's objects when the engine loads a build index. Build always makes a camera and
 * a canvas, then the menu or a level whose customers come from Levels. Every object goes through
 * Make, which parents it, places it relative to its parent and, unless told not to, gives it an
 * Image; Label, Press, Panel, Box and Prefab add text, click listeners, tagged 2D boxes and named
 * prefabs on top. Fields are assigned right after AddComponent, so in this engine a component's
 * Awake has already run without them, while Start, sent on the next frame, sees them.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scenes as the Unity editor holds them, with the values set in the editor and the
/// buttons' OnClick lists: build indices 0 and 1 are the menu, 1 + n is level n. Missing art is a
/// blank sprite named after its object.
/// </summary>
public static class Scenes
{
    /// <summary>Each level's customers: the prices of their products and the amount they pay.</summary>
    public static readonly (string[] Prices, double Paid)[][] Levels =
    {
        new[] { (new[] { "3.5", "2" }, 10.0) },
        new[] { (new[] { "4.5" }, 20.0), (new[] { "1.7", "2.86" }, 5.0) },
    };

    /// <summary>The keypad, row by row; T is Total.</summary>
    const string Keypad = "789+456-123C0.=T";

    /// <summary>The keys in the order of GameManager.ThumbPositions.</summary>
    const string ThumbKeys = "0123456789.+-CT";

    /// <summary>
    /// Bills[b] is laid out at SlotX[b], so "$5" sits at x 273; the same names are the boxes' tags
    /// and the names of the Dollars prefabs.
    /// </summary>
    static readonly string[] Bills = { "$1", "$2", "$5", "$10", "$20" };

    /// <summary>The money pointer's destinations in SwitchFunctionForThumb.</summary>
    static readonly float[] SlotX = { 176, 228, 273, 317, 361 };

    public static void Build(int buildIndex)
    {
        // At z -10 the camera's rays, which start at its depth and run along +z, pass through the
        // 3D boxes of the level, which sit at z 0 and are 10 deep.
        Make("Main Camera", null, 0, 0, false).AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);
        var canvas = Make("Canvas", null, 0, 0, false);
        canvas.AddComponent<Canvas>();
        // Indices 0 and 1 both give the menu; index 2 gives Levels[0] and index 3 gives Levels[1],
        // and any higher index throws IndexOutOfRangeException.
        if (buildIndex < 2)
            Menu(canvas.transform);
        else
            Level(canvas, Levels[buildIndex - 2]);
    }

    static void Menu(Transform canvas)
    {
        var menu = Make("Menu", null, 0, 0, false).AddComponent<MenuScript>();
        menu.rewardedAdID = "rewarded-video";
        menu.Character = Make("Character", canvas, -500, 18).GetComponent<Image>();
        var main = menu.MainMenuPanel = Make("MainMenuPanel", canvas, 0, 0, false);
        var select = menu.LevelSelectPanel = Make("LevelSelectPanel", canvas, 0, 0, false);
        Press("Play", main.transform, 250, 60, menu.Play);
        Press("More", main.transform, 250, 0, menu.More);
        Press("Rate", main.transform, 250, -60, menu.RateUS);
        Press("Video", main.transform, 250, -120, menu.ShowRewardedVideoAds);
        // The panel switch is part of the listener and runs after MenuScript.Back, like further
        // entries of the button's OnClick list.
        Press("Back", select.transform, -300, -180, () =>
        {
            menu.Back();
            select.SetActive(false);
            main.SetActive(true);
        });
        menu.LevelButtons = new Button[Levels.Length];
        menu.LockedButton = new Image[Levels.Length];
        for (int n = 1; n <= Levels.Length; n++)
        {
            // A copy per pass: a lambda over n itself would see n after the loop, 3 with two
            // levels, so every button would call LevelSelect(3).
            int level = n;
            // Buttons go 100 apart from x -100: Level1 at -100, Level2 at 0; each starts not
            // interactable, with its lock image as a child drawn after it.
            var button = menu.LevelButtons[n - 1] = Press("Level" + n, select.transform, 100 * n - 200, 0, () => menu.LevelSelect(level));
            button.interactable = false;
            menu.LockedButton[n - 1] = Make("Lock" + n, button.transform, 0, 0).GetComponent<Image>();
        }
        menu.CandyText = Label("Candies", canvas, 330, 200);
        menu.ResultImage = Make("ResultImage", canvas, 0, 120);
        Label("ResultText", menu.ResultImage.transform, 0, 0);
    }

    static void Level(GameObject canvas, (string[] Prices, double Paid)[] customers)
    {
        canvas.AddComponent<DragUI>();
        var gm = Make("GameManager", null, 0, 0, false).AddComponent<GameManager>();
        var at = canvas.transform;
        gm.AllMyCharacters = new GameObject[customers.Length];
        for (int c = 0; c < customers.Length; c++)
        {
            // The one-based suffix makes the names unique per customer, such as Dollar1 and
            // Dollar2, which is what Host finds objects by.
            string n = "" + (c + 1);
            var customer = gm.AllMyCharacters[c] = Make("Customer" + n, at, -500, 60);
            var products = customer.AddComponent<Products>();
            // Each product sprite is named by its price string: "3.5" and "2" for the first
            // customer of level 1.
            products.MyProducts = customers[c].Prices.Select(price => new Sprite(price)).ToArray();
            products.CustomPaidAmount = customers[c].Paid;
            Press("Dollar" + n, customer.transform, 40, -20, gm.AskForCash);
            Make("Patience" + n, customer.transform, 0, 80, false).AddComponent<Slider>();
            var bubble = Make("Bubble" + n, customer.transform, 70, 70);
            Label("Amount" + n, bubble.transform, 0, 0);
            bubble.SetActive(false);
        }
        gm.Character = gm.AllMyCharacters[0];

        gm.Billing_Machine = Make("Billing_Machine", at, -270, 60);
        gm.Billing_Machine.AddComponent<Animator>();
        gm.BillingMachine = Label("BillingMachineText", gm.Billing_Machine.transform, 0, 20);
        gm.ResultField = Label("Result", at, -270, 0);
        gm.BillField = Label("Bill", at, -60, 200);
        gm.BalanceField = Label("Balance", at, 80, 200);
        gm.CustomerCounter = Label("Counter", at, 220, 200);

        // ThumbKeys has 15 keys and the keypad 16; '=' is the only key without a slot, so the loop
        // fills every slot.
        gm.ThumbPositions = new Vector3[ThumbKeys.Length];
        for (int k = 0; k < Keypad.Length; k++)
        {
            char key = Keypad[k];
            // Four keys a row, 40 apart: key 14, '=', lands at x -330 + 40·2 = -250 and y -40 -
            // 40·3 = -160.
            var position = new Vector3(-330 + 40 * (k % 4), -40 - 40 * (k / 4), 0);
            if (ThumbKeys.IndexOf(key) >= 0)
                gm.ThumbPositions[ThumbKeys.IndexOf(key)] = position;
            Press(key == 'T' ? "Total" : "" + key, at, position.x, position.y, Key(gm, key));
        }
        gm.Thumbs = Make("Thumbs", at, 0, 0);

        var product = Make("Products", at, -400, -104.9f);
        product.tag = "Vege";
        product.AddComponent<TouchAndDrag>();
        // Products and HandBag share y -104.9; their boxes, 60 and 80 wide, touch once their
        // centres come within (60 + 80) / 2 = 70 in x and y, and the engine then sends
        // OnCollisionEnter to both.
        product.AddComponent<Collider>().size = new Vector3(60, 60, 10);
        Label("Price", Make("PriceTag", product.transform, 0, -40).transform, 0, 0);
        gm.Products = product.GetComponent<Image>();

        var bag = gm.HandBag = Make("HandBag", at, 462, -104.9f);
        bag.tag = "TheBag";
        var bagScript = bag.AddComponent<Bag>();
        // The empty look is the sprite Make gave the bag, named HandBag; FilledBag is made here
        // because no object carries it.
        bagScript.NotFilledSprite = bag.GetComponent<Image>().sprite;
        bagScript.FilledSprite = new Sprite("FilledBag");
        bagScript.Particles = Make("Particles", bag.transform, 0, 50);
        bag.AddComponent<Collider>().size = new Vector3(80, 80, 10);
        gm.GoTowardsThumb = Make("GoTowardsThumb", at, 0, 0).GetComponent<Image>();

        gm.CashBox = Make("CashBox", at, 270, -70);
        gm.CashBox.AddComponent<Animator>();
        for (int b = 0; b < Bills.Length; b++)
            Box(Make(Bills[b], at, SlotX[b], -70), Bills[b], 40, 40);
        var wallet = Make("Wallet", at, 142, 136);
        wallet.AddComponent<Animator>();
        Box(wallet, "Wallet", 60, 40);
        gm.Wallet = wallet.GetComponent<Image>();
        Make("CheckingDollarName", at, 320.6f, 140, false).AddComponent<CheckingDollarName>();
        gm.MoneyThumb = Make("MoneyThumb", at, 320.6f, 113.6f).GetComponent<Image>();
        gm.MoneyReturnThumb = Make("MoneyReturnThumb", at, 176, -70).GetComponent<Image>();

        gm.Instructions = Make("Instructions", at, 0, 160);
        Label("InstructionText", gm.Instructions.transform, 0, 0);
        gm.Candy_button = Press("Candy", at, -350, 200, gm.CandyButton).gameObject;
        Label("CandyCount", gm.Candy_button.transform, 0, -20);
        gm.AngerImage = Make("AngerImage", at, -109, 170);
        Press("Pause", at, 350, 200, gm.Pause);
        // Restart and Menu are made in more than one panel; Host.Find takes the one drawn last, so
        // while several panels are shown, Restart reaches the last panel's button.
        gm.PausePanel = Panel("PausePanel", at, ("Resume", gm.Resume), ("Restart", gm.Restart), ("Menu", gm.MainMenu));
        gm.LevelcompletePanel = Panel("LevelcompletePanel", at, ("Next", gm.Next), ("Restart", gm.Restart), ("Menu", gm.MainMenu));
        gm.GameOverPanel = Panel("GameOverPanel", at, ("Restart", gm.Restart), ("Menu", gm.MainMenu));

        // Prefabs are made like any object, at the root and the origin; the tag tells "$5", a
        // Dollars note, from "$5R", a ReturnDollars one.
        foreach (var bill in Bills)
            Prefab(bill, "Dollars").AddComponent<DollarDrag>();
        foreach (var note in new[] { "$1R", "$2R", "$5R", "$10R", "$20R", "$50R", "Quarter", "Dime", "Nickel", "Penny" })
            Prefab(note, "ReturnDollars").AddComponent<Breakdown>();
    }

    /// <summary>What a key's OnClick list calls.</summary>
    static Action Key(GameManager gm, char key) => key switch
    {
        '.' => () => { gm.SetMultiplier(); gm.Getinput("."); },
        '+' => () => gm.SaveOperation(1),
        '-' => () => gm.SaveOperation(2),
        'C' => gm.ClearResult,
        '=' => gm.GetResult,
        'T' => () => gm.SaveOperation(3),
        _ => () => { gm.AddDigit(key - '0'); gm.Getinput("" + key); },
    };

    static GameObject Make(string name, Transform parent, float x, float y, bool image = true)
    {
        var made = new GameObject(name);
        made.transform.SetParent(parent);
        // The position is set after SetParent, which keeps the world position, so (x, y) ends up
        // local: Dollar1 at (40, -20) under Customer1 at (-500, 60) is drawn at (-460, 40).
        made.transform.localPosition = new Vector3(x, y, 0);
        if (image)
            made.AddComponent<Image>().sprite = new Sprite(name);
        return made;
    }

    static Text Label(string name, Transform parent, float x, float y) => Make(name, parent, x, y, false).AddComponent<Text>();

    static Button Press(string name, Transform parent, float x, float y, Action onClick)
    {
        var button = Make(name, parent, x, y).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static GameObject Panel(string name, Transform parent, params (string name, Action onClick)[] buttons)
    {
        var panel = Make(name, parent, 0, 0);
        for (int b = 0; b < buttons.Length; b++)
            Press(buttons[b].name, panel.transform, 100 * b - 100, -60, buttons[b].onClick);
        return panel;
    }

    static void Box(GameObject owner, string tag, float width, float height)
    {
        // The size is the full width and height, centred on the object, so a 40 by 40 box reaches
        // 20 each way.
        owner.tag = tag;
        owner.AddComponent<Collider2D>().size = new Vector2(width, height);
    }

    static GameObject Prefab(string name, string tag)
    {
        var prefab = Make(name, null, 0, 0);
        Box(prefab, tag, 40, 20);
        Resources.Add(name, prefab);
        return prefab;
    }
}
