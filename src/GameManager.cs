/*
 * Runs one level of a cashier game. Customers walk up in turn, and each product on a customer's
 * list slides out of the billing machine. The player keys the price, which is read from the
 * product sprite's name, while a pointer shows the next key to press, then adds it to the bill and
 * drags the product into the bag. After the last product the player asks for cash, keys the amount
 * paid and totals it, and the change is split into denominations and handed back one item at a
 * time until the returned sum equals the balance. Steps are chained through Invoke delays and
 * through flags that Update reads every frame to slide images and characters, so the order in
 * which these flags and calls are set matters. A per-customer anger meter ends the game when
 * nearly full, and serving every customer completes the level and records progress in PlayerPrefs.
 */
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {

    public Text ResultField;
    /// <summary>
    /// Result is the number being keyed. Multiplier stays 1 while whole digits are typed and, after
    /// SetMultiplier, holds the place value of the next decimal digit. storedValue keeps Result
    /// from the moment an operation key is pressed, for GetResult.
    /// </summary>
    private double Result = 0, storedValue = 0,Multiplier = 1;
    /// <summary>
    /// The last operation key code as SaveOperation treats it: 1 adds to the bill, 2 subtracts, 3
    /// totals. GetResult reads it and then sets it back to 0.
    /// </summary>
    private int operation =0;
    /// <summary>
    /// Running sum of the prices added for the current customer. CharacterInitialize sets it back
    /// to 0.
    /// </summary>
    private double Bill = 0;
    public Text BillField;

    public Text BalanceField;
    /// <summary>
    /// The absolute difference between the bill and the keyed paid amount, set when the player
    /// totals.
    /// </summary>
    private double Balance = 0;

    public Text BillingMachine;

    public Image Products;
    /// <summary>
    /// The exact text the player must key: the product sprite's name, or the paid amount once the
    /// customer has paid.
    /// </summary>
    string PriceString;
    string[] PriceStringArray;
    /// <summary>
    /// Position in PriceString of the next character the player is expected to press. CheckPrice,
    /// ClearAll and ClearResult reset it to 0.
    /// </summary>
    int i = 0;
    int Alpha;
    

    public GameObject Thumbs;
    /// <summary>
    /// Pointer spots on the keypad. TheSwitchFunction uses entries 0–9 for digits and 10 for the
    /// point, and Getinput uses 11, 13 and 14, so the array needs at least 15 entries.
    /// </summary>
    public Vector3[] ThumbPositions;
    bool CanAdd;
    bool CanTotal = false;

    public GameObject Billing_Machine;
    Bag TempBagScript;
    /// <summary>
    /// Index into ALLProducts of the product on the counter. Because it is static, every
    /// GameManager shares it and it keeps its value across scene loads until Start or
    /// CharacterInitialize sets it to 0.
    /// </summary>
    public static int NextVegetable;

    public Sprite[] ALLProducts;
    Vector3 TempVegeLocation;
    bool CanMove = false;
    Vector3 StartVegeLocation;
    /// <summary>
    /// Last valid index of ALLProducts, so NextVegetable &lt;= MaxVeges means a product is still to
    /// be billed. With 3 products it is 2.
    /// </summary>
    int MaxVeges;
    /// <summary>
    /// Lets NextProduct advance NextVegetable only once per product. FuncBillingMachine sets it
    /// back to true.
    /// </summary>
    bool Once;
    double PaidAmount = 0;
    public Image GoTowardsThumb;
    bool ThumbCanGo = false;
    public GameObject HandBag;
    Image BagImage;
    bool CharacterMove = false;
    /// <summary>
    /// While true, Update walks the character to CharacterDestinationP. On arrival Update puts the
    /// character back at the start and clears this flag.
    /// </summary>
    bool CharacterTransactionDone = false;
    Vector3 CharacterOriginP;
    Vector3 CharacterRequiredP;
    Vector3 CharacterDestinationP;
    public GameObject Character;
    bool Cansubtract = false;
    public bool CustomerhasPaid = false;
    Button DollarBill;
    public Image Wallet;
    /// <summary>
    /// Either 0 or 1, drawn per customer; CashRoutine uses it to choose which set of bills makes up
    /// the paid amount.
    /// </summary>
    int RandomNumber;
    public Image MoneyThumb;
    Canvas MyCanvas;
    Vector3 MoneyThumbDestination;
    Vector3 MoneyThumbStartPosition;
    bool MoneyThumbCanGo = false;
    CheckingDollarName TempCheckingDollarName;
    bool hasaskedforcash = false;
    /// <summary>
    /// DollarName indexes whichnumber and RequiredAmount indexes HowMany. ReturnMoney advances both
    /// together so they always point at the same change entry.
    /// </summary>
    int DollarName = 0;
    int RequiredAmount = 0;
    double AmountReturned = 0;
    public Image MoneyReturnThumb;
    bool MoneyReturnThumbCango = false;
    /// <summary>
    /// Fixed spot the return pointer slides toward. Its starting spot is reset for each
    /// denomination by ReturnMoney or HandBack.
    /// </summary>
    Vector3 MoneyReturnThumbDest = new Vector3(142, 136, 0);
    Vector3 MoneyReturnStartPos;
    /// <summary>
    /// ReqNumber is the denomination currently being handed back, and ReqAmount is how many of it
    /// GetChangeString counted.
    /// </summary>
    public float ReqNumber;
    public int ReqAmount;
    public string InstantiationString;
    /// <summary>
    /// Decides whether SwitchFunctionForThumb shows the payment pointer. It is true per customer
    /// and switched off once change starts coming back.
    /// </summary>
    bool CanshowMoneyThumb;
    /// <summary>
    /// Parallel lists filled by GetChangeString, largest denomination first: whichnumber holds the
    /// value and HowMany holds the count. They are cleared once the change is fully returned.
    /// </summary>
    List<float> whichnumber = new List<float>();
    List<int> HowMany = new List<int>();
    public GameObject Instructions;
    public GameObject CashBox;
    Slider AngerMeter;
    public GameObject[] AllMyCharacters;
    /// <summary>
    /// CharacterIndex picks the next entry of AllMyCharacters. CharacterCount counts customers
    /// started so far, and SetActiveFalse compares it with the array length to decide between the
    /// next customer and level complete.
    /// </summary>
    int CharacterIndex;
    int CharacterCount;
    TouchAndDrag TempTouchAndDrag;
    bool CanInput;
    public Text CustomerCounter;
    /// <summary>
    /// Shown as "served/total"; it includes the customer currently at the counter, because
    /// CharacterInitialize increments it on arrival.
    /// </summary>
    int Customers;
    /// <summary>
    /// While true, the anger meter rises each frame. ReturnMoney clears it once all change is back,
    /// so a served customer can no longer trigger game over.
    /// </summary>
    bool CustomerCanWalkOff;
    /// <summary>
    /// Keeps GameOver to a single call even though its Update condition stays true on later frames.
    /// </summary>
    bool ShowGameOverOnce;
    public GameObject PausePanel;
    public GameObject LevelcompletePanel;
    public GameObject GameOverPanel;
    /// <summary>
    /// Static, so the value set by Next is still there after the scene it loads starts.
    /// </summary>
    public static bool Next_Bool;
    public GameObject Candy_button;
    public GameObject AngerImage;


    /// <summary>
    /// Resets all per-level state and then starts the first customer. CharacterInitialize comes
    /// near the end because it uses TempCheckingDollarName, BalanceField and Wallet, which must
    /// already be found or set.
    /// </summary>
    private void Start()
    {
        PausePanel.SetActive(false);
        AngerImage.SetActive(false);
        GameOverPanel.SetActive(false);
        GoogleMobileAdsScript.Instance.RequestInterstitial();
        LevelcompletePanel.SetActive(false);
        TempTouchAndDrag = FindObjectOfType<TouchAndDrag>();
        Customers = 0;
        Once = true;
        CharacterIndex = 0;
        Instructions.SetActive(false);
        MoneyThumbCanGo = false;
        hasaskedforcash = false;
        MoneyReturnThumbCango = false;
        AmountReturned = 0;
       CustomerCanWalkOff = true;
        // Captures the pointers' start spots so the Update loops can snap them back after each
        // pass.
        MoneyThumbStartPosition = MoneyThumb.rectTransform.localPosition;
        MoneyReturnStartPos = MoneyReturnThumb.rectTransform.localPosition;
        TempCheckingDollarName = FindObjectOfType<CheckingDollarName>();
        MoneyThumb.enabled = false;
        MoneyReturnThumb.enabled = false;
        MyCanvas = FindObjectOfType<Canvas>();
        Cansubtract = false;
        CharacterCount = 0;
        CharacterOriginP = Character.transform.localPosition;
        // The counter spot and the exit spot share the origin's y and z and differ only in x.
        CharacterRequiredP = new Vector3(-109, CharacterOriginP.y, CharacterOriginP.z);
        CharacterDestinationP = new Vector3(514,  CharacterOriginP.y, CharacterOriginP.z);
        GoTowardsThumb.enabled = false;
        CanAdd = false;
        CanMove = false;
        NextVegetable = 0;
        Thumbs.SetActive(false);
        StartVegeLocation = Products.rectTransform.localPosition;
        // The spot where a product stops after leaving the machine. It is also where the
        // GoTowardsThumb loop restarts.
        TempVegeLocation = new Vector3(-109.9f, Products.rectTransform.localPosition.y, Products.rectTransform.localPosition.z);
        CanTotal = false;
        TempBagScript = FindObjectOfType<Bag>();
        // The product cannot be dragged until its price has been added to the bill in
        // SaveOperation.
        Products.GetComponent<TouchAndDrag>().enabled = false;
        Products.GetComponent<Collider>().enabled = false;
        BagImage = HandBag.GetComponent<Image>();
        CharacterInitialize();
        ShowGameOverOnce = true;
        // Time.timeScale and AudioListener.volume are global and survive scene loads. Pause and
        // game over set them to 0, so a restart needs them back at 1.
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }
    /// <summary>
    /// Every slide uses a fixed step per frame rather than deltaTime, so the speed follows the
    /// frame rate. Only the anger meter is scaled by time.
    /// </summary>
    void Update()
    {

        CustomerCounter.text = "" + Customers + "/" + AllMyCharacters.Length;
        BillField.text = "Bill:" + Bill;

        // The candy count is read from PlayerPrefs every frame, so it also reflects changes made
        // by CandyButton.
        Candy_button.GetComponentInChildren<Text>().text = "" + PlayerPrefs.GetInt("Candies");


        BillingMachine.text = BillField.text;

        if (CanMove == true)
        {
            // Slides the product 3 units per frame toward its stop point.
            Products.rectTransform.localPosition = Vector3.MoveTowards(Products.rectTransform.localPosition, TempVegeLocation, 3);
        }

        // This runs whether or not CanMove is set. While the product rests at the stop point, it
        // keeps the machine's Flow animation off.
        if(Products.rectTransform.localPosition == TempVegeLocation)
        {
            CanMove = false;
            Billing_Machine.GetComponent<Animator>().SetBool("Flow", false);
        }

        if (ThumbCanGo == true)
        {
            

            // Loops the pointer from the product's stop point to the bag until NextProduct hides
            // it, showing the player where to drag.
            GoTowardsThumb.rectTransform.localPosition = Vector3.MoveTowards(GoTowardsThumb.rectTransform.localPosition, BagImage.rectTransform.localPosition, 4);
            if(GoTowardsThumb.rectTransform.localPosition == BagImage.rectTransform.localPosition)
            {
                    GoTowardsThumb.rectTransform.localPosition = TempVegeLocation;
            }
        }

        if (CharacterMove == true)
        {
            // Walks the new customer to the counter and stops there.
            Character.transform.localPosition = Vector3.MoveTowards(Character.transform.localPosition, CharacterRequiredP, 4);
            if (Character.transform.localPosition == CharacterRequiredP)
            {
                CharacterMove = false;
            }
        }


        if (CharacterTransactionDone == true)
        {
            // Walks the served customer off to the right, then puts it back at the origin recorded
            // in Start.
            Character.transform.localPosition = Vector3.MoveTowards(Character.transform.localPosition, CharacterDestinationP, 4);
            if (Character.transform.localPosition == CharacterDestinationP)
            {
                Character.transform.localPosition = CharacterOriginP;
                CharacterTransactionDone = false;
               
            
            }
        }

        if(MoneyThumbCanGo == true)
        {
            // Loops the payment pointer from its start to the slot chosen by
            // SwitchFunctionForThumb.
            MoneyThumb.rectTransform.localPosition = Vector3.MoveTowards(MoneyThumb.rectTransform.localPosition, MoneyThumbDestination, 4);
            if(MoneyThumb.rectTransform.localPosition == MoneyThumbDestination)
            {
                MoneyThumb.rectTransform.localPosition = MoneyThumbStartPosition; 
            }
        }

        if(MoneyReturnThumbCango == true)
        {
            // Loops the return pointer from the current denomination's spot toward
            // MoneyReturnThumbDest.
            MoneyReturnThumb.rectTransform.localPosition = Vector3.MoveTowards(MoneyReturnThumb.transform.localPosition, MoneyReturnThumbDest, 4);
            if(MoneyReturnThumbDest == MoneyReturnThumb.rectTransform.localPosition)
            {
                MoneyReturnThumb.rectTransform.localPosition = MoneyReturnStartPos;
            }
        }


        if (CustomerCanWalkOff == true)
        {
            // Starting from 0 and rising 0.01 per second of scaled time, the meter passes 0.7
            // after about 70 seconds and shows the anger image. It reaches 0.99 after about 99
            // seconds.
            AngerMeter.value += Time.deltaTime * 0.01f;
            if(AngerMeter.value > 0.7f)
            {
                AngerImage.SetActive(true);
            }
            else
            {
                AngerImage.SetActive(false);
            }
        }

        // Once the meter is nearly full, the customer walks away each frame, and GameOver runs
        // only on the first such frame.
        if(AngerMeter.value >= 0.99f && CustomerCanWalkOff == true)
        {
     
            Character.transform.localPosition = Vector3.MoveTowards(Character.transform.localPosition, CharacterDestinationP, 4);
            if (ShowGameOverOnce == true)
            {
                GameOver();
                ShowGameOverOnce = false;
            }

        }

    }
    
    public void PrintResult()
    {
        ResultField.text = "" + Result;
    }

    /// <summary>
    /// operation and storedValue are recorded before any guard, and Result and Multiplier are
    /// zeroed at the end. A key whose guard fails therefore still clears the keyed number.
    /// </summary>
    public void SaveOperation(int i)
    {   
       operation = i;
        storedValue = Result;
       
        // Adding is allowed only after Getinput has confirmed the keyed price and set CanAdd.
        if (i == 1&& CanAdd == true)
        {
            Thumbs.SetActive(false);
            CanInput = false;
            GoTowardsThumb.enabled = true;
            GoTowardsThumb.rectTransform.localPosition = TempVegeLocation;
            ThumbCanGo = true;
           
            Instructions.GetComponentInChildren<Text>().text = "Drag and drop the product in the shopping bag";
            // Adds the keyed price to the bill; for example, a bill of 2.5 plus a keyed 3.5 gives
            // 6.
            Bill = Bill + Result;
            TempBagScript.Go = 0.1f;
            Products.GetComponent<TouchAndDrag>().enabled = true;
            Products.GetComponent<Collider>().enabled = true;
            // ClearAll is used rather than ClearResult because CanInput was just set false, and
            // ClearResult would then do nothing.
            ClearAll();
        }

        // Subtraction needs a positive bill and Cansubtract.
        if (i == 2  && Bill > 0 && Cansubtract == true)
        {
            Bill = Bill - Result;
            ClearResult();
        }

        // Totalling is allowed only after Getinput has matched the paid amount for a customer who
        // has paid.
        if(i == 3 && CanTotal == true)
        {
            Balance = Bill - Result;
            CanInput = false;
            Instructions.GetComponentInChildren<Text>().text = "Drag and the drop the bills in the cash machine";
            DollarDrag.CanDrag = true;
            Thumbs.SetActive(false);
            // Keeps the balance positive whichever side is larger. A bill of 15.65 with 20 paid
            // gives -4.35, which becomes 4.35.
            if (Balance < 0)
            {
                Balance = Balance * -1;
            }
            BalanceField.text = "Balance:" + Balance;
            ClearAll();
            // The name that CheckForDollarsName returns decides which slot the payment pointer
            // loops to.
            SwitchFunctionForThumb(TempCheckingDollarName.CheckForDollarsName(null));
            // Must run after Balance is set. It fills whichnumber, HowMany, ReqNumber and
            // ReqAmount, which ReturnMoney works through.
            GetChangeString("" + Balance);
        }

        Result = 0;
        Multiplier = 1;
    }

    /// <summary>
    /// Whole digits shift Result left and add the digit. After SetMultiplier, each digit is added
    /// at the current decimal place and the place shrinks tenfold. Keys 3, point, 5 give 3, then 3
    /// + 0.5 = 3.5, leaving Multiplier at 0.01.
    /// </summary>
    public void AddDigit(int d)
    {
        // The exact test for 1 works because Multiplier is only ever 1 or a value reached by
        // dividing 0.1 down.
        if(Multiplier == 1)
        {
            if (CanInput == true)
            {

                Result = Result * 10;
                Result += d;
                ResultField.text = "" + Result;

            }
        }
        else
        {
            if (CanInput == true)
            {

                Result += d * Multiplier;
                Multiplier = Multiplier / 10;
                ResultField.text = "" + Result;
            }


        }
    }

    public void SetMultiplier()
    {
        // A second press of the point resets to tenths, so the next digit goes into the tenths
        // place again.
        Multiplier = 0.1;
    }

    /// <summary>
    /// Clears the keyed number and the expected-character position regardless of CanInput, and does
    /// not restart the pointer.
    /// </summary>
    void ClearAll()
    {
        Multiplier = 1;
        Result = 0;
        PrintResult();
        i = 0;
    }

    /// <summary>
    /// Does nothing while input is closed. Otherwise it clears the number and restarts the pointer
    /// at the first character of the price.
    /// </summary>
    public void ClearResult()
    {
        if(CanInput == true)
        {
            Multiplier = 1;
            Result = 0;
            PrintResult();
            i = 0;
            CheckPrice();
           
        }
    }

    public void GetResult()
    {
        // Case 1 then calls ClearResult, which zeroes Result again when input is open and restarts
        // the pointer before the print.
        switch (operation)
        {
            case 1:
                Result = storedValue + Result;
                ClearResult();
                break;
            case 2:
                Result = storedValue - Result;
                break;

        }
        operation = 0;
        Multiplier = 1;
        PrintResult();
    }

    /// <summary>
    /// Opens input and starts the key-by-key guidance from the first character of whatever must be
    /// keyed next.
    /// </summary>
    private void CheckPrice()
    {
        i = 0;
        CanInput = true;
        TempTouchAndDrag.HasToReturn = true;

        if(CustomerhasPaid == false)
        {
          // The price comes from the sprite's name, so each product sprite must be named exactly
          // as the price will print, such as 3.5.
          PriceString = Products.sprite.name;
        }
        else
        {
            // PaidAmount comes from the customer; a whole amount such as 20 prints as 20 with no
            // decimals.
            PriceString = PaidAmount.ToString();
        }
        Thumbs.SetActive(true);
        TheSwitchFunction();
       
    }

    public void Getinput(string TheInput)
    {
        if(CanInput == true)
        {

            // The check compares text, so the value must print exactly like the expected string. A
            // price written as "3.50" never matches the 3.5 that the keyed Result prints as. As a
            // decimal the keyed value keeps 15 digits, which drops what adding tenths leaves over
            // in binary (1 + 0.7 is 1.7000000000000002), and it prints with a point everywhere.
            if (((decimal)Result).ToString(CultureInfo.InvariantCulture) != PriceString)
            {

            // Only the first character of the pressed key is compared with the next expected
            // character. A wrong key, or any key once i is past the last character, sends the
            // pointer to slot 13 and does not advance i.
            if (i < PriceString.Length && TheInput[0] == PriceString[i])
            {
                    // A correct key advances the expected position. The pointer moves on only
                    // while characters remain, so after the last one it stays put until the full
                    // number matches.
                    i++;
                if (i < PriceString.Length)
                {
                        TheSwitchFunction();


                }
            }
            else
            {

                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[13];

            }
            }
           
            else
            {
                

                // Once the keyed number equals PriceString, the next step is chosen. While a
                // product remains the player may add it; after the last product only a paid
                // customer may total.
                if(NextVegetable <= MaxVeges)
                {
                    CanAdd = true;
                    CanTotal = false;
                }
                else
                {
                    CanAdd = false;
                    // CanInput stays open so the total key can be pressed.
                    if(CustomerhasPaid == true)
                    {
                        CanTotal = true;
                        CanInput = true;
                    }
                }

                if (CanAdd == true && CanTotal == false)
                {
                    // Slot 11 marks where to press when adding, slot 14 when totalling, and slot
                    // 13 is the same slot a wrong key sends the pointer to.
                    Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[11];
                }
                else if (CanTotal == true)
                {
                    Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[14];
                }
                else
                {
                    Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[13];
                }
            }
        }
        
    }

    /// <summary>
    /// Points at the key for PriceString[i], so PriceString must be non-empty and i inside it. A
    /// character other than a digit or the point leaves the pointer where it was.
    /// </summary>
    void TheSwitchFunction()
    {
        Thumbs.SetActive(true);

        switch (PriceString[i])
        {
            case '3':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[3];
                break;
            case '.':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[10];
                break;
            case '5':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[5];
                break;
            case '1':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[1];
                break;
            case '2':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[2];
                break;
            case '4':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[4];
                break;
            case '7':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[7];
                break;
            case '6':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[6];
                break;
            case '8':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[8];
                break;
            case '9':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[9];
                break;
            case '0':
                Thumbs.GetComponent<Image>().rectTransform.localPosition = ThumbPositions[0];
                break;


        }
    }

    /// <summary>
    /// Has two phases. While products remain, it loads the next one and starts its slide. After the
    /// last product it either starts the cash request or, once paid, spawns the paid bills and
    /// points at the amount's first key.
    /// </summary>
    void FuncBillingMachine()
    {

        if (NextVegetable <= MaxVeges)
        {
            Products.sprite = ALLProducts[NextVegetable];

            // The price label is the sprite name with a dollar sign, read from the product's first
            // grandchild.
            Products.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>().text = Products.sprite.name + "$";
            Billing_Machine.GetComponent<Animator>().SetBool("Flow", true);
            // Timeline: the product starts sliding after 1.5 seconds, and the keypad guidance
            // begins 1 second after that, in SetAnimMachine.
            Invoke("SetAnimVege", 1.5f);

        }
        else
        {
           if(CustomerhasPaid == true)
            {
                PriceString = PaidAmount.ToString();
                // Both run after 2 seconds: CashRoutine lays out the customer's bills, and
                // TheSwitchFunction points at the first key of the paid amount.
                Invoke("CashRoutine", 2f);
                Invoke("TheSwitchFunction", 2f);
            }
            else
            {
               Invoke("SetDollarBill", 2f);  
            }
           
        }

        TempBagScript.Go = 0;
        // Re-arms NextProduct so the next drop into the bag advances NextVegetable once.
        Once = true;
    }

    void SetDollarBill()
    {
        // Shows and enables the dollar button in the customer's hand; pressing it leads to
        // AskForCash.
        DollarBill.GetComponent<Image>().enabled = true;
        DollarBill.interactable = true;
        Instructions.SetActive(true);
        Instructions.GetComponentInChildren<Text>().text = "Ask for cash by touching the dollar in the hand of the customer";

    }


    void SetAnimVege()
    {
        // Update now slides the product to its stop point and turns the machine animation off on
        // arrival.
        CanMove = true;


        
        Invoke("SetAnimMachine", 1f);
    }

    void SetAnimMachine()
    {

        // Runs after the product has stopped, so the pointer appears once the price is readable.
        CheckPrice();
        Instructions.SetActive(true);
        Instructions.GetComponentInChildren<Text>().text = "Enter the amount of the product and press '+' ";
    }
    public void NextProduct()
    {
        Instructions.SetActive(false);
        CanAdd = false;
        // Repeated calls for the same product advance NextVegetable only once, until
        // FuncBillingMachine re-arms Once.
        if(Once == true)
        {
            NextVegetable++;
            Once = false;
        }
       
        // With 2 products, MaxVeges is 1; after the second product NextVegetable is 2, the sprite
        // is left alone, and FuncBillingMachine moves to payment.
        if(NextVegetable <= MaxVeges)
        {
            Products.sprite = ALLProducts[NextVegetable];
        }

       
        FuncBillingMachine();
        Products.GetComponent<TouchAndDrag>().enabled = false;
        // Puts the product back inside the machine so the next one can slide out.
        Products.rectTransform.localPosition = StartVegeLocation;
        GoTowardsThumb.enabled = false;
    }

    /// <summary>
    /// Sets up the customer at CharacterIndex, which must be below AllMyCharacters.Length;
    /// SetActiveFalse calls this only while customers remain. It also clears all per-customer money
    /// state.
    /// </summary>
    public void CharacterInitialize()
    {
        // The integer overload excludes its upper bound, so this is 0 or 1.
        RandomNumber = Random.Range(0, 2);
        NextVegetable = 0;
        PaidAmount = 5;
        Bill = 0;
        Balance = 0;
        BalanceField.text = "";
        AmountReturned = 0;
        ReqAmount = 0;
        ReqNumber = 0;
        TempCheckingDollarName.Once = true;
        CharacterTransactionDone = false;
        DollarName = 0;
        RequiredAmount = 0;
         Character = AllMyCharacters[CharacterIndex];
        // Makes this character the first sibling under its parent, so it is drawn behind the other
        // siblings.
        Character.transform.SetAsFirstSibling();
        ALLProducts = AllMyCharacters[CharacterIndex].GetComponent<Products>().MyProducts;
        // For example, 4 products give a MaxVeges of 3.
        MaxVeges = ALLProducts.Length - 1;
        AngerMeter = Character.GetComponentInChildren<Slider>();
        AngerMeter.value = 0;
        CustomerCanWalkOff = true;

        PaidAmount = 
        Character.GetComponent<Products>().CustomPaidAmount;
        // The character's hierarchy must hold the dollar button as child 0 and the amount bubble
        // as child 2, which AskForCash uses.
        DollarBill = Character.transform.GetChild(0).gameObject.GetComponent<Button>();
        DollarBill.GetComponent<Image>().enabled = false;
        DollarBill.interactable = false;
        Wallet.GetComponent<Animator>().SetBool("MoveWallet", false);
        Wallet.GetComponent<Animator>().SetBool("ReturnWallet", false);
        // Update walks the customer in from the origin while the first product is prepared.
        CharacterMove = true;
        CanshowMoneyThumb = true;
        Wallet.enabled = false;
        CustomerhasPaid = false;
        CharacterTransactionDone = false;
        CanTotal = false;
        
        CharacterIndex++;
        CharacterCount++;

        // The first product starts after 3 seconds, while the customer is still walking to the
        // counter.
        Invoke("FuncBillingMachine", 3f);
        Customers++;
    }



    /// <summary>
    /// Each listed amount has two bill sets chosen by RandomNumber, and each set sums to the
    /// amount. For example, 25 is 10+10+5 or 10+5+5+5. Any other PaidAmount spawns nothing. Every
    /// bill is placed at the same spot, stacked.
    /// </summary>
    void CashRoutine()
    { // 5, 10, 15, 20, 25, 30, 35

        if (PaidAmount == 5)
        {

            if (RandomNumber == 0)
            {
                GameObject oneDollarBill = Instantiate(Resources.Load("$1")) as GameObject;
                oneDollarBill.transform.SetParent(MyCanvas.transform);
                oneDollarBill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                oneDollarBill.transform.localScale = new Vector3(1, 1, 1);
               

                GameObject twodollarbill = Instantiate(Resources.Load("$2")) as GameObject;
                twodollarbill.transform.SetParent(MyCanvas.transform);
                twodollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                twodollarbill.transform.localScale = new Vector3(1, 1, 1);
               

                GameObject twodollarbill_1 = Instantiate(Resources.Load("$2")) as GameObject;
                twodollarbill_1.transform.SetParent(MyCanvas.transform);
                twodollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                twodollarbill_1.transform.localScale = new Vector3(1, 1, 1);
               

            }
            else if (RandomNumber == 1)
            {

                GameObject fivedollarbill = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill.transform.localScale = new Vector3(1, 1, 1);
               

            }

        }

        if (PaidAmount == 10)
        {
            if (RandomNumber == 0)
            {
                GameObject tendollarbill= Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill.transform.SetParent(MyCanvas.transform);
                tendollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill.transform.localScale = new Vector3(1, 1, 1);
               
            }
            else if (RandomNumber == 1)
            {
                GameObject fivedollarbill = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill.transform.localScale = new Vector3(1, 1, 1);
                

                GameObject fivedollarbill_1 = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill_1.transform.SetParent(MyCanvas.transform);
                fivedollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill_1.transform.localScale = new Vector3(1, 1, 1);
     

            }

        }

        if(PaidAmount == 15)
        {
            if(RandomNumber == 0)
            {
                GameObject tendollarbill = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill.transform.SetParent(MyCanvas.transform);
                tendollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill.transform.localScale = new Vector3(1, 1, 1);
              

                GameObject fivedollarbill = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill.transform.localScale = new Vector3(1, 1, 1);
               
            }
            else if(RandomNumber == 1)
            {
                GameObject fivedollarbill = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill.transform.localScale = new Vector3(1, 1, 1);


                GameObject fivedollarbill_1 = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill_1.transform.SetParent(MyCanvas.transform);
                fivedollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill_1.transform.localScale = new Vector3(1, 1, 1);

                GameObject fivedollarbill_2 = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill_2.transform.SetParent(MyCanvas.transform);
                fivedollarbill_2.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill_2.transform.localScale = new Vector3(1, 1, 1);

            }
        }

        if(PaidAmount == 20)
        {
            if(RandomNumber == 0)
            {

                GameObject tendollarbill = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill.transform.SetParent(MyCanvas.transform);
                tendollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill.transform.localScale = new Vector3(1, 1, 1);
               
                GameObject tendollarbill_1 = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill_1.transform.SetParent(MyCanvas.transform);
                tendollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill_1.transform.localScale = new Vector3(1, 1, 1);
               

            }
            else if(RandomNumber == 1)

            {
                GameObject tendollarbill = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill.transform.SetParent(MyCanvas.transform);
                tendollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill.transform.localScale = new Vector3(1, 1, 1);
              

                GameObject fivedollarbill = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill.transform.localScale = new Vector3(1, 1, 1);
               

                GameObject fivedollarbill_1 = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill_1.transform.SetParent(MyCanvas.transform);
                fivedollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill_1.transform.localScale = new Vector3(1, 1, 1);
               

            }
        }
        if (PaidAmount == 25)
        {
            if(RandomNumber == 0)
            {
                GameObject tendollarbill = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill.transform.SetParent(MyCanvas.transform);
                tendollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill.transform.localScale = new Vector3(1, 1, 1);
              
                GameObject tendollarbill_1 = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill_1.transform.SetParent(MyCanvas.transform);
                tendollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill_1.transform.localScale = new Vector3(1, 1, 1);
              
                GameObject fivedollarbill = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill.transform.localScale = new Vector3(1, 1, 1);
            }

            else if(RandomNumber == 1)

            {
                GameObject tendollarbill = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill.transform.SetParent(MyCanvas.transform);
                tendollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill.transform.localScale = new Vector3(1, 1, 1);

              
                GameObject fivedollarbill = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill.transform.localScale = new Vector3(1, 1, 1);
              

                GameObject fivedollarbill_1 = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill_1.transform.SetParent(MyCanvas.transform);
                fivedollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill_1.transform.localScale = new Vector3(1, 1, 1);
              

                GameObject fivedollarbill_2 = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill_2.transform.SetParent(MyCanvas.transform);
                fivedollarbill_2.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill_2.transform.localScale = new Vector3(1, 1, 1);
               
            }
        }

        if(PaidAmount ==30)
        {
            if(RandomNumber == 0)
            {
                GameObject tendollarbill = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill.transform.SetParent(MyCanvas.transform);
                tendollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill.transform.localScale = new Vector3(1, 1, 1);
              
                GameObject tendollarbill_1 = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill_1.transform.SetParent(MyCanvas.transform);
                tendollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill_1.transform.localScale = new Vector3(1, 1, 1);
              
                GameObject tendollarbill_2 = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill_2.transform.SetParent(MyCanvas.transform);
                tendollarbill_2.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill_2.transform.localScale = new Vector3(1, 1, 1);
              

            }
            else if(RandomNumber == 1)
            {
                GameObject tendollarbill = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill.transform.SetParent(MyCanvas.transform);
                tendollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill.transform.localScale = new Vector3(1, 1, 1);
              
                GameObject tendollarbill_1 = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill_1.transform.SetParent(MyCanvas.transform);
                tendollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill_1.transform.localScale = new Vector3(1, 1, 1);
              

                GameObject fivedollarbill = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill.transform.localScale = new Vector3(1, 1, 1);
               

                GameObject fivedollarbill_1 = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill_1.transform.SetParent(MyCanvas.transform);
                fivedollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill_1.transform.localScale = new Vector3(1, 1, 1);
               
            }
        }

        if (PaidAmount == 35)
        {
            if(RandomNumber == 0)
            {
                GameObject tendollarbill = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill.transform.SetParent(MyCanvas.transform);
                tendollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill.transform.localScale = new Vector3(1, 1, 1);
               
                GameObject tendollarbill_1 = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill_1.transform.SetParent(MyCanvas.transform);
                tendollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill_1.transform.localScale = new Vector3(1, 1, 1);
              
                GameObject tendollarbill_2 = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill_2.transform.SetParent(MyCanvas.transform);
                tendollarbill_2.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill_2.transform.localScale = new Vector3(1, 1, 1);
              

                GameObject fivedollarbill = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill.transform.localScale = new Vector3(1, 1, 1);

            }
            else if(RandomNumber == 1)
            {
                GameObject tendollarbill = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill.transform.SetParent(MyCanvas.transform);
                tendollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill.transform.localScale = new Vector3(1, 1, 1);
           

                GameObject tendollarbill_1 = Instantiate(Resources.Load("$10")) as GameObject;
                tendollarbill_1.transform.SetParent(MyCanvas.transform);
                tendollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                tendollarbill_1.transform.localScale = new Vector3(1, 1, 1);
              

                GameObject fivedollarbill = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill.transform.localScale = new Vector3(1, 1, 1);
              
                GameObject fivedollarbill_1 = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill_1.transform.SetParent(MyCanvas.transform);
                fivedollarbill_1.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill_1.transform.localScale = new Vector3(1, 1, 1);
               
                GameObject fivedollarbill_2 = Instantiate(Resources.Load("$5")) as GameObject;
                fivedollarbill_2.transform.SetParent(MyCanvas.transform);
                fivedollarbill_2.transform.localPosition = new Vector3(320.6f, 113.6f, 0f);
                fivedollarbill_2.transform.localScale = new Vector3(1, 1, 1);
               
            }

        }

    }

    /// <summary>
    /// CustomerhasPaid is set before FuncBillingMachine, so that call takes the paid branch and
    /// spawns the bills.
    /// </summary>
    public void AskForCash()
    {
        Wallet.enabled = true;
        CanInput = true;
        CashBox.GetComponent<Animator>().SetBool("CashBox", true);
        hasaskedforcash = true;
        Wallet.GetComponent<Animator>().SetBool("MoveWallet", true);
        Character.transform.GetChild(2).gameObject.SetActive(true);
        // Child 2 of the character shows the amount the customer hands over.
        Character.transform.GetChild(2).transform.GetChild(0).GetComponent<Text>().text = "Amount:\n" + PaidAmount.ToString() + "$";
        Instructions.GetComponentInChildren<Text>().text = "Enter the Amount given by the customer and press total";

        CustomerhasPaid = true;
        FuncBillingMachine();
        DollarBill.GetComponent<Image>().enabled = false;
        DollarBill.interactable = false;
        
    }

    /// <summary>
    /// Shows or hides the payment pointer and aims it at the slot matching a bill clone's name. A
    /// name not listed leaves the previous destination and MoneyThumbCanGo unchanged.
    /// </summary>
    public void SwitchFunctionForThumb(string Money)
    {
        if(CanshowMoneyThumb == true)
        {
            MoneyThumb.enabled = true;
            MoneyThumb.transform.SetAsLastSibling();
        }
        else
        {
            MoneyThumb.enabled = false;
        }



        switch (Money)
        {
            case "$1(Clone)":
                MoneyThumbDestination = new Vector3(176, -70, 0);
                MoneyThumbCanGo = true;
                break;
            case "$2(Clone)":
                MoneyThumbDestination = new Vector3(228, -70, 0);
                MoneyThumbCanGo = true;
                break;
            case "$5(Clone)":
                MoneyThumbDestination = new Vector3(273, -70, 0);
                MoneyThumbCanGo = true;
                break;

            case "$10(Clone)":
                MoneyThumbDestination = new Vector3(317, -70, 0);
                MoneyThumbCanGo = true;
                break;
            case "$20(Clone)":
                MoneyThumbDestination = new Vector3(361, -70, 0);
                MoneyThumbCanGo = true;
                break;

        }
    }

    /// <summary>
    /// Greedy split of the balance into denominations. For 4.35, which is 435 cents, it takes four
    /// 1s (35 left), one 0.25 (10 left) and one 0.1, leaving whichnumber as 1, 0.25, 0.1 and
    /// HowMany as 4, 1, 1.
    /// </summary>
    string GetChangeString(string currency)
    {
        int[] coinValues = { 5000, 2000, 1000, 500, 100, 25, 10, 5, 1 };
        string[] coinNames = { "50", "20", "10", "5", "1", "0.25", "0.1", "0.05", "0.01" };

        // Rounding to the nearest cent keeps a balance such as 4.35, stored just below it, from
        // losing a cent.
        int amountInCents = (int)System.Math.Round(double.Parse(currency) * 100);
        string bills = "";

        for (int i = 0; i < coinValues.Length; ++i)
        {

            var coinVal = coinValues[i];
            // Integer division gives how many whole units of this denomination fit in what is
            // left.
            var amount = amountInCents / coinVal;

            if (amount > 0)
            {


                bills += amount + " " + coinNames[i] + " ";
                // The names must parse as floats, with a point in any culture, because these are
                // the values ReturnMoney compares with ReqNumber.
                whichnumber.Add(float.Parse(coinNames[i], CultureInfo.InvariantCulture));
                HowMany.Add(amount);
                amountInCents -= amount * coinVal;

                // These are reassigned for every denomination found, but always from the current
                // indices, which are 0 for a new customer, so they end up holding the first entry.
                ReqNumber = whichnumber[DollarName];
                ReqAmount = HowMany[RequiredAmount];

            }
        }
        // For 4.35 the text is "4 1 1 0.25 1 0.1 ".
        return bills;
    }

    /// <summary>
    /// Each call hands back one unit of the current denomination and adds its value to
    /// AmountReturned. When the returned sum equals the balance, it finishes the customer instead.
    /// A balance of 0 finishes on the first call.
    /// </summary>
    public void ReturnMoney()
    {
        Instructions.GetComponentInChildren<Text>().text = "Return the Balance to the customer";
        CanshowMoneyThumb = false;
        // Both are compared in whole cents, because sums of 0.1, 0.05 and 0.01, and a balance
        // left by keyed prices, are not exact in binary.
        if (System.Math.Round(AmountReturned, 2) != System.Math.Round(Balance, 2))
        {
          
            MoneyReturnThumbCango = true;
            MoneyReturnThumb.enabled = true;
            MoneyThumb.enabled = false;
        
            // Once ReqAmount has been brought to 0 or below, both indices move to the next entry,
            // so value and count stay from the same split.
            if (ReqAmount <= 0)
            {
              DollarName++;
              RequiredAmount++;
              ReqNumber = whichnumber[DollarName];
              ReqAmount = HowMany[RequiredAmount];
            }

            // Each denomination hands back its own item from its place in the cash machine.
            if (ReqNumber == 1)
            {
                // ReqNumber was built with float.Parse from the same text as these float literals,
                // so the exact comparisons in these branches match. This branch places the
                // pointer, its restart spot and the bill at slightly different spots, whereas
                // HandBack uses one spot for all three.
                AmountReturned += 1;
                MoneyReturnThumb.rectTransform.localPosition = new Vector3(176, -70, 0);
                MoneyReturnStartPos = new Vector3(173, -60, 0);
                GameObject oneDollarBill = Instantiate(Resources.Load("$1R")) as GameObject;
                oneDollarBill.transform.SetParent(MyCanvas.transform);
                oneDollarBill.transform.localPosition = new Vector3(176, -62, 0f);
                oneDollarBill.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                MoneyReturnThumb.transform.SetAsLastSibling();
                InstantiationString = "$1R";
            }

            else if (ReqNumber == 2)
            {
                MoneyReturnThumb.rectTransform.localPosition = new Vector3(228, -70, 0);
                MoneyReturnStartPos = new Vector3(228, -70, 0);
                AmountReturned += 2;
                GameObject twodollarbill = Instantiate(Resources.Load("$2R")) as GameObject;
                twodollarbill.transform.SetParent(MyCanvas.transform);
                twodollarbill.transform.localPosition = new Vector3(224, -62, 0f);
                twodollarbill.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                MoneyReturnThumb.transform.SetAsLastSibling();
                InstantiationString = "$2R";

            }

            else if (ReqNumber == 5)
            {
                AmountReturned += 5;
                MoneyReturnThumb.rectTransform.localPosition = new Vector3(273, -70, 0);
                MoneyReturnStartPos = new Vector3(273, -70, 0);
                GameObject fivedollarbill = Instantiate(Resources.Load("$5R")) as GameObject;
                fivedollarbill.transform.SetParent(MyCanvas.transform);
                fivedollarbill.transform.localPosition = new Vector3(270f, -60f, 0f);
                fivedollarbill.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                MoneyReturnThumb.transform.SetAsLastSibling();
                InstantiationString = "$5R";
            }

            else if (ReqNumber == (0.25f))
            {
                MoneyReturnThumb.rectTransform.localPosition = new Vector3(324, -170, 0);
                MoneyReturnStartPos = new Vector3(324, -170, 0);
                AmountReturned += 0.25;
                GameObject quarter = Instantiate(Resources.Load("Quarter")) as GameObject;
                quarter.transform.SetParent(MyCanvas.transform);
                quarter.transform.localPosition = new Vector3(322, -166, 0);
                quarter.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                MoneyReturnThumb.transform.SetAsLastSibling();
                InstantiationString = "Quarter";
            }

            else if (ReqNumber == 10)
            {
                HandBack(10, "$10R", new Vector3(317, -70, 0));
            }

            else if (ReqNumber == 20)
            {
                HandBack(20, "$20R", new Vector3(361, -70, 0));
            }

            else if (ReqNumber == 50)
            {
                HandBack(50, "$50R", new Vector3(405, -70, 0));
            }

            else if (ReqNumber == 0.1f)
            {
                HandBack(0.1, "Dime", new Vector3(280, -170, 0));
            }

            else if (ReqNumber == 0.05f)
            {
                HandBack(0.05, "Nickel", new Vector3(236, -170, 0));
            }

            else if (ReqNumber == 0.01f)
            {
                HandBack(0.01, "Penny", new Vector3(192, -170, 0));
            }
        }
        else
        {
            // The change is complete: the anger meter stops, the lists are emptied for the next
            // customer, and the wallet closes after 2 seconds.
            CustomerCanWalkOff = false;
            MoneyReturnThumbCango = false;
            whichnumber.Clear();
            HowMany.Clear();
            MoneyReturnThumb.enabled = false;
            Invoke("TurnOffWallet", 2f);
        }
      
    }

    /// <summary>
    /// Hands back one unit worth value: the pointer starts at the unit's place in the cash machine,
    /// where a clone of the named prefab waits to be dragged into the wallet.
    /// </summary>
    void HandBack(double value, string prefab, Vector3 place)
    {
        // The value is added before the item appears, so the next ReturnMoney call already
        // compares against the new sum.
        AmountReturned += value;
        MoneyReturnThumb.rectTransform.localPosition = place;
        MoneyReturnStartPos = place;
        GameObject money = Instantiate(Resources.Load(prefab)) as GameObject;
        money.transform.SetParent(MyCanvas.transform);
        money.transform.localPosition = place;
        money.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        MoneyReturnThumb.transform.SetAsLastSibling();
        InstantiationString = prefab;
    }

    /// <summary>
    /// Plays the closing animations for the wallet and the cash box and hides the amount bubble.
    /// Two seconds later SetActiveFalse ends the customer.
    /// </summary>
    void TurnOffWallet()
    {
        Wallet.GetComponent<Animator>().SetBool("MoveWallet", false);
        Wallet.GetComponent<Animator>().SetBool("ReturnWallet", true);
        Character.transform.GetChild(2).gameObject.SetActive(false);
        CashBox.GetComponent<Animator>().SetBool("CashBox", false);
        CashBox.GetComponent<Animator>().SetBool("CashBoxR", true);
        Invoke("SetActiveFalse", 2f);
    }

    void SetActiveFalse()
    {
        Wallet.enabled = false;
        // Update now walks the served customer off.
        CharacterTransactionDone = true;
        CashBox.GetComponent<Animator>().SetBool("CashBox",false );
        CashBox.GetComponent<Animator>().SetBool("CashBoxR",false );
        Instructions.SetActive(false);
        // With 3 characters, CharacterCount is 3 after the third, which is greater than 2, so the
        // level completes instead.
        if(CharacterCount <= AllMyCharacters.Length -1)
        {
            Invoke("CharacterInitialize", 3f);
        }
        else
        {
            Invoke("LevelComplete",3f);
        }
        
        // Stops bill dragging until the next total sets it again.
        DollarDrag.CanDrag = false;
    }

    void LevelComplete()
    {
        

        LevelcompletePanel.SetActive(true);
        // Shows a Unity Ads ad if one is ready. Otherwise it shows the Google interstitial and
        // requests a new one for later.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            GoogleMobileAdsScript.Instance.ShowInterstitial();
        
            GoogleMobileAdsScript.Instance.RequestInterstitial();
        }

        // Progress is raised by one only when this level is at or past the stored progress. Passed
        // 2 with Level 2 becomes 3, while Passed 5 with Level 2 stays 5.
        if (PlayerPrefs.GetInt("Passed") <= PlayerPrefs.GetInt("Level"))
        {
            PlayerPrefs.SetInt("Passed", PlayerPrefs.GetInt("Passed") + 1);

        }
        AudioListener.volume = 0;

    }

    void GameOver()
    {
        // If the cash box is open, it plays the closing animation.
        if (CashBox.GetComponent<Animator>().GetBool("CashBox") == true)
        {
            CashBox.GetComponent<Animator>().SetBool("CashBox", false);
            CashBox.GetComponent<Animator>().SetBool("CashBoxR", true);
        }

        Wallet.enabled = false;
        MoneyReturnThumb.enabled = false;
        Instructions.SetActive(false);
        AngerImage.SetActive(false);
        MoneyThumb.enabled = false;
        Character.transform.GetChild(2).gameObject.SetActive(false);

        // Hides every bill still on screen, both paid bills and returned change, found by their
        // tags.
        GameObject[] AllDollars = GameObject.FindGameObjectsWithTag("Dollars");
        foreach(GameObject Dol in AllDollars)
        {
            Dol.SetActive(false);
        }

        GameObject[] AllReturnnDollars = GameObject.FindGameObjectsWithTag("ReturnDollars");
        foreach (GameObject ReDol in AllReturnnDollars)
        {
            ReDol.SetActive(false);
        }
        // The delay runs on scaled time, which is still 1 here, so the panel appears after 3
        // seconds.
        Invoke("ShowGameOverPanels", 3f);
    }

    void ShowGameOverPanels()
    {
        // Stopping time freezes deltaTime, so the anger meter stops and pending Invokes stop too,
        // although Update keeps running.
        Time.timeScale = 0;
        AudioListener.volume = 0;
        GoogleMobileAdsScript.Instance.ShowInterstitial();
        GoogleMobileAdsScript.Instance.RequestInterstitial();
        GameOverPanel.SetActive(true);
    }

    public void Pause()
    {
        PausePanel.SetActive(true);
        // A time scale of 0 halts the anger meter and any pending Invoke steps until Resume.
        Time.timeScale = 0;
        AudioListener.volume = 0;


            GoogleMobileAdsScript.Instance.ShowInterstitial();
            GoogleMobileAdsScript.Instance.RequestInterstitial();
    }
    public void Resume()
    {
        PausePanel.SetActive(false);
        AudioListener.volume = 1;
        Time.timeScale = 1;
    }

    public void Next()
    {
        // LoadScene finishes on the next frame, so the line after it still runs. The static flag
        // carries into the new scene.
        SceneManager.LoadScene(1);
       Next_Bool = true;
    }
    public void Restart()
    {

        // Reloading runs Start again, which restores time scale and volume.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);

    }

    public void MainMenu()
    {
        SceneManager.LoadScene(0);


    }

    /// <summary>
    /// Spends one stored candy to empty the current customer's anger meter. With no candies it does
    /// nothing.
    /// </summary>
    public void CandyButton()
    {
        if(PlayerPrefs.GetInt("Candies") > 0)
        {
            AngerMeter.value = 0;
            PlayerPrefs.SetInt("Candies", PlayerPrefs.GetInt("Candies") - 1);
        }

    }

}
