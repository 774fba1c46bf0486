using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.CodeCruiser.Services.Validation.Common.Specific;

namespace SolveLix.CodeCruiser.Services.Validation.Info
{
    /// <summary>
    /// Validator for <see cref="DataObject"/>
    /// </summary>
    public sealed class InformationDataObjectValidator : InformationValidator<DataObject>
    {
        /// <summary>
        /// Create a new <see cref="InformationDataObjectValidator"/>
        /// </summary>
        public InformationDataObjectValidator(ISolutionService solutionService) : base(solutionService)
        {
        }
    }


    /// <summary>
    /// Validator for <see cref="Data.Module"/>
    /// </summary>
    public sealed class InformationModuleValidator : InformationValidator<Data.Module>
    {
        /// <summary>
        /// Create a new <see cref="InformationModuleValidator"/>
        /// </summary>
        public InformationModuleValidator(ISolutionService solutionService) : base(solutionService)
        {
        }
    }
    

    /// <summary>
    /// Validator for <see cref="DataObjectProperty"/>
    /// </summary>
    public sealed class InformationPropertyValidator : InformationValidator<DataObjectProperty>
    {
        /// <summary>
        /// Create a new <see cref="InformationPropertyValidator"/>
        /// </summary>
        public InformationPropertyValidator(ISolutionService solutionService) : base(solutionService)
        {
        }
    }


    /// <summary>
    /// Validator for <see cref="Data.Solution"/>
    /// </summary>
    public sealed class InformationSolutionValidator : InformationValidator<Data.Solution>
    {
        /// <summary>
        /// Create a new <see cref="InformationSolutionValidator"/>
        /// </summary>
        public InformationSolutionValidator(ISolutionService solutionService) : base(solutionService)
        {
        }
    }
}
