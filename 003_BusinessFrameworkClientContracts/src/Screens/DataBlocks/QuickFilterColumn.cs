/*
 * Pairs a column's display title with its code name; both are set once in the constructor and
 * cannot change afterwards.
 */
namespace BusinessFramework.Client.Contracts.Screens.DataBlocks
{
    public sealed class QuickFilterColumn
    {
        public QuickFilterColumn(string title, string codeName)
        {
            Title = title;
            CodeName = codeName;
        }

        public string Title { get; private set; }

        public string CodeName { get; private set; }
    }
}
