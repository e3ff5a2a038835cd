// The host's loop: frames on the main thread, commands from standard input queued to it.
using System;
using System.Collections.Concurrent;
using System.Threading;
using UnityEngine;

static class Program
{
    static void Main()
    {
        // Input is read on a background thread so the main loop never blocks on ReadLine;
        // CompleteAdding at end of input makes IsCompleted true once the queue drains, ending the
        // loop.
        var lines = new BlockingCollection<string>();
        new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null) lines.Add(line);
            lines.CompleteAdding();
        }) { IsBackground = true }.Start();

        Host.Screen.Build();
        while (!Application.quitRequested && !lines.IsCompleted)
        {
            string line;
            // With no command waiting, a one-frame Wait still steps the engine, so the scene keeps
            // updating while idle.
            if (!lines.TryTake(out line)) { Host.Screen.Wait(Host.Screen.FrameTime); continue; }
            if (line.Trim() == "quit") return;
            string answer = Host.Screen.Run(line);
            if (answer.Length > 0) Console.WriteLine(answer.TrimEnd('\n'));
            Host.Screen.Wait(Host.Screen.FrameTime);
        }
    }
}
