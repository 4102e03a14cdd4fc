namespace com.think.messages
{
    public class DoorsMapResponse
    {
        public int Route { get; set; }
        public int Chapter { get; set; }
        public int NextLevel { get; set; }
        public int Need_level { get; set; }
        public int DoorsCurrentLevel { get; set; }
        public bool IsFinish { get; set; }
    }
}
