/*
 * Defines a wizard as an owner of wizard items and a parameter holder, built on a model type
 * definition, with its parameters, their code name and default inputs. Its methods give the
 * expression links usable on either side of an expression and, for filter-set serialization,
 * functions that turn a string into an ExpressionLink for given search and filter link contexts.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.DatatypeSystem.Contracts;

using System;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    public interface IWizard :
        IWizardItemOwner, ICodeObject, Actions.IParametersHolder
    {
        #region Public Properties

        ITypeDefinition Model { get; }
        IReadOnlyCollection<IWizardParameter> Parameters { get; }

        string ParametersCodeName { get; }

        IReadOnlyCollection<IInput> DefaultInputs { get; }
        bool HasParameters { get; }

        #endregion

        #region Public Methods

        /// <summary>
        /// addModelFields defaults to true here but false in GetRightLinks, so relying on defaults
        /// yields differently built sets.
        /// </summary>
        IReadOnlyCollection<ExpressionLink> GetLeftMembers(bool addModelFields = true);
        IEnumerable<TypedExpressionLink> GetRightLinks(bool addModelFields = false);

        Func<string, ExpressionLink> GetFilterSetSerializationContext_RightOperandLinkHandler(LinkContext search, LinkContext filter);

        Func<string, ExpressionLink> GetFilterSetSerializationContext_LeftOperandHandler(LinkContext search, LinkContext filter);

        #endregion
    }
}
