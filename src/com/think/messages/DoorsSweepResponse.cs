using System.Collections.Generic;

namespace com.think.messages
{
    public class DoorsSweepResponse
    {
        /// <summary>Level → rewards of that level.</summary>
        public Dictionary<int, List<ResourceResponse>> SweepAwardList { get; set; }
    }
}
