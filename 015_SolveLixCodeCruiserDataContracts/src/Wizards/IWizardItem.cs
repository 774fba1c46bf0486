/*
 * Defines one item of a wizard, such as a page or page group as given by its WizardItemType, with
 * an applicable condition held as a string that can be read and set.
 */
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.Data.Contracts;
using SolveLix.Data.Contracts.Serialization;
using SolveLix.DatatypeSystem.Contracts;

using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Wizards
{
    public interface IWizardItem :
        ITreeItemModel, ISystem, ICodeObject, IDisplayedObject, IListAsObjectItem
    {
        #region Public Properties

        WizardItemType Type { get; }

        string ApplicableCondition { get; set; }
        bool HasApplicableCondition { get; }
        #endregion

        #region Public Methods

        /// <summary>
        /// Returns an IWizardItem, letting callers duplicate an item through the interface alone.
        /// </summary>
        IWizardItem Clone();

        #endregion
    }
}
