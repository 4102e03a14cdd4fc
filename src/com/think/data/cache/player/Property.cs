namespace com.think.data.cache.player
{
    public enum Property
    {
        token,
        user_long_id,
        userName,
        level,
    }
}
