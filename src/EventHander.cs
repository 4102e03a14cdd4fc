using System;
using System.Collections.Generic;

public static class EventHander
{
    private static readonly Dictionary<string, Action> handlers = new Dictionary<string, Action>();

    public static void RegisterVoidFun(string name, Action fun)
    {
        Action old;
        handlers.TryGetValue(name, out old);
        handlers[name] = old + fun;
    }

    /// <summary>
    /// Runs the handlers of the name, as another window does to close the others.
    /// </summary>
    public static void CallVoidFun(string name)
    {
        Action fun;
        if (handlers.TryGetValue(name, out fun))
        {
            fun();
        }
    }
}
