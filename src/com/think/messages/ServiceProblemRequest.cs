namespace com.think.messages
{
    public class ServiceProblemRequest
    {
        /// <summary>0 submits a question, 1 asks for the problem list.</summary>
        public byte Mode { get; set; }
        public byte Category { get; set; }
        public string Text { get; set; }
    }
}
