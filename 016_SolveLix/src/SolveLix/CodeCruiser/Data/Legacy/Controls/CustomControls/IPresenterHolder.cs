/*
 * Read-only contract exposing a data object, an export/import configuration path and a
 * dictionary-editor flag.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls.CustomControls
{
    using SolveLix.CodeCruiser.Data.DataObjects;

    public interface IPresenterHolder
    {
        DataObject DataEntity { get; }

        string ExportImportConfigurationPath { get; }

        bool IsDictionaryEditor { get; }
    }
}
