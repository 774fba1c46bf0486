using SolveLix.CodeCruiser.Data.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors;
using SolveLix.DatatypeSystem.Contracts;

namespace CodeCruiser.Tests.ViewModels;

/// <summary>
/// The constant editor (an input's or an enum value's): the text its view gives is stored as a
/// value of the member's data type, as a loaded project holds it.
/// </summary>
public sealed class InputValueEditorTests
{
    [Fact]
    public void ConstantEditor_StoresTextAsAValueOfTheMembersType()
    {
        ConstantInputValue Edit(Guid type, string text)
        {
            var input = new Input(new WizardParameter { Name = "Count", DataType = new DataTypeHandle(type) });
            new ConstantInputValueEditor(input, null) { Value = text };
            return Assert.IsType<ConstantInputValue>(input.Value);
        }

        Assert.Equal(42, Edit(DataTypeGuids.Int, "42").Value);
        Assert.Equal(true, Edit(DataTypeGuids.Bool, "True").Value);
        Assert.Null(Edit(DataTypeGuids.Int, "").Value);
        Assert.Equal("", Edit(DataTypeGuids.String, "").Value);
        Assert.ThrowsAny<Exception>(() => Edit(DataTypeGuids.Int, "many"));
    }
}
