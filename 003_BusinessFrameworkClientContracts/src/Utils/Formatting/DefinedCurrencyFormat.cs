/*
 * Named currency display formats, from Custom (0) through Millions (5).
 */
namespace BusinessFramework.Client.Contracts.Utils.Formatting;

public enum DefinedCurrencyFormat
{
    Custom = 0,

    Precise = 1,

    Dollars = 2,

    Hundreds = 3,

    Thousands = 4,

    Millions = 5,
}
