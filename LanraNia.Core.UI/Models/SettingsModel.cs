/*
 * Names five settings entries as enum values, numbered from zero in declared order.
 */
namespace LanraNia.Core.UI.Models
{
    public enum SettingsModel
    {
        Theme,
        ShowAds,
        GeneratedDeviceId,
        ShowNoNameDevices,
        TemperatureUnit
    }
}
