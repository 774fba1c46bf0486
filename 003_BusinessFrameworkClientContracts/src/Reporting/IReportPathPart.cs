namespace BusinessFramework.Client.Contracts.Reporting
{
    public interface IReportPathPart
    {
        string Name { get; }
        string Suffix { get; }
        /// <summary>
        /// Финансовый номер, идентификитурующий основу отчета Конструктора. Присутствует только у ReportItem, у ReportBookItem этого свойства нет.
        /// </summary>
        string ReportNumber { get; }
        /// <summary>
        /// Null when the report is not part of a book.
        /// </summary>
        int? InBookOrder { get; }
        /// <summary>
        /// Book and BookItem are set only for parts that belong to a report book.
        /// </summary>
        ReportBook Book { get; }
        ReportBookItem BookItem { get; }
    }
}
