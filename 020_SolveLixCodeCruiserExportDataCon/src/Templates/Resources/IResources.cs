/*
 * Looks up resource texts, names, class names and display or rule attributes for model objects;
 * postfix parameters default to null.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates.Resources
{
    public interface IResources
    {
        string GetResource(object obj, string postfix = null);
        string GetResource(ResourceLink link);
        string GetDisplayAttribute(object obj);
        string GetRuleAttributeResource(object obj, string postfix);
        string GetResourceClassName(object obj);
        string GetResourceName(object obj, string postfix = null);
    }
}
