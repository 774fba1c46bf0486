namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient.Base {
    /// <summary>
    /// Marks a business object of the legacy wizard export.
    /// </summary>
    public interface IBusinessData {
    }
}
