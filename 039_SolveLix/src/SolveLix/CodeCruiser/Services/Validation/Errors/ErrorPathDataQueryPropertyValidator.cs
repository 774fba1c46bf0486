/*
 * Adds error-level checks for a PathDataQueryProperty on top of its base validator. The entity
 * field path must match a field among the solution's data sources. A key field of a classic-id
 * data query must also keep the name "Id".
 */
using FluentValidation;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.DataQueries;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common;
using System.Linq;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// The <see cref="ErrorPathDataQueryPropertyValidator"/> class. This class cannot be inherited.
    /// </summary>
    public sealed class ErrorPathDataQueryPropertyValidator : ErrorDataQueryPropertyValidator<PathDataQueryProperty>
    {
        public ErrorPathDataQueryPropertyValidator(ISolutionService solutionService)
            : base(solutionService)
        {
            this.RuleFor(property => property).Custom((property, context) =>
                {
                    if (!SolutionDataSourceFields.Matches(property.DataObjectProperty, false))
                        context.AddFailure("Path", "Entity field path is invalid");
                    // Finds the owning data query by searching each solution data source's field
                    // list. The result is null when no source holds the property or when the owner
                    // is not a DataQuery, and then the key-name check is skipped.
                    var dataQuery = this.SolutionDataSources.FirstOrDefault(s => s.Fields.Contains(property)) as DataQuery;
                    // A field counts as a key when any key path field points at the same data
                    // object property, not only when it is the same instance.
                    if (dataQuery != null
                        && dataQuery.HasClassicId
                        && dataQuery.Key.Fields.OfType<PathDataQueryProperty>().Any(f => f.DataObjectProperty == property.DataObjectProperty)
                        && property.Name != "Id")
                        context.AddFailure("Name", "Renaming of primary key field is restricted. Use \"Id\" for the name.");
                });
        }
    }
}
