// Builds the scene named and plays it at 30 frames a second on the taps read from standard input.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Scenes;

// One fixed step of a thirtieth of a second is used for every frame the host runs.
const float Frame = 1f / 30;
// The optional second argument is parsed with int.Parse, so a non-numeric value throws; without it
// the level is 0.
int level = args.Length > 1 ? int.Parse(args[1]) : 0;

// Plays frames until a scene is requested.
void Play(double seconds)
{
    // Starting at half a frame makes the count the nearest whole number of frames: 0.1 s gives
    // played values of about 0.017, 0.05 and 0.083, so 3 frames; 0 s gives none.
    for (double played = Frame / 2; played < seconds && SceneManager.requested == null; played += Frame)
    {
        MonoBehaviour.RunFrame(Frame);
    }
}

// The null-conditional reads let a line print even while a field is unset, as when only the
// loading scene was built; the active list covers only objects made through Obj.
void Status() => Console.WriteLine($"t={Time.timeAsDouble:F2}s countdown {switcher?.countdownText.text} timer {timer?.countdownTextt.text} "
    + $"score {player?.countText.text} ai car {aiCar?.transform.position} audio paused {AudioListener.pause} volume {AudioListener.volume} "
    + $"active: {string.Join(", ", panels.Where(p => p.activeSelf).Select(p => p.name))}");

Build(args[0], level);
// Status runs after every input line as the loop's step; the loop ends at end of input or once any
// scene other than Gameplay is requested, because the rebuild below resets the request to null.
for (string line; SceneManager.requested == null && (line = Console.ReadLine()) != null; Status())
{
    switch (line.Trim())
    {
        case "sound": soundButton?.switching(); break;
        case "pause": timer?.Puse(); break;
        case "resume": timer?.resume(); break;
        case "retry": timer?.retry(); break;
        case "home": timer?.home(); break;
        // A fresh collider tagged "p" stands in for a coin touching the player car.
        case "coin": player?.gameObject.SendMessage("OnTriggerEnter", new GameObject("Coin") { tag = "p" }.AddComponent<Collider>()); break;
        // Any other line is read as seconds; text that does not parse plays 0 seconds, so no
        // frames run and only the status is printed.
        default: Play(double.TryParse(line, out double seconds) ? seconds : 0); break;
    }
    if (SceneManager.requested == "Gameplay")
    {
        Build("Gameplay", level);
    }
}
// At the end of input it plays on.
while (SceneManager.requested == null && timer?.failpanel.activeSelf != true)
{
    // A missing timer makes the condition null, which is not true, so a loading scene plays until
    // it requests its next scene.
    MonoBehaviour.RunFrame(Frame);
}
// Nothing is printed after a scene request, because SceneManager.LoadScene has already emptied the
// scene.
if (SceneManager.requested == null)
{
    Status();
}

// The host's part of a scene file: its objects, with the real scripts attached and their fields wired.
public static class Scenes
{
    /// <summary>
    /// Holds every object made through Obj, in creation order, so Status can list the active ones.
    /// </summary>
    public static readonly List<GameObject> panels = new();
    public static CountdownController controller;
    public static CountdownPanelSwitcher switcher;
    public static timecon timer;
    public static score player;
    public static pathtofollow aiCar;
    public static sound soundButton;

    static GameObject Obj(string name, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(active);
        panels.Add(gameObject);
        return gameObject;
    }

    /// <summary>
    /// Build does not empty the engine's scene list, which only SceneManager.LoadScene clears; it
    /// resets the request and the panel list.
    /// </summary>
    public static void Build(string scene, int level)
    {
        SceneManager.requested = null;
        panels.Clear();
        // The loading scene builds one object and leaves the static fields as they were.
        if (scene == "Loading")
        {
            Obj("Loading Screen").AddComponent<load>();
            return;
        }
        // The level is stored before any frame runs, so it is in place when the scripts first get
        // Start.
        PlayerPrefs.SetInt("level_number", level);
        // Cars starts inactive and the AI car is its child, so the car gets no Start or Update
        // until Cars is shown.
        var cars = Obj("Cars", false);
        var path = new GameObject("Path").AddComponent<pathHolderScript>();
        // The four waypoints trace a 20-unit square and become children of Path in this order.
        foreach (var (x, z) in new[] { (0, 20), (20, 20), (20, 0), (0, 0) })
        {
            var waypoint = new GameObject("Waypoint").transform;
            waypoint.parent = path.transform;
            waypoint.position = new Vector3(x, 0, z);
        }
        path.gameObject.SendMessage("OnDrawGizmos");
        aiCar = new GameObject("AI Car").AddComponent<pathtofollow>();
        aiCar.transform.parent = cars.transform;
        aiCar.followPath = path;

        timer = Obj("Timer", false).AddComponent<timecon>();
        timer.click = new GameObject("Click").AddComponent<AudioSource>();
        timer.pausepanel = Obj("Pause Panel", false);
        timer.loading = Obj("Loading Panel", false);
        timer.failpanel = Obj("Fail Panel", false);
        timer.countdownTextt = new GameObject("Timer Text").AddComponent<Text>();

        // The countdown object is not made through Obj, so it stays active and unlisted; both
        // countdown scripts sit on it and share its text, camera and cars through the chained
        // assignments below.
        var countdown = new GameObject("Countdown");
        var countdownText = Obj("Countdown Text").AddComponent<Text>();
        switcher = countdown.AddComponent<CountdownPanelSwitcher>();
        switcher.canvrt = Obj("Countdown Canvas");
        switcher.pusee = Obj("Pause Button", false);
        switcher.rcccan = Obj("RCC Canvas", false);
        switcher.tttimer = timer.gameObject;
        controller = countdown.AddComponent<CountdownController>();
        controller.canvace2 = Obj("Race Canvas", false);
        controller.GameCamera = switcher.cmar = Obj("Countdown Camera");
        controller.texfalse = switcher.textt = countdownText.gameObject;
        controller.countdownText = switcher.countdownText = countdownText;
        controller.cars = switcher.cars = cars;

        // The player car has no parent, so it runs from the first frame.
        player = new GameObject("Player Car").AddComponent<score>();
        player.countText = new GameObject("Score Text").AddComponent<Text>();
        player.score_text = Obj("Score Popup", false);
        player.coin = Obj("Coin Effect", false);
        player.coin1 = Obj("Coin Effect 1", false);
        new GameObject("Wheel").AddComponent<rotating>();
        soundButton = new GameObject("Sound Button").AddComponent<sound>();
        // At the start the sound-on icon is hidden and the sound-off icon shown.
        soundButton.soundon = Obj("Sound On Icon", false);
        soundButton.soundoff = Obj("Sound Off Icon");
    }
}
