/*
 * Link kinds that count up from None at 0 to ParameterNameValue at 10; Field then restarts the
 * numbering at 100, so Permissions is 103.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Link
{
    public enum LinkType
    {
        None = 0,

        WizardDefault,

        WizardParameter,

        EntityKey,

        ActionParameter,

        ContextProperty,

        CustomTypeProperty,

        ScreenParameter,
        WizardMethodResult,
        ParameterValue,
        ParameterNameValue,

        Field = 100,

        OriginField,

        RegionField,

        Permissions
    }
}
