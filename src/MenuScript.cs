using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.SceneManagement;

/// <summary>
/// Runs the main menu: slides the character in and out, unlocks level buttons from PlayerPrefs and
/// grants candies for rewarded videos.
/// </summary>
public class MenuScript : MonoBehaviour
{
    //The Main Character
    public Image Character;
    //Whether the character moves to its required position
    bool CharacterMove;
    //The character's required position inside the canvas
    Vector3 CharacterReqP;
    //The character's position right after adjustment
    Vector3 CharacterStartP;
    //The character's end position after flying out of the canvas
    Vector3 CharEndPos;
    //Whether the character can move
    bool CanMove;

    //The level buttons
    public Button[] LevelButtons;
    //The locked buttons
    public Image[] LockedButton;

    //An idea mechanic to organise the scenes inside the editor, picking the scene numbers from here
    int SceneOffset;

    //The level select panel
    public GameObject LevelSelectPanel;
    //The main menu panel
    public GameObject MainMenuPanel;

    //Candies Count
    public Text CandyText;

    private RewardBasedVideoAd rewardBasedVideo;
    public string rewardedAdID;
    public GameObject ResultImage;

    private void Start()
    {
        GoogleMobileAdsScript.Instance.RequestBanner();
        // Offset from a level number to its scene build index. With 1, level 1 loads build index
        // 2.
        SceneOffset = 1;
        ResultImage.SetActive(false);
        // Invoke delays run on scaled time, so a timeScale left at 0 would stall ActualPlay and
        // Setoff.
        Time.timeScale = 1;
        AudioListener.volume = 1;

        rewardBasedVideo = RewardBasedVideoAd.Instance;
        RequestRewardBasedVideo();
        // Called when the user has been rewarded for watching a video.
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;

        Time.timeScale = 1;
        //Initiating characrter moving positions on the canvas
        CharacterStartP = Character.transform.localPosition;
        CharacterMove = true;
        // Slide-in target and fly-out end point, in canvas local units.
        CharacterReqP = new Vector3(16, 18, 0);
        CanMove = false;
        CharEndPos = new Vector3(507, 18, 0);
        //Setting PlayerPrefs for the level numbers and candies count
        if (PlayerPrefs.GetInt("Passed") == 0)
        {
            // A missing key reads as 0, so this keeps the first level unlocked on a fresh install.
            PlayerPrefs.SetInt("Passed", 1);
        }
        if (PlayerPrefs.GetInt("GiveCandy") == 0)
        {
            // The GiveCandy flag makes these 2 starting candies a one-time grant while the key
            // stays set.
            PlayerPrefs.SetInt("Candies", 2);
            PlayerPrefs.SetInt("GiveCandy", 1);
        }

        //Code to open the buttons for the levels that are already passed
        for (int i = 0; i < PlayerPrefs.GetInt("Passed") && i < LevelButtons.Length; i++)
        {
            // Passed counts unlocked levels. Passed 3 opens indices 0, 1 and 2. After the last
            // level Passed is one past the last button, so the loop stops at the last button too.
            LevelButtons[i].interactable = true;
            LockedButton[i].enabled = false;
        }

        //checking whether the user has passed any level so that they will be taken at level select panel
        if (GameManager.Next_Bool == true)   //if user is in after passing of any level that time this is True
        {
            LevelSelectPanel.SetActive(true);
            MainMenuPanel.SetActive(false);
        }


        else    //if user is here by clicking the back button or she is exactly comming from loading screen.
        {
            LevelSelectPanel.SetActive(false);
            MainMenuPanel.SetActive(true);
        }


    }

    public void RequestRewardBasedVideo()
    {
        string adUnitId = rewardedAdID;

        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);
    }

    private void Update()
    {
        // Refreshed every frame so candies added by the ad callback show up without further
        // wiring.
        CandyText.text = "" + PlayerPrefs.GetInt("Candies");
        //This part controls the characters movement
        if (CharacterMove == true)
        {
            // Moves 7 units per frame, not scaled by time. The equality check below holds because
            // MoveTowards lands exactly on the target once it is within one step.
            Character.transform.localPosition = Vector3.MoveTowards(Character.transform.localPosition, CharacterReqP, 7);
            if (Character.transform.localPosition == CharacterReqP)
            {
                CharacterMove = false;
            }
        }
        else if (CanMove == true)
        {
            Character.transform.localPosition = Vector3.MoveTowards(Character.transform.localPosition, CharEndPos, 7);
            if (Character.transform.localPosition == CharEndPos)
            {
                CanMove = false;
                // Snapping back to the start point lets Back() slide the character in again.
                Character.transform.localPosition = CharacterStartP;
            }
        }

    }

    public void Play()
    {
        CharacterMove = false;
        CanMove = true;
        // Gives the fly-out 2 seconds to play before the panels switch.
        Invoke("ActualPlay", 2);
    }

    void ActualPlay()
    {
        //This enables the second menu panel
        MainMenuPanel.SetActive(false);
        LevelSelectPanel.SetActive(true);
    }

    public void LevelSelect(int n)
    {

        // LoadScene takes effect on the next frame, so the banner removal and the Level write
        // below still run first.
        SceneManager.LoadScene(SceneOffset + n);
        GoogleMobileAdsScript.Instance.DestroyBanner();
        //This sets the number of the selected level inside PlayerPrefs and reads it while scene is getting loaded
        PlayerPrefs.SetInt("Level", n);
    }

    public void Back()
    {
        // CharacterMove is checked before CanMove, so this also overrides an exit already under
        // way.
        CharacterMove = true;
    }

    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Studio");
    }

    public void RateUS()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.shopping.mall.girl.fashion.fun.hdgame3d");
    }

    public void ShowRewardedVideoAds()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            RequestRewardBasedVideo();
        }
        else
        {
            ResultImage.SetActive(true);
            ResultImage.GetComponentInChildren<Text>().text = "Sorry, the Ad is not available";
            Invoke("Setoff", 2);
        }
    }

    //when reward video is watched we are here
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        ResultImage.SetActive(true);
        // Keep this text in step with the fixed +2 below, which ignores args.Amount.
        ResultImage.GetComponentInChildren<Text>().text = "Great, you have been rewarded with 2 candies";
        Invoke("Setoff", 2);
        PlayerPrefs.SetInt("Candies", PlayerPrefs.GetInt("Candies") + 2);

    }

    void Setoff()
    {
        ResultImage.SetActive(false);
    }

    private void OnDestroy()
    {
        // The rewarded video outlives the menu, so its handler comes off when the menu goes.
        rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
    }
}
