/*
 * Base class for per-control property view models that holds the parent property control and
 * derives everything else from it on demand. Model casts the parent's stored properties to T, so a
 * subclass must be paired with the matching properties type, or the cast fails when Model is read.
 * The type manager, bound member and goto command are passed through from the parent.
 */
using System.ComponentModel;
using System.Windows.Input;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;
using SolveLix.DatatypeSystem.Contracts;
using SolveLix.ViewModels;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties
{
    public class ControlPropertiesViewModel<T> : NotifyObject, IControlPropertiesViewModel
        where T : ControlProperties
    {
        #region Constructors

        public ControlPropertiesViewModel(PropertyControlViewModel parent)
        {
            Parent = parent;
        }

        #endregion

        #region Helpers

        [Browsable( false )]
        protected PropertyControlViewModel Parent { get; private set; }

        [Browsable( false )]
        protected T Model => (T)Parent.Model.Properties;

        [Browsable( false )]
        protected IDataTypeManager TypesManager => Parent.Properties.TypesManager;
        
        [Browsable( false )]
        protected BindingMember BindingMember => Parent.Model.Member;

        [Browsable( false )]
        public ICommand GotoCommand {
            get { return Parent.Properties.GotoCommand; }
        }

        #endregion
    }
}
