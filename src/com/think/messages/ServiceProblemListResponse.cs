using System.Collections.Generic;

namespace com.think.messages
{
    public class ServiceProblemListResponse
    {
        public List<ServiceProblemResponse> ServiceProblemList { get; set; }
    }
}
