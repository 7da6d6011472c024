/*
 * Lists three theme choices, stored as a single byte with values zero to two.
 */
namespace LanraNia.Core.UI.Models
{
    public enum Themes : byte
    {
        Lite,
        Dark,
        OsTheme
    }
}
