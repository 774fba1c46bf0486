/*
 * Contract for building wizard pages on a WizardLegacy from a read-only collection of data
 * objects.
 */
using SolveLix.CodeCruiser.Data.DataObjects;
using System.Collections.Generic;

namespace SolveLix.CodeCruiser.Export.Data.Legacy.Wizards.WinClient {
    public interface IGUIGenerator {
        void GenerateWizardPages(WizardLegacy wizard, IReadOnlyCollection<DataObject> dataObjects);
    }
}
