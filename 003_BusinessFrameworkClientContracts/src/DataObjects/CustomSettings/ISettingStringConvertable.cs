/*
 * Contract for a named setting whose value is kept as a string.
 */
namespace BusinessFramework.Client.Contracts.DataObjects.CustomSettings
{
    public interface ISettingStringConvertable
    {
        string Value { get; set; }
        string Name { get; }
    }
}
