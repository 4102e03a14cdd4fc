using com.think.messages;

/// <summary>
/// Builds the request messages and hands them to the game server.
/// </summary>
public static class RequestFactory
{
    public static void SendDoorsRequest(byte type)
    {
        GameServer.Send(new DoorsRequest { Type = type });
    }

    public static void SendServiceProblemRequest(byte mode, byte index, string text)
    {
        GameServer.Send(new ServiceProblemRequest { Mode = mode, Category = index, Text = text });
    }
}
