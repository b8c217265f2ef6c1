using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the example for each test, and the player's moves through its commands.</summary>
public abstract class Play
{
    protected readonly StringWriter Output = new StringWriter();

    protected Play()
    {
        Console.SetOut(Output);
        Host.Start();
    }

    protected static void Do(string commands)
    {
        foreach (var line in commands.Split(';'))
            Host.Run(line);
    }

    protected static void Key(string keys)
    {
        foreach (char key in keys)
            Do("tap " + key);
    }

    protected static T Get<T>(string name) where T : class => Host.Find(name)?.GetComponent<T>();

    protected static string TextOf(string name) => Get<Text>(name).text;

    protected static Vector3 At(string name) => Host.Find(name).transform.position;

    protected static bool Shown(string name) => Host.Find(name) != null;

    protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    /// <summary>From the menu into level n, until the first price can be keyed.</summary>
    protected static void OpenLevel(int n) => Do($"tap Play; wait 2.1; tap Level{n}; wait 6.5");

    /// <summary>Keys, adds and bags each product of the customer standing at the counter.</summary>
    protected static void BagAll(int customer)
    {
        for (int product = 0; product < 5 && !Get<Button>("Dollar" + customer).interactable; product++)
        {
            Key(TextOf("Price").TrimEnd('$'));
            Do("tap +; wait 1; drag Products HandBag; wait 2.6");
        }
    }

    /// <summary>Asks for cash, keys the amount paid and presses total.</summary>
    protected static void KeyPaid(int customer)
    {
        Do($"tap Dollar{customer}; wait 2.1");
        Key(TextOf("Amount" + customer).Split('\n')[1].TrimEnd('$'));
        Do("tap Total");
    }

    /// <summary>Each paid bill, the top one first, onto its own slot.</summary>
    protected static void PayBills()
    {
        foreach (var bill in Tagged("Dollars").Reverse())
            Do($"drag {bill.name} {bill.name.Replace("(Clone)", "")}");
    }

    /// <summary>Each returned note into the wallet as it comes; the names of all notes handed back.</summary>
    protected static string[] ReturnChange()
    {
        string[] Notes() => Tagged("ReturnDollars").Select(note => note.name).ToArray();
        var names = Notes();
        for (int before = 0; names.Length > before && names.Length < 20; names = Notes())
        {
            before = names.Length;
            Do($"drag {names.Last()} Wallet");
        }
        return names;
    }

    protected static void Serve(int customer)
    {
        BagAll(customer);
        KeyPaid(customer);
        PayBills();
        ReturnChange();
        Do("wait 4.1");
    }

    /// <summary>Plays level 1 from the menu until its level complete panel shows.</summary>
    protected static void PassLevel1()
    {
        OpenLevel(1);
        Serve(1);
        Do("wait 3.1");
    }
}
