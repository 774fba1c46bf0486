/*
 * Base class for test exports built from a wizard. It exposes the wizard's name and its model's
 * name. The key type and the field list are available only when the model is a DataObject; for
 * other models, GetKeyType returns null and Fields is empty.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.DataObjects;
using SolveLix.CodeCruiser.Data.Wizards;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
using SolveLix.DatatypeSystem.Contracts;


namespace SolveLix.CodeCruiser.Export.Data.WebApiTests
{
    public abstract class WizardBasedTestExport : NamedTextTransformExportData
    {
        private readonly Wizard _wizard;


        protected WizardBasedTestExport(Wizard wizard, string name)
        : base(name)
        {
            _wizard = wizard;
        }

        /// <summary>
        /// Throws if the wizard has no model, since Model is dereferenced directly.
        /// </summary>
        public string DataObjectName => _wizard.Model.CodeName;

        public string WizardName => _wizard.CodeName;

        public string GetKeyType(IExportDataTypeManager manager)
        {
            if(_wizard.Model is DataObject dataObject)
                return manager.GetTypeCodeName(dataObject.KeyDataTypeKey);

            // Null tells the template that the model is not a DataObject and has no key type to
            // emit.
            return null;
        }


        public IEnumerable<IEntityField> Fields
        {
            get
            {
                if(_wizard.Model is DataObject dataObject)
                    return dataObject.GetPlainFields();

                // Returns an empty sequence instead of null, so a template can loop over it
                // without a null check.
                return Array.Empty<IEntityField>();
            }
        }
    }
}
