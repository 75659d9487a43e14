using System;
using System.Linq;
using LANRAFEN;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Unity's part of the game: the scene as the scene file holds it, its frames, and what the screen shows.
/// </summary>
public static class Scene
{
    public static ActionController Actions { get; private set; }

    /// <summary>
    /// The insufficient-funds popup in the scene, else null.
    /// </summary>
    public static GameObject Popup
    {
        get { return GameObject.Find("InsufficientFunds(Clone)"); }
    }

    /// <summary>
    /// Loads a fresh scene, then runs Awake on every object and Start on every object.
    /// </summary>
    public static void Load()
    {
        GameObject.scene.Clear();
        // Entering play mode reloads the scripts, so no singleton of a former load survives.
        Client.instance = null;
        TurnService.instance = null;
        PlayerService.instance = null;
        GameObject services = new GameObject("GameManager");
        services.AddComponent<Client>();
        services.AddComponent<TurnService>();
        services.AddComponent<PlayerService>();

        GameObject panel = new GameObject("ActionPanel");
        Actions = panel.AddComponent<ActionController>();
        panel.AddComponent<CanvasGroup>();
        Actions.ChoosePlayerPanelAssasin = Chooser("ChoosePlayerPanelAssasin");
        Actions.ChoosePlayerPanelPreacher = Chooser("ChoosePlayerPanelPreacher");

        GameObject portrait = new GameObject("Portrait");
        portrait.AddComponent<Image>();
        PictureController pictures = portrait.AddComponent<PictureController>();
        pictures.godFire = new Sprite { name = "godFire" };
        pictures.godIce = new Sprite { name = "godIce" };
        pictures.godLight = new Sprite { name = "godLight" };

        AddText("TF_FollowerNumber", "10", true);
        AddText("TF_PriestNumber", "0", true);
        AddText("TF_PreacherNumber", "0", true);
        AddText("XF", "X", false);
        AddText("XI", "X", false);
        AddText("XT", "X", false);
        new GameObject("Temple").AddComponent<Temple>();

        GameObject popup = new GameObject("InsufficientFunds");
        popup.AddComponent<InsufficientPopup>();
        Resources.Add("InsufficientFunds", popup);

        Send("Awake");
        Send("Start");
    }

    /// <summary>
    /// One frame: Update on each active object.
    /// </summary>
    public static void Frame()
    {
        Send("Update");
    }

    /// <summary>
    /// Runs a handler and logs its exception, as Unity does, instead of ending the program.
    /// </summary>
    public static void Run(Action handler)
    {
        try
        {
            handler();
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }
    }

    /// <summary>
    /// The portrait, the three labels, the X marks shown, the open chooser and the popup.
    /// </summary>
    public static string Screen()
    {
        Sprite portrait = GameObject.Find("Portrait").GetComponent<Image>().sprite;
        string marks = string.Join(" ", from mark in new[] { "XF", "XI", "XT" } where Label(mark).enabled select mark);
        GameObject chooser = new[] { Actions.ChoosePlayerPanelAssasin, Actions.ChoosePlayerPanelPreacher }.FirstOrDefault(p => p.activeSelf);
        return "portrait " + (portrait == null ? "-" : portrait.name)
            + " | followers " + Label("TF_FollowerNumber").text
            + " | priests " + Label("TF_PriestNumber").text
            + " | preachers " + Label("TF_PreacherNumber").text
            + " | marks " + (marks == "" ? "-" : marks)
            + " | chooser " + (chooser == null ? "-" : chooser.name)
            + " | popup " + (Popup == null ? "no" : "up");
    }

    public static Text Label(string name)
    {
        return GameObject.Find(name).GetComponent<Text>();
    }

    private static GameObject Chooser(string name)
    {
        GameObject chooser = new GameObject(name);
        chooser.SetActive(false);
        return chooser;
    }

    private static void AddText(string name, string text, bool enabled)
    {
        Text label = new GameObject(name).AddComponent<Text>();
        label.text = text;
        label.enabled = enabled;
    }

    private static void Send(string methodName)
    {
        foreach (GameObject o in GameObject.scene.ToArray())
        {
            if (o.activeSelf)
            {
                Run(() => o.SendMessage(methodName));
            }
        }
    }
}
