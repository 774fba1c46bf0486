/*
 * Adapts a screen parameter to the IInput contract so that an InputViewModel can edit its default
 * value. The model serves as the input member and its DefaultValue as the input value. The offered
 * data types come from TypesCollectionManager.ScreenParameterDataTypes. InputModel is rebuilt
 * after view model initialization and on every type change, and a type change clears the default
 * value first.
 */
using System.Collections.Generic;
using System.ComponentModel;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.Properties.Common;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens;

public sealed class ScreenParameterProperties :
    TypedBaseProperties<ScreenParameter, ScreenParameterViewModel>, IInput, IContextCloneable<IInput>
{
    [Browsable(false)]
    public override IEnumerable<DataTypeDescriptor> Types
    {
        get
        {
            return TypesCollectionManager.ScreenParameterDataTypes;
        }
    }

    [Browsable(false)]
    public InputViewModel InputModel
    {
        get
        {
            return this._inputModel;
        }
        private set
        {
            this._inputModel = value;
            OnPropertyChanged("InputModel");
        }
    }

    IInput IContextCloneable<IInput>.Clone(ICloneContext context)
    {
        // Cloning through IInput always throws NotSupportedException.
        throw new System.NotSupportedException();
    }

    bool IInput.IsSystemDefined
    {
        get
        {
            // A screen parameter never counts as a system-defined input.
            return false;
        }
    }

    protected override void OnTypeChanged()
    {
        // Cleared before the rebuild, so the new InputViewModel does not start with a value set
        // under the previous type.
        base.Model.DefaultValue = null;
        RefreshInputModel();
        base.OnTypeChanged();
    }

    protected override void AfterViewModelInitialization()
    {
        RefreshInputModel();
        base.AfterViewModelInitialization();
    }

    private void RefreshInputModel()
    {
        // Creates a new instance each time. The setter raises InputModel so that bound views pick
        // up the replacement.
        InputModel = new InputViewModel(base.ViewModel, this);
    }

    [Browsable(false)]
    public bool InitializedValue
    {
        get
        {
            // Always reports true.
            return true;
        }
    }

    IInputMember IInput.Member
    {
        get
        {
            return base.Model;
        }
    }

    IInputValue IInput.Value
    {
        get
        {
            return base.Model.DefaultValue;
        }
        set
        {
            base.Model.DefaultValue = value;
        }
    }

    private InputViewModel _inputModel;
}
