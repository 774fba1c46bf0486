/*
 * Exposes a solution's settings to a property grid. The default culture is read from and written
 * to the model's settings, and each write raises a change notification. The combo box gets its
 * choices from the specific cultures that the runtime reports. The data type manager comes from
 * the solution's module.
 */
using SolveLix.CodeCruiser.Data;
using SolveLix.ViewModels.TreeView.Properties;
using SolveLix.ViewModels.EditorAttributes;
using System.Linq;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties
{
    public class SolutionProperties : ModelProperties<Solution>
    {
        #region UI Properties

        #region Basic

        /// <summary>
        /// The combo box stores Item1, the culture name, as the value, so DefaultCulture holds a
        /// name such as "en-US". It shows Item2 and offers a button to clear the selection.
        /// </summary>
        [GUIComboBox(ItemsSourceBinding = nameof(Cultures), SelectedValuePath = "Item1", DisplayMemberPath = "Item2", ClearSelectionButtonVisible = true)]
        [System.ComponentModel.DataAnnotations.Display(ResourceType = typeof(CodeCruiser.ViewModels.Properties.DisplayResources), Name = "DefaultCulture", GroupName = "Basic")]
        public string DefaultCulture { get => Model.Settings.DefaultCulture; set { Model.Settings.DefaultCulture = value; OnPropertyChanged(); } }

        /// <summary>
        /// Rebuilt on every read. Each entry pairs a culture name with that name followed by its
        /// display name in parentheses, with no space between them.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public System.Collections.Generic.IEnumerable<System.Tuple<string, string>> Cultures 
            => System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures)
                .Select(c => new System.Tuple<string, string>(
                    c.Name,
                    $"{c.Name}({c.DisplayName})"));
        #endregion

        #endregion

        public override SolveLix.DatatypeSystem.Contracts.IDataTypeManager TypesManager => Model.Module.GetTypesManager();
    }
}
