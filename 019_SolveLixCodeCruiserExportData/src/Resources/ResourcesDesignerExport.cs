using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;

namespace SolveLix.CodeCruiser.Export.Data.Resources;

[DependUponExportImportFormat]
public sealed class ResourcesDesignerExport : TextTransformExportData, IExportDataWithExtraMetaInfo
{
    internal ResourcesDesignerExport(ResourceItem[] stringItems, bool isPublic)
    {
        StringItems = stringItems;
        IsPublic = isPublic;
    }

    public ResourceItem[] StringItems { get; private set; }
    public bool IsPublic { get; set; }

    /// <summary>
    /// For "Strings" it returns "Strings.Designer", to which ResourcesFileExport adds ".cs".
    /// </summary>
    public override string GetExportName(string dependUponExportName)
    {
        return dependUponExportName + ".Designer";
    }

    public void HandleMetaInformation(ref ProjectFileMetaInformation information)
    {
        information.AutoGen = true;
        information.DesignTime = true;
    }
}
