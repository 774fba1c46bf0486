using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete;
using SolveLix.Data.Contracts;

namespace SolveLix.CodeCruiser.Data.Legacy.Controls
{

    /// <summary>
    /// Looks up well-known editor templates from ControlTemplates. Every lookup throws
    /// ArgumentNullException while ControlTemplates is null.
    /// </summary>
    public abstract class CommonControlSet : IControlSet
    {
        #region Predefined Controls

        /// <summary>
        /// Multiline editor
        /// </summary>
        public IControlTemplate MultiLineControl { get { return ControlTemplates.Single(c => c.IsMultiLineControl); } }

        /// <summary>
        /// ByID control
        /// </summary>
        /// <param name="id">id for template</param>
        /// <returns></returns>
        public IControlTemplate this[Guid id] { get { return ControlTemplates.FirstOrDefault(c => c.ControlTemplateId == id); } }

        /// <summary>
        /// Combobox control
        /// </summary>
        public IControlTemplate ComboboxControl { get { return ControlTemplates.Single(c => c.IsComboboxControl); } }

        /// <summary>
        /// Status control
        /// </summary>
        public IControlTemplate StatusControl { get { return ControlTemplates.FirstOrDefault(c => string.Equals(c.Name, "CcStatus", StringComparison.OrdinalIgnoreCase) || 
                                                                                                string.Equals(c.JsonName, "status", StringComparison.OrdinalIgnoreCase)); } }

        /// <summary>
        /// Label control
        /// </summary>
        public IControlTemplate LabelControl { get { return ControlTemplates.Single(c => c.IsLabelControl); } }

        /// <summary>
        /// default control
        /// </summary>
        public IControlTemplate DefaultControl { get { return ControlTemplates.Single(c => c.IsDefaultControl); } }

        /// <summary>
        /// File uploader control
        /// </summary>
        public IControlTemplate FileControl { get { return ControlTemplates.Single(c => c.IsFileUploader); } }

        /// <summary>
        /// numeric control
        /// </summary>
        public IControlTemplate NumericControl { get { return ControlTemplates.Single(c => c.Name == "CcNumericEditor"); } }

        /// <summary>
        /// checkbox control
        /// </summary>
        public IControlTemplate CheckControl { get { return ControlTemplates.FirstOrDefault(c => c.Name == "CcCheckBox"); } }

        /// <summary>
        /// text box control
        /// </summary>
        public IControlTemplate TextBoxControl { get { return ControlTemplates.FirstOrDefault(c => c.Name == "CcTextEditor"); } }

        /// <summary>
        /// datetime picker control
        /// </summary>
        public IControlTemplate DateTimeControl { get { return ControlTemplates.Single(c => c.IsDateTimeControl); } }

        /// <summary>
        /// Emplied inplementation of remembered enumerable control templates
        /// </summary>
        public IEnumerable<IControlTemplate> ControlTemplates { get; set; }

        /// <summary>
        /// Attaches editor-specific settings to the designer control according to the template
        /// flags.
        /// </summary>
        public abstract void InitializeControl(ITreeItemTypeDefinition dataObject, IControlTemplate controlTemplate, IDesignerControl result);

        #endregion
    }
}
