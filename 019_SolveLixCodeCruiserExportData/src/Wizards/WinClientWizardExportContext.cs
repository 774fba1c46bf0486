/*
 * Produces C# expression text for Windows client wizards: a combo box source filter and a general
 * condition. Each is translated through a C# expression context whose links turn entity fields
 * into member accesses. Both methods also return the sorted code names of the fields the
 * expression used, so callers know its dependencies. Right-hand operands resolve through one
 * shared handler covering the current object, the original object and the wizard parameters.
 */
using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular;
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Wizards;

public sealed class WinClientWizardExportContext : WizardExportContext
{
    public WinClientWizardExportContext(IExportContext exportContext, IDataTypeManager typesManager) : base(exportContext, exportContext.WinClientInputsConverter, typesManager)
    {
    }

    /// <summary>
    /// C# filter over the combo box's data source; right-hand operands read the wizard's
    /// CurrentObject, OriginalObject or Parameters.
    /// </summary>
    public override string GetComboBoxDataExpression(ITreeItemTypeDefinition entity, IReadOnlyCollection<IWizardParameter> parameters, WizardComboBoxEditorExport comboBox, out IReadOnlyCollection<string> usedModelFields)
    {
        if (comboBox.HasSourceFilter)
        {
            // Left-hand fields become members of the lambda parameter o over the combo box query's
            // entity, not over the wizard entity.
            var context = ExpressionContextFactories.CSharp.Create(Links.PropertyMemberLinks(comboBox.DataQuery.Entity, "o."), GetRightOperandLinkHandler(entity, parameters));
            var data = context.ApplyToExpression(TypesManager, comboBox.GetSourceFilter());
            // Unlike the condition method, only used links are collected here and no Distinct is
            // applied.
            usedModelFields = context.GetUsedLinks().OfType<FieldExpressionLink>().Select(l => l.Field.CodeName).OrderBy(s => s).ToArray();
            return data;
        }

        // Without a filter, the result is null with an empty field list, never a null collection.
        usedModelFields = Array.Empty<string>();
        return null;
    }

    public override string GetConditionExpression(string condition, ITreeItemTypeDefinition entity, IReadOnlyCollection<IWizardParameter> parameters, out IReadOnlyCollection<string> usedFields)
    {
        if (!string.IsNullOrEmpty(condition))
        {
            var context = ExpressionContextFactories.CSharp.Create(Links.PropertyMemberLinks(entity, "CurrentObject."), GetRightOperandLinkHandler(entity, parameters));
            var exp = context.ApplyToExpression(TypesManager, condition);
            // Used links and used members are merged, then made distinct and sorted; for example,
            // fields Name, Age, Name give Age, Name.
            usedFields = context.GetUsedLinks().Union(context.GetUsedMembers()).OfType<FieldExpressionLink>().Select(l => l.Field.CodeName).Distinct().OrderBy(s => s).ToArray();
            return exp;
        }

        usedFields = Array.Empty<string>();
        return null;
    }

    /// <summary>
    /// Right-hand references prefixed CurrentObject. or OriginalObject. map to entity fields, and
    /// those prefixed Parameters. map to wizard parameters, named by the Windows client name
    /// handler.
    /// </summary>
    private static Func<string, ExpressionLink> GetRightOperandLinkHandler(ITypeDefinition entity, IReadOnlyCollection<IWizardParameter> parameters)
    {
        return Links.WizardParameters(Links.PropertyMemberLinks(entity, "CurrentObject.", "OriginalObject."), "Parameters.", parameters, WinClientNameHandler.Instance);
    }
}
