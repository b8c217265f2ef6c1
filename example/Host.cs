using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the Unity host's part: starts the game at scene 0, passes the player's taps and drags on
/// to the engine and prints the screen.
/// </summary>
public static class Host
{
    /// <summary>A fresh start: a new world, no saved settings, the ad helper, then the menu.</summary>
    public static void Start()
    {
        Engine.Reset();
        GameManager.Next_Bool = false;
        SceneManager.Builder = Scenes.Build;
        var ads = new GameObject("Ads").AddComponent<GoogleMobileAdsScript>();
        ads.bannerAdID = "menu-banner";
        ads.interstitialAdID = "level-interstitial";
        SceneManager.LoadScene(0);
        Engine.Frame();
    }

    /// <summary>tap NAME, drag NAME ONTO, mouse NAME ONTO, wait SECONDS or look.</summary>
    public static void Run(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault(), words.Length)
        {
            case (null, _):
                break;
            case ("tap", 2):
                var button = Find(words[1])?.GetComponent<Button>();
                try
                {
                    if (button != null && button.interactable)
                        button.onClick.Invoke();
                }
                catch (Exception e)
                {
                    Debug.Log(e); // as the event system: printed, and play goes on
                }
                Engine.Frame();
                break;
            case ("drag", 3):
            case ("mouse", 3):
                var (from, onto) = (Find(words[1]), Find(words[2]));
                if (from != null && onto != null)
                    Drag(from.transform.position, onto.transform.position, words[0] == "mouse");
                break;
            case ("wait", 2) when float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                for (int frame = 0; frame < Math.Round(seconds / Engine.Step); frame++)
                    Engine.Frame();
                break;
            case ("look", 1):
                Look();
                break;
            default:
                Console.WriteLine("Unknown command: " + line);
                break;
        }
    }

    /// <summary>The object of that name active on screen, the one drawn last.</summary>
    public static GameObject Find(string name)
    {
        var found = Engine.Scene().LastOrDefault(g => g.name == name && g.activeInHierarchy);
        if (found == null)
            Console.WriteLine(name + " is not on screen");
        return found;
    }

    /// <summary>One finger, or the mouse button: down, moved onto the target, up; a frame each.</summary>
    public static void Drag(Vector3 from, Vector3 onto, bool mouse)
    {
        foreach (var (at, phase) in new[] { (from, TouchPhase.Began), (onto, TouchPhase.Moved), (onto, TouchPhase.Ended) })
        {
            Input.touches = mouse ? new Touch[0] : new[] { new Touch { phase = phase, position = at } };
            Input.mouse = at;
            Input.mouseButton = mouse && phase != TouchPhase.Ended;
            Engine.Frame();
        }
        Input.touches = new Touch[0];
    }

    /// <summary>Each object shown, in drawing order: its image, text or patience.</summary>
    static void Look()
    {
        foreach (var shown in Engine.Scene().Where(g => g.activeInHierarchy))
        {
            var at = shown.name + " " + shown.transform.position + ": ";
            var image = shown.GetComponent<Image>();
            if (image != null && image.enabled)
                Console.WriteLine(at + image.sprite?.name + (image.color.Equals(Color.white) ? "" : ", colour " + image.color));
            var text = shown.GetComponent<Text>();
            if (text != null && text.enabled)
                Console.WriteLine(at + "\"" + text.text.Replace("\n", " ") + "\"");
            var slider = shown.GetComponent<Slider>();
            if (slider != null)
                Console.WriteLine(at + "patience " + slider.value.ToString("0.00"));
        }
    }
}
