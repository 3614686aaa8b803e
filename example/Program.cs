/*
 * Drives the level from standard input. Main points the engine's scene loader at Level.Load and
 * loads the first level. It then reads lines until end of input and hands each non-blank line,
 * split into words, to Run. Run dispatches on the first word to engine steps, HUD and screen
 * buttons, Shoot or Status, all against Level.Current.
 */
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host: loads the first level as the engine would, then reads commands, one a line, until the
/// input ends. Each command is a frame count or a press of one of the level's buttons.
/// </summary>
public static class Program {
    const float BulletDamage = 100f;

    public static void Main () {
        // The loader is set before LoadLevel so that the load goes through Level.Load.
        Engine.SceneLoader = Level.Load;
        Constants.Selected_Level = 1;
        Application.LoadLevel("Level1");
        string line;
        while ((line = Console.ReadLine()) != null) {
            // RemoveEmptyEntries drops repeated spaces, so "run  5" still gives two words and a
            // line of only spaces is skipped.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) {
                continue;
            }
            try {
                Run(words);
            } catch (Exception e) {
                // A command that throws is logged, and the loop goes on to the next line.
                Debug.LogException(e);
            }
        }
    }

    static void Run (string[] words) {
        Level level = Level.Current;
        int frames;
        switch (words[0]) {
            // "run" is accepted only with exactly one integer argument; "run" alone or "run x"
            // falls through to the unknown-command branch.
            case "run" when words.Length == 2 && int.TryParse(words[1], out frames):
                Engine.Step(frames);
                break;
            case "fire": level.hud.OnFire(); break;
            case "shoot": Shoot(level, words); break;
            case "slowmo": level.slowMotion.StartSloMo(); break;
            case "stopslowmo": level.slowMotion.StopSloMo(); break;
            case "continue": level.continueButton.OnContinue(); break;
            case "retry": level.resultScreen.OnRetry(); break;
            case "next": level.resultScreen.OnNext(); break;
            case "menu": level.resultScreen.OnMainMenu(); break;
            case "reward": level.resultScreen.OnRewardedVideoButton(); break;
            case "status": Status(level); break;
            default: Console.WriteLine("Unknown command: " + string.Join(" ", words)); break;
        }
    }

    /// <summary>Fires, and the named person is hit as the bullet would hit it.</summary>
    static void Shoot (Level level, string[] words) {
        // A missing name and an unknown name both lead to the same message.
        PrisonerBehaviour person = words.Length > 1 ? level.Person(words[1]) : null;
        if (person == null) {
            Console.WriteLine("No one named " + string.Join(" ", words.Skip(1)) + " in the level");
            return;
        }
        level.hud.OnFire();
        // Damage 100 takes a person from the full 100 hp to 0, so one shot kills; the hit counts
        // as a headshot only when the third word is exactly "head".
        person.GetComponent<EnemyScript>().setDamage(BulletDamage, person.transform.position, words.Length > 2 && words[2] == "head");
    }

    static void Status (Level level) {
        foreach (GameObject person in level.spawnManager.enemies) {
            // The Body child is found by name; state 1 is printed as IDLE because Point.Transition
            // has no member with the value 1.
            int state = person.transform.FindChild("Body").GetComponent<Animator>().GetInteger("State");
            Console.WriteLine(person.name + " at " + person.transform.position + ", State " + (state == 1 ? "IDLE" : ((Point.Transition)state).ToString())
                + ", hp " + person.GetComponent<DamageManager>().hp);
        }
        Console.WriteLine("Player health " + level.player.playerCurrentHealth + ", cash " + PlayerPrefs.GetInt(Constants.PLAYER_CASH, 0));
        Console.WriteLine("Level " + Constants.Selected_Level + ", scene " + Application.loadedLevelName);
    }
}
