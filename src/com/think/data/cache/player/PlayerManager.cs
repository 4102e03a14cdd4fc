using System;
using System.Collections.Generic;

namespace com.think.data.cache.player
{
    /// <summary>
    /// The player's properties; each change is told to the updaters registered for it.
    /// </summary>
    public class PlayerManager
    {
        public static readonly PlayerManager instance = new PlayerManager();
        private readonly Dictionary<Property, object> values = new Dictionary<Property, object>();
        private readonly Dictionary<Property, List<PlayerPropertyUpdater>> updaters = new Dictionary<Property, List<PlayerPropertyUpdater>>();

        public int PlayerLevel
        {
            get { return Convert.ToInt32(GetProperty(Property.level)); }
        }

        public object GetProperty(Property p)
        {
            object value;
            values.TryGetValue(p, out value);
            return value;
        }

        public void SetProperty(Property p, object value)
        {
            values[p] = value;
            List<PlayerPropertyUpdater> list;
            if (updaters.TryGetValue(p, out list))
            {
                foreach (PlayerPropertyUpdater updater in list.ToArray())
                {
                    updater.UpdatePlayerProperty(p, value);
                }
            }
        }

        /// <summary>
        /// With notify the updater is told the current value at once.
        /// </summary>
        public void Regist(Property p, PlayerPropertyUpdater updater, bool notify)
        {
            List<PlayerPropertyUpdater> list;
            if (!updaters.TryGetValue(p, out list))
            {
                updaters[p] = list = new List<PlayerPropertyUpdater>();
            }
            list.Add(updater);
            if (notify)
            {
                updater.UpdatePlayerProperty(p, GetProperty(p));
            }
        }

        public void Unregist(Property p, PlayerPropertyUpdater updater)
        {
            List<PlayerPropertyUpdater> list;
            if (updaters.TryGetValue(p, out list))
            {
                list.Remove(updater);
            }
        }
    }
}
