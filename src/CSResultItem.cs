/// <summary>
/// A fight record of the knockout result screen, shown as the tournament's record rows are.
/// </summary>
public class CSResultItem : CSKuaFuPlayerResultItem
{
}
