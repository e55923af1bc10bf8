// The host: does the engine's part on the stand-in. Each line of standard input is one step of play;
// after each, one line tells what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

// A word such as VerticalKeyboard=0.5 sets one of these axes; a name=value word naming anything
// else is reported on standard error and changes nothing.
string[] axes = { "HorizontalKeyboard", "VerticalKeyboard", "KeySelector", "MineJoy", "HorizontalLeftJoy",
    "VerticalLeftJoy", "HorizontalRightJoy", "VerticalRightJoy", "JoySelector" };
bool quit = false;
Application.quitting += () => quit = true;
Scenes.register();
SceneManager.LoadScene("menu");

string line;
// Ends at the end of input, or once Application.quitting has fired.
while (!quit && (line = Console.ReadLine()) != null)
{
    // One frame per line unless a frames=n word says otherwise; frames=0 applies the line's input
    // and prints the screen without advancing time.
    int frames = 1;
    foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
    {
        // Looked up for each word, since an earlier word on the same line may have changed the
        // scene.
        var menu = GameObject.Find("Menu")?.GetComponent<Start>();
        var pair = word.Split('=');
        var value = pair.Length == 2 ? pair[1] : null;
        if (menu != null && word == "play") menu.play();
        else if (menu != null && word == "quit") menu.quit();
        else if (pair[0] == "frames" && int.TryParse(value, out int n) && n >= 0) frames = n;
        else if (pair[0] == "button" && (value == "0" || value == "1")) Input.mouseButtons[0] = value == "1";
        else if (pair[0] == "mouse" && value?.Split(',') is [var x, var z] && float.TryParse(x, out float mouseX) && float.TryParse(z, out float mouseZ))
            Input.mousePosition = new Vector3(mouseX, mouseZ, 0);
        else if (axes.Contains(pair[0]) && float.TryParse(value, out float axis)) Input.axes[pair[0]] = axis;
        else Console.Error.WriteLine("cannot read: " + word);
        if (quit) return;
    }
    // Each frame is 0.02 s, so frames=50 advances Time.time by one second.
    for (int f = 0; f < frames; f++) Engine.RunFrame(0.02f);
    Console.WriteLine(Scenes.screen());
}
