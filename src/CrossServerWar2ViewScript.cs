using com.think.messages;

public class CrossServerWar2ViewScript : SceneViewer
{
    /// <summary>
    /// The weed-out result, which the knockout result screen shows.
    /// </summary>
    public static NewCrossServerKingsFightWeedOutResultResponse weedOutResponse;
}
