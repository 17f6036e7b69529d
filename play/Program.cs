// The start: does the engine's host part and no more. It builds each scene's objects in code with the
// real classes of src/, then runs frames from the commands read on standard input, one a line, and
// prints a status line after each.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Console.WriteLine(Start(args.Length > 0 ? args[0] : "MainMenu"));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(Run(line));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static string Start(string scene)
    {
        Engine.build = Scenes.Build;
        Engine.Load(scene);
        return Status();
    }

    /// <summary>
    /// Key names: one frame with those keys down; "wait N": N seconds of frames; "click M": the
    /// UI button that calls M; "pick NAME N": option N of a dropdown; "type V TEXT": TEXT typed
    /// into an empty input field whose validator is V (digits or phone).
    /// </summary>
    public static string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "wait":
                for (int i = (int)Math.Round(float.Parse(words[1]) / Engine.step); i > 0; i--) Engine.Frame();
                break;
            case "click":
                var script = Engine.Scripts().First(s => s.GetType().GetMethod(words[1]) != null);
                script.GetType().GetMethod(words[1]).Invoke(script, null);
                Engine.Frame();
                break;
            case "pick":
                Engine.objects.First(o => o.name == words[1]).GetComponent<TMP_Dropdown>().value = int.Parse(words[2]);
                break;
            case "type":
                TMP_InputValidator validator = words[1] == "digits" ? new TMP_DigitValidator() : new TMP_PhoneNumberValidator();
                string text = "";
                int caret = 0;
                // As the engine's input field does, each typed character goes through the validator.
                foreach (var ch in string.Join(" ", words.Skip(2))) validator.Validate(ref text, ref caret, ch);
                return $"field \"{text}\" caret {caret}";
            default:
                Engine.Frame(words.Select(w => Enum.Parse<KeyCode>(w)).ToArray());
                break;
        }
        return Status();
    }

    /// <summary>What the screen and speakers show: one line.</summary>
    public static string Status()
    {
        var parts = new List<string> { $"{SceneManager.GetActiveScene().name} t={Time.time:0.00}" };
        var player = Find<PlayerDeplacement>();
        if (player != null)
        {
            var p = player.transform.position;
            var ahead = player.transform.rotation * new Vector3(0, 0, 1);
            var heading = (Math.Round(Math.Atan2(ahead.x, ahead.z) * 180 / Math.PI) + 360) % 360;
            parts.Add($"player ({p.x:0.#;-0.#;0}, {p.z:0.#;-0.#;0}) heading {heading} life {player._lifePoints}");
        }
        var effect = Find<OldCinemaEffect>();
        if (effect != null) parts.Add($"vignette {effect.VignetteStrange} jitter {effect.JitterStrange}");
        var sound = Find<SoundManager>();
        if (sound != null)
        {
            var music = sound._sourceMusic;
            parts.Add($"music {music.clip?.name} {music.volume:0.##}{(music.isPlaying ? "" : " stopped")} danger {sound._dangerSound.volume:0.##}");
        }
        var lamp = Find<Lamp>();
        if (lamp != null) parts.Add($"lamp {lamp.gameObject.GetComponent<Light>().intensity}");
        var text = Find<TextMeshProUGUI>();
        if (text != null) parts.Add($"text \"{text.text?.Replace("\n", " ")}\"");
        parts.Add("shown: " + string.Join(", ", Engine.objects.Where(o => o.layer == Scenes.UI && o.activeInHierarchy).Select(o => o.name)));
        return string.Join(" | ", parts);
    }

    static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();
}
