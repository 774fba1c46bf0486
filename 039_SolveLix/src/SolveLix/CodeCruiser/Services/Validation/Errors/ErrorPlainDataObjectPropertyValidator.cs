/*
 * Adds error checks for a PlainDataObjectProperty. Its required and unique validation rules must
 * be set. Once its parent DataObject is found through the view-model tree, its file storage
 * directory postfix must validate as a string-concatenation expression. A primary key field of a
 * classic-id object must also be named "Id".
 */
using FluentValidation;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Expressions.Services;
using SolveLix.CodeCruiser.Data.Contracts.Validation;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Services.Contracts;
using SolveLix.ViewModels.Services;
using SolveLix.CodeCruiser.Services.Validation.Common;
using System.Linq;

namespace SolveLix.CodeCruiser.Services.Validation.Errors
{
    /// <summary>
    /// The <see cref="ErrorPlainDataObjectPropertyValidator"/> class. This class cannot be inherited.
    /// </summary>
    public sealed class ErrorPlainDataObjectPropertyValidator : ErrorDataObjectPropertyValidator<PlainDataObjectProperty>
    {
        public ErrorPlainDataObjectPropertyValidator(ISolutionService solutionService, ITreeItemViewModelResolver resolver, IFieldExpressionProcessor expressionProcessor)
            : base(solutionService)
        {
            this.RuleFor(o => o.RequiredValidationRule).NotNull().NotEmpty().WithMessage(Properties.DisplayResources.RequiredValidationMessageShouldBeSpecified);
            this.RuleFor(o => o.UniqueValidationRule).NotNull().NotEmpty().WithMessage(Properties.DisplayResources.RequiredValidationMessageShouldBeSpecified);
            this.RuleFor(plainDataObjectProperty => plainDataObjectProperty).Custom((plainDataObjectProperty, context) =>
            {
                // The parent is reached by resolving the property's tree key to a view-model item
                // and taking the model of that item's parent. If any link is null or the model is
                // not a DataObject, the expression and key-name checks are skipped and no failure
                // is added.
                if (!(resolver.Resolve(plainDataObjectProperty.TreeKey)?.Parent?.Model is DataObject parent)) return;
                // The postfix is validated in the scope of the parent object together with the
                // module's server contexts and types manager.
                if (!expressionProcessor.ValidateExpression(plainDataObjectProperty.FileStorageDirectoryPostfix, parent, this.Module.ServerContexts, this.Module.GetTypesManager(), ExpressionType.StringConcatenation).IsSuccess)
                    context.AddFailure("Expression", Properties.DisplayResources.DataObject_FileStorageFileSystemPathPostfixInvalid);
                // Key membership is tested on the property instance itself within the parent's key
                // field list.
                if (parent.HasClassicId && parent.Key.Fields.Contains(plainDataObjectProperty) && plainDataObjectProperty.Name != "Id")
                    context.AddFailure("Name", "Renaming of primary key field is restricted. Use \"Id\" for the name.");
            });
        }
    }
}
