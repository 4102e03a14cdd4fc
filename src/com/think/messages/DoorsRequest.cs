namespace com.think.messages
{
    public class DoorsRequest
    {
        public byte Type { get; set; }
    }
}
