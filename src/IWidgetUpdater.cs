/// <summary>
/// Told by a widget when it updates, as a label does when its text changes.
/// </summary>
public interface IWidgetUpdater
{
    void OnWidgetUpdate(UIWidget widget);
}
