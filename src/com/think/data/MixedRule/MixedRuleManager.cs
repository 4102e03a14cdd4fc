using System.Collections.Generic;

namespace com.think.data.MixedRule
{
    public class MixedRuleManager
    {
        public static readonly MixedRuleManager instance = new MixedRuleManager();
        /// <summary>
        /// Rule texts by id, as they come with the server's data.
        /// </summary>
        public readonly Dictionary<int, string> contents = new Dictionary<int, string>();

        public string GetContentById(int id)
        {
            string content;
            return contents.TryGetValue(id, out content) ? content : string.Empty;
        }
    }
}
