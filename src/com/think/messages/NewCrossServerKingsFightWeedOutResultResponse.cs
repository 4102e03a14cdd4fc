using System.Collections.Generic;

namespace com.think.messages
{
    public class NewCrossServerKingsFightWeedOutResultResponse
    {
        public List<NewCrossPlayerFightLogResponse> ListFightLog { get; set; }
    }
}
