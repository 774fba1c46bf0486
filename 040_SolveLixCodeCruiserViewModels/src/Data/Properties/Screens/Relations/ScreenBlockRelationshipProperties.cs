/*
 * Edits a relation between two block regions of a screen: FromBlock maps to the model's Child and
 * ToBlock to its Parent, while FromFields and ToFields show the field pairs as comma-separated
 * names. AfterViewModelInitialization finds both block view models in the parent screen by
 * matching their model against Child and Parent. SetFields replaces the field list and raises
 * change notifications for both text properties.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Common.Properties;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens.Tabs.Relations;

namespace SolveLix.CodeCruiser.ViewModels.Data.Properties.Screens.Relations;

public class ScreenBlockRelationshipProperties :
    BaseProperties<ScreenBlockRelation, ScreenBlockRelationViewModel>
{
    private BlockRegionViewModel _fromBlock;

    private BlockRegionViewModel _toBlock;

    [Browsable(false)]
    public override string Name { get; set; }

    [Browsable(false)]
    public BlockRegionViewModel FromBlock
    {
        get
        {
            return this._fromBlock;
        }
        set
        {
            this._fromBlock = value;
            // The null-conditional means that clearing the block sets Child to null.
            base.Model.Child = this._fromBlock?.Model;
            OnPropertyChanged("FromBlock");
        }
    }

    [Browsable(false)]
    public string FromFields
    {
        get
        {
            // Two fields whose child fields are named A and B give "A, B"; an empty Fields list
            // gives an empty string.
            return string.Join<string>(", ",
                base.Model.Fields.Select(f => f.ChildField.Name));
        }
    }

    [Browsable(false)]
    public BlockRegionViewModel ToBlock
    {
        get
        {
            return this._toBlock;
        }
        set
        {
            this._toBlock = value;
            base.Model.Parent = this._toBlock?.Model;
            OnPropertyChanged("ToBlock");
        }
    }

    [Browsable(false)]
    public string ToFields
    {
        get
        {
            return string.Join<string>(", ",
                base.Model.Fields.Select(f => f.ParentField.Name));
        }
    }

    protected override void AfterViewModelInitialization()
    {
        base.AfterViewModelInitialization();
        // Assigns the backing fields directly, so no change notification is raised and Child and
        // Parent are not written back during initialization; a block with no match leaves its
        // field null.
        var blocks = ViewModel.GetParent<ScreenViewModel>().GetBlockRegions().ToArray();
        this._fromBlock =
            blocks.FirstOrDefault(child => child.Properties.Model == base.Model.Child);
        this._toBlock =
            blocks.FirstOrDefault(child => child.Properties.Model == base.Model.Parent);
    }

    public void SetFields(IEnumerable<ScreenBlockRelationField> fields)
    {
        base.Model.Fields.Clear();
        base.Model.Fields.AddRange(fields);
        // Both display strings are computed from Fields, so both are notified after the list is
        // replaced.
        base.OnPropertiesChanged(["FromFields", "ToFields"]);
    }
}
