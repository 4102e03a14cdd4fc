namespace com.think.messages
{
    public class ResourceResponse
    {
        public int Type { get; set; }
        public int Icon { get; set; }
        public int Num { get; set; }
        public string Resource { get; set; }
    }
}
