/*
 * Presents a wizard parameter as a typed, editable input. Its type choices come from the wizard
 * parameter type list, and the class implements IInput itself. This lets an InputViewModel edit
 * the parameter's default value through it. When the type changes, the default is cleared and a
 * new input editor is built.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Common;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Wizards
{
    public sealed class WizardParameterProperties : TypedBaseProperties<WizardParameter, WizardParameterViewModel>, IInput, IContextCloneable<IInput>
    {
        #region UI Properties

        [System.ComponentModel.Browsable(false)]
        public override IEnumerable<DataTypeDescriptor> Types => TypesCollectionManager.WizardParameterDataTypes;

        private SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputViewModel _inputModel;

        [System.ComponentModel.Browsable(false)]
        public InputViewModel InputModel { get => _inputModel; private set { _inputModel = value; OnPropertyChanged(); } }

        protected override void OnTypeChanged()
        {
            // Cleared before the editor is rebuilt, so the new editor starts with no value for the
            // new type.
            Model.DefaultValue = null;
            RefreshInputModel();
            base.OnTypeChanged();
        }

        protected override void AfterViewModelInitialization()
        {
            // The input editor is created before the base initialization runs.
            RefreshInputModel();
            base.AfterViewModelInitialization();
        }

        #endregion

        #region Private

        #region IContextCloneable<IInput>

        /// <summary>
        /// Cloning this input through a clone context is not supported and always throws.
        /// </summary>
        IInput IContextCloneable<IInput>.Clone(ICloneContext context) => throw new NotSupportedException();

        #endregion


        #region IInput

        /// <summary>
        /// Reports the parameter as not system defined.
        /// </summary>
        bool IInput.IsSystemDefined => false;


        [System.ComponentModel.Browsable(false)]
        public bool InitializedValue => true;

        IInputMember IInput.Member => Model;

        /// <summary>
        /// Reads and writes the parameter's default value, so edits made through InputModel land in
        /// Model.DefaultValue.
        /// </summary>
        IInputValue IInput.Value { get => Model.DefaultValue; set => Model.DefaultValue = value; }

        #endregion

        /// <summary>
        /// Each refresh creates a new InputViewModel over this object, and the InputModel setter
        /// raises a change notification.
        /// </summary>
        private void RefreshInputModel()
            => InputModel = new InputViewModel(ViewModel, this);

        #endregion
    }
}
