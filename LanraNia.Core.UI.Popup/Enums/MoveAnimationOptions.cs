namespace LanraNia.Core.UI.Popup.Enums
{
    /// <summary>
    /// Where a popup animation starts from or ends at.
    /// </summary>
    public enum MoveAnimationOptions
    {
        Center
    }
}
