using System.Collections.Generic;

namespace com.think.messages
{
    public class NewCrossScoreRankResponse
    {
        public List<NewCrossWeedOutScoreRankPlayerResponse> PlayerRankList { get; set; }
        public List<NewCrossPlayerFightLogResponse> LogList { get; set; }
    }
}
