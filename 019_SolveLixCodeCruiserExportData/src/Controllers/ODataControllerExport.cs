/*
 * Base for OData controller exports; for example, Customer becomes CustomerController.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;

namespace SolveLix.CodeCruiser.Export.Data.Controllers
{
    public abstract class ODataControllerExport<T> : ControllerExport<T>
        where T : IEntityExport
    {
        protected ODataControllerExport(T data) : base(data, $"{data.CodeName}Controller")
        {
        }
    }
}
