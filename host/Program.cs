// The start: does Unity's part. Registers the scenes, loads the splash up to SceneGame's menu and runs frames from typed commands.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Engine.RegisterScene("SceneSplash", SceneSplash.Build);
        Engine.RegisterScene("SceneGame", SceneGame.Build);
        Engine.RegisterScene("SceneMinigame", SceneMinigame.Build);
        Engine.LoadScene("SceneSplash");
        // The splash's frames, until SceneGame is loaded and its menu has started.
        while(UnityEngine.Object.FindObjectOfType<MenuController>() == null) {
            Engine.Frame();
        }
        Engine.Frame();

        string line;
        // In the background (between pause-app and resume-app) the app runs no frames.
        bool paused = false;
        while(!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
            string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if(words.Length == 0) {
                continue;
            }
            string arg = words.Length > 1 ? words[1].Trim() : string.Empty;
            float seconds;
            KeyCode key;
            switch(words[0]) {
                case "quit":
                    // Quitting is closing the app: it goes to the background first.
                    if(!paused) {
                        Engine.ApplicationPause(true);
                    }
                    return;
                case "tap":
                    // The touch area carries the pointer handler (PlayerController, or the minigame's).
                    GameObject area = GameObject.Find("TouchArea");
                    if(area == null) {
                        Console.WriteLine("error: no active TouchArea");
                    } else {
                        Engine.PointerDown(area);
                    }
                    break;
                case "click":
                    GameObject target = GameObject.Find(arg);
                    Button button = target != null ? target.GetComponent<Button>() : null;
                    if(button == null) {
                        Console.WriteLine("error: no active button " + arg);
                    } else {
                        button.onClick.Invoke();
                    }
                    break;
                case "swipe":
                    HorizontalScrollSnap snap = UnityEngine.Object.FindObjectOfType<HorizontalScrollSnap>();
                    if(snap == null || (arg != "left" && arg != "right")) {
                        Console.WriteLine("error: swipe left|right needs an open collection");
                    } else {
                        // Swiping left drags the pages left, to the next one.
                        Engine.Drag(snap.gameObject, new Vector2((arg == "left" ? -1 : 1) * Screen.width / 2f, 0f));
                    }
                    break;
                case "key":
                    if(Enum.TryParse(arg, true, out key)) {
                        Engine.PressKey(key);
                    } else {
                        Console.WriteLine("error: unknown key " + arg);
                    }
                    break;
                case "wait":
                    if(float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) {
                        if(!paused) {
                            Engine.Run(seconds);
                        }
                        continue;
                    }
                    Console.WriteLine("error: wait SECONDS");
                    break;
                case "pause-app":
                    paused = true;
                    Engine.ApplicationPause(true);
                    break;
                case "resume-app":
                    paused = false;
                    Engine.ApplicationPause(false);
                    break;
                default:
                    Console.WriteLine("error: unknown command " + words[0] + " (tap, click NAME, swipe left|right, key NAME, wait SECONDS, pause-app, resume-app, quit)");
                    continue;
            }
            // A few frames so the result shows.
            if(!paused) {
                Engine.Run(0.1f);
            }
        }

        // End of input closes the app as a phone does: it goes to the background.
        if(!Engine.QuitRequested && !paused) {
            Engine.ApplicationPause(true);
        }
    }
}
