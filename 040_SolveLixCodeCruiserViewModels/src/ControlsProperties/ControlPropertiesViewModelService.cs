/*
 * Builds the property view model for a selected wizard control. If the control has no properties
 * yet, they are created from the control template found by its guid and attached to the control
 * first. The concrete properties type then picks the view model class, and null means no editor is
 * available.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Wizards._Obsolete.ControlsProperties;
using SolveLix.CodeCruiser.Data.Legacy.Controls;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Wizards;

namespace SolveLix.CodeCruiser.ViewModels.ControlsProperties
{
    public sealed class ControlPropertiesViewModelService : IControlPropertiesViewModelService
    {
        public ControlPropertiesViewModelService(IControlPropertiesService controlPropertiesService,IControlSetHolder controlSetHolder)
        {
            ControlPropertiesService = controlPropertiesService;
            ControlSetHolder = controlSetHolder;
        }

        private IControlPropertiesService ControlPropertiesService { get; set; }

        private IControlSetHolder ControlSetHolder { get; set; }

        public IControlPropertiesViewModel GetViewModel( WizardViewModel wizard,PropertyControlViewModel control )
        {
            if( control == null )
                return null;


            if( control.Model.Properties == null )
            {
                // An empty guid skips the template lookup, so such a control without properties
                // gets no view model.
                var template = control.Model.ControlGuid != Guid.Empty ? ControlSetHolder.ControlSet[ control.Model.ControlGuid ] : null;

                if( template == null )
                    return null;

                var gui = ControlPropertiesService.CreateControlProperties( template );
                // Stores the new properties on the control so later calls reuse them instead of
                // creating them again.
                control.Model.SetGUIControl( control.Model.ControlGuid, gui );
            }

            var props = control.Model.Properties;

            if( props == null )
                return null;

            // The type checks run in order with is, so a properties class derived from a type
            // listed earlier would match that earlier branch.
            if( props is StatusProperties )
                return new StatusPropertiesViewModel( control );

            // Only the combo box and file uploader view models receive wizard data, taken from
            // wizard.Model and wizard.Model.Model respectively.
            if( props is ComboBoxProperties )
                return new ComboBoxPropertiesViewModel( control,wizard.Model );

            if( props is DateTimeEditorProperties )
                return new DateTimeEditorPropertiesViewModel( control );

            if( props is MultiLineProperties )
                return new MulitLinePropertiesViewModel( control );

            if( props is CurrencyEditorProperties )
                return new CurrencyEditorPropertiesViewModel( control );
            if( props is NumericEditorProperties )
                return new NumericEditorPropertiesViewModel( control );

            if( props is FileUploaderProperties )
                return new FileUploaderPropertiesViewModel( control, wizard.Model.Model );

            if( props is LinkLabelProperties )
                return new LinkLabelPropertiesViewModel( control );

            // Any other properties type has no dedicated editor here.
            return null;
        }
    }
}
