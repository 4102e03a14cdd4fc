namespace com.think.data.cache.player
{
    public interface PlayerPropertyUpdater
    {
        void UpdatePlayerProperty(Property p, object value);
    }
}
