/*
 * Three catalog kinds of action; Crud, numbered zero, is the default.
 */
namespace SolveLix.CodeCruiser.Data.Actions
{
    public enum ActionCatalogKind
    {
        Crud = 0,
        StatusChange,
        ServerAction
    }
}
