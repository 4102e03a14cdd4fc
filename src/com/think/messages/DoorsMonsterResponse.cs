namespace com.think.messages
{
    public class DoorsMonsterResponse
    {
        public int Image_type { get; set; }
    }
}
