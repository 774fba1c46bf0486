/*
 * Currency formats for controls; the enum carries the Serializable attribute.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    [System.Serializable]
    public enum CurrencyFormat
    {
        Us = 0,
        Euro = 1,
        Ruble = 2
    }
}
