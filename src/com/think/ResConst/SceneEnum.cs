namespace com.think.ResConst
{
    public enum SceneEnum
    {
        ExclusiveLevelSelect = 60701,
    }
}
