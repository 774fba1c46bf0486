/*
 * A text template export whose file name is fixed at construction: GetExportName returns Name and
 * ignores the parent's name, and the sealed override stops subclasses from changing that.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data
{
    public abstract class NamedTextTransformExportData : TextTransformExportData, INamedTextTransformExportData
    {
        protected NamedTextTransformExportData(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public sealed override string GetExportName(string dependUponExportName) => Name;

        public override string ToString() => Name;
    }
}
