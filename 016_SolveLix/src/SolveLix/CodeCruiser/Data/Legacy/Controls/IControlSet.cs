/*
 * Catalogue of control templates: enumerable, addressable by Guid, with a default and named
 * well-known entries. It also has an operation that initializes a designer control from a tree
 * item type definition and a template.
 */
namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{
    using System;
    using System.Collections.Generic;
    using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
    using SolveLix.Data.Contracts;

    public interface IControlSet
    {
        IEnumerable<IControlTemplate> ControlTemplates { get; }

        IControlTemplate DefaultControl { get; }

        IControlTemplate this[Guid id] { get; }

        #region Well known controls 

        IControlTemplate ComboboxControl { get; }

        IControlTemplate StatusControl { get; }

        IControlTemplate LabelControl { get; }

        IControlTemplate CheckControl { get; }

        IControlTemplate TextBoxControl { get; }

        IControlTemplate DateTimeControl { get; }

        IControlTemplate FileControl { get; }

        IControlTemplate NumericControl { get; }

        #endregion

        /// <summary>
        /// The result argument is an IDesignerControl passed in by the caller rather than returned.
        /// </summary>
        void InitializeControl(ITreeItemTypeDefinition dataObject, IControlTemplate controlTemplate, IDesignerControl result);
    }
}
