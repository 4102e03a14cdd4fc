namespace com.think.messages
{
    public class NewCrossPlayerFightLogResponse
    {
        public string AttackName { get; set; }
        public string DefendName { get; set; }
        public string WinName { get; set; }
    }
}
