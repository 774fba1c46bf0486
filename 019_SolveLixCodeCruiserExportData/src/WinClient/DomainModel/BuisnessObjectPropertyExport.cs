/*
 * Holds one IObjectPropertyExport in a mutable Data property; the constructor only stores it, with
 * no checks or conversion.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel
{

    public sealed class BuisnessObjectPropertyExport
    {
        #region Constructors
        public BuisnessObjectPropertyExport(IObjectPropertyExport data)
        {
            Data = data;
        }

        #endregion

        #region Properties

        public IObjectPropertyExport Data { get; set; }

        #endregion

    }
}
