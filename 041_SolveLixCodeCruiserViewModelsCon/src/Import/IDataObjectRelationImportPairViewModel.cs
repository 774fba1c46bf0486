/*
 * Relation import pair with two read-only table names and one settable navigation flag.
 */
namespace SolveLix.CodeCruiser.ViewModels.Contracts.Import
{
    public interface IDataObjectRelationImportPairViewModel
    {
        string TableName { get; }

        string ReferenceTableName { get; }

        bool SolutionTargetHasNavToChildProperty { get; set; }
    }
}
