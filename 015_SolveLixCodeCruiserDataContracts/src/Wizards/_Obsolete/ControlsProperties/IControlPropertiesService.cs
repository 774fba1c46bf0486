/*
 * Builds a ControlProperties object from a given control template.
 */
namespace SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties
{
    public interface IControlPropertiesService
    {
        ControlProperties CreateControlProperties(IControlTemplate template);
    }
}
