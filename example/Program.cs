// The start of the game without Unity: `dotnet run --project example [SCENE]` starts SCENE (splash
// by default) as pressing Play in it would, runs the engine stand-in's loop and takes typed
// commands (see README). Piped commands each run one frame after them; at a terminal the loop
// runs in real time while the player types.
using System;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main(string[] args)
    {
        Scenes.Register();
        SceneManager.LoadScene(args.Length > 0 ? args[0] : "splash");
        Host.Frame();
        if (Console.IsInputRedirected)
        {
            string line;
            while (!Host.QuitRequested && (line = Console.ReadLine()) != null && Commands.Run(line))
            {
                Host.Frame();
            }
            return;
        }
        Task<string> read = Task.Run(Console.ReadLine);
        while (!Host.QuitRequested)
        {
            if (!read.IsCompleted)
            {
                Host.Frame();
                Thread.Sleep(20);
                continue;
            }
            if (read.Result == null || !Commands.Run(read.Result))
            {
                break;
            }
            read = Task.Run(Console.ReadLine);
        }
    }
}
