/*
 * Checks three string helper cases: delimited values appended after text the builder already
 * holds, and addresses refused for a non-numeric part or a part too large for an int.
 */
using System.Text;
using SolveLix.Data.Contracts.Utils;

namespace CodeCruiser.Tests.Data;

public sealed class StringHelperTests
{
    [Fact]
    public void CombineWithDelimiter_AppendsToTextTheBuilderAlreadyHolds()
    {
        var builder = new StringBuilder("cols: ");

        StringHelper.CombineWithDelimiter(builder, ", ", new[] { "a", "b" });

        Assert.Equal("cols: a, b", builder.ToString());
    }

    [Fact]
    public void IsValidIpAddress_IsFalseForAPartThatIsNotANumber()
    {
        Assert.False(StringHelper.IsValidIpAddress("192.168.x.1"));
    }

    [Fact]
    public void IsIpAddress_IsFalseForAPartBeyondTheIntegerRange()
    {
        // The last part, 12345678901, is larger than int.MaxValue (2147483647).
        Assert.False(StringHelper.IsIpAddress("192.168.0.12345678901"));
    }
}
