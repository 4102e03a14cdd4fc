// Stand-in for the game server (not rebuilt): it keeps every request in order and prints it, for
// whoever plays the server; the answers reach the screens through their Response setters.
using System;
using System.Collections.Generic;
using System.Linq;

public static class GameServer
{
    public static readonly List<object> Received = new List<object>();

    public static void Send(object request)
    {
        Received.Add(request);
        Console.WriteLine("  server <- " + request.GetType().Name + " " + string.Join(", ", request.GetType().GetProperties().Select(p => p.Name + "=" + p.GetValue(request))));
    }
}
