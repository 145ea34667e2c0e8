using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Unity.MLAgents;

/// <summary>
/// The host's part: builds the scene named by the argument, then steps it once for each line of standard
/// input, holding the keys that the line names.
/// </summary>
public static class Program
{
    static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>
    {
        ["roller"] = () => Scenes.Roller(),
        ["carcon"] = () => Scenes.Carcon(),
        ["carconavoid"] = () => Scenes.Carconavoid(),
        ["robot"] = () => Scenes.Robot(),
        ["car2target"] = () => Scenes.Car2target(),
        ["car_agent"] = () => Scenes.CarAgent(),
        ["obstacles"] = () => Scenes.Obstacles(),
        ["boxes"] = () => Scenes.Boxes(),
    };

    public static int Main(string[] args)
    {
        // Float formatting, including the reward's 0.### pattern, follows the current culture, so
        // this fixes the decimal point to '.' on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length != 1 || !scenes.ContainsKey(args[0]))
        {
            Console.WriteLine("scenes: " + string.Join(", ", scenes.Keys));
            return 1;
        }
        scenes[args[0]]();
        var episodes = new Dictionary<Agent, int>();
        string line;
        // Frames count from 1, and the run ends only when standard input ends.
        for (int frame = 1; (line = Console.ReadLine()) != null; frame++)
        {
            // Keys are held for this one frame only, so an empty line means no key is pressed.
            Input.held.Clear();
            foreach (string key in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
            {
                // Key names match case-insensitively. An unknown name throws and stops the run,
                // and a number is taken as the key's value.
                Input.held.Add(Enum.Parse<KeyCode>(key, true));
            }
            Engine.Step();
            foreach (Agent agent in UnityEngine.Object.FindObjectsOfType<Agent>())
            {
                string name = agent.gameObject.name;
                Console.WriteLine($"{frame} {name} step {agent.StepCount} at {agent.transform.position} reward {agent.GetCumulativeReward():0.###}");
                // An agent not seen before counts as 0 episodes, so the end line prints once for
                // each change, not on every frame.
                if (agent.CompletedEpisodes != episodes.GetValueOrDefault(agent))
                {
                    episodes[agent] = agent.CompletedEpisodes;
                    Console.WriteLine($"{frame} {name} episode {agent.CompletedEpisodes} ended with reward {agent.GetCumulativeReward():0.###}");
                }
            }
        }
        // After input ends, every active object is listed once.
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            Console.WriteLine($"{t.gameObject.name} [{t.gameObject.tag}] at {t.position} scale {t.localScale}");
        }
        return 0;
    }
}
