using System;
using LANRAFEN;
using UnityEngine;

/// <summary>
/// The start: loads the scene, then takes each typed line as a click, runs a frame and prints the screen.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Scene.Load();
        Scene.Frame();
        Console.WriteLine(Scene.Screen());
        string line;
        while (!quit && (line = Console.ReadLine()) != null)
        {
            Scene.Run(() => Click(line.Trim()));
            if (!quit)
            {
                Scene.Frame();
                Console.WriteLine(Scene.Screen());
            }
        }
    }

    /// <summary>
    /// The button that a command stands for; action buttons do nothing while the panel is locked, and
    /// a god's button only on an open chooser.
    /// </summary>
    private static void Click(string command)
    {
        ActionController actions = Scene.Actions;
        bool unlocked = actions.GetComponent<CanvasGroup>().interactable;
        switch (command)
        {
            case "worshippers": if (unlocked) actions.OnBuyWorshiopersClicked(); break;
            case "priest": if (unlocked) actions.OnBuyPriestClicked(); break;
            case "assassin": if (unlocked) actions.OnBuyAssasinClicked(); break;
            case "preacher": if (unlocked) actions.OnBuyPreacherClicked(); break;
            case "1":
            case "2":
            case "3":
                if (actions.ChoosePlayerPanelAssasin.activeSelf)
                {
                    actions.DoAssassin(int.Parse(command));
                }
                else if (actions.ChoosePlayerPanelPreacher.activeSelf)
                {
                    actions.DoPreacher(int.Parse(command));
                }
                break;
            case "ok":
                if (Scene.Popup != null)
                {
                    Scene.Popup.GetComponent<InsufficientPopup>().onOkPressed();
                }
                break;
            case "back": actions.OnBackButtonClicked(); break;
        }
    }
}
