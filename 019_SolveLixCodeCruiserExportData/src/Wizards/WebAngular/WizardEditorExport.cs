/*
 * Base editor record holding a name and an optional applicable condition; HasApplicableCondition
 * is false for null or empty text.
 */
using SolveLix.CodeCruiser.Data.Contracts.Wizards;

namespace SolveLix.CodeCruiser.Export.Data.Wizards.WebAngular
{
    public class WizardEditorExport
    {
        #region Properties
        
        public string Name { get; set; }
        
        public string ApplicableCondition { get; set; }
        
        public bool HasApplicableCondition => !string.IsNullOrEmpty(ApplicableCondition);
        #endregion
    }
}
