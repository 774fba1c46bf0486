/*
 * Collects the validator descriptions for one data source, from which a browser validation service
 * is generated. Create walks the source's entity fields and asks the validation context for each
 * validator's name. It then passes the finished list to the private constructor, so Create is the
 * only way to build an instance.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Export.Data.Contracts.Attributes;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.CodeCruiser.Export.Data.Validation.Validators;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Validation
{
	/// <summary>
	/// Browser validation service of one data source: a method per enabled rule of its fields, in
	/// field order and, per field, required, regex, unique.
	/// </summary>
	[JavaScriptExportImportFormat]
	public sealed class ValidationServiceExport : NamedTextTransformExportData
	{
		private ValidationServiceExport(string name, IReadOnlyList<ValidatorExport> validators) : base(name)
		{
			Validators = validators;
		}

		public IReadOnlyList<ValidatorExport> Validators { get; }

		public static ValidationServiceExport Create(IDataSource dataSource, IExportDataTypeManager typesManager, IValidationExportContext context, string name)
		{
			var validators = new List<ValidatorExport>();
			// Only EntityField entries are looked at; any other field kind adds no validators.
			foreach (var field in dataSource.Fields.OfType<EntityField>())
			{
				var required = field.RequiredValidationRule;
				// Comparing with true treats a missing rule and a disabled rule alike: neither
				// adds a validator.
				if (required?.IsEnabled == true)
				{
					// Blank text is also rejected only when the field's data type key is the
					// string type; for every other type the flag stays false.
					validators.Add(new RequiredValidatorExport(context.GetName(field, ValidatorType.Required), required.Condition)
					{
						WhitespaceStringRestricted = field.DataTypeKey == DataTypeGuids.String
					});
				}

				var regex = field.RegexValidationRule;
				// Whether the check is added depends on GetEffectiveExpression, while the emitted
				// Pattern is the rule's Expression.
				if (regex.GetEffectiveExpression() != null)
				{
					validators.Add(new RegExValidatorExport(context.GetName(field, ValidatorType.RegEx), regex.Condition)
					{
						Pattern = regex.Expression,
						CaseInsensitive = regex.CaseInsensitive
					});
				}

				var unique = field.UniqueValidationRule;
				if (unique?.IsEnabled == true)
				{
					// The "Async" suffix is what makes ValidatorExport.IsAsync true. For example,
					// field "Name" gets "nameUnique" from the browser context and then
					// "nameUniqueAsync".
					validators.Add(new UniqueValidatorExport(context.GetName(field, ValidatorType.Unique) + "Async", unique.Condition)
					{
						EntityName = dataSource.CodeName,
						Field = field
					});
				}
			}

			// A source with no enabled rules still yields a service, with an empty list.
			return new ValidationServiceExport(name, validators);
		}
	}
}
