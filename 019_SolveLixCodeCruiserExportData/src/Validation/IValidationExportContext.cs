/*
 * Supplies the name for a validator of a given type on an entity field.
 */
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Export.Data.Actions.Service;

namespace SolveLix.CodeCruiser.Export.Data.Validation
{
	public interface IValidationExportContext
	{
		string GetName(EntityField property, ValidatorType type);
	}
}
