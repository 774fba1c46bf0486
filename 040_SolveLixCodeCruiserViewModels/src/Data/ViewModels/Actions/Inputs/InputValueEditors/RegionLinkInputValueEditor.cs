using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Screens;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors
{
	/// <summary>
	/// The input takes the value of a field of a block on the screen; the link is stored once both
	/// the block and the field are chosen.
	/// </summary>
	public sealed class RegionLinkInputValueEditor : InputValueEditor
	{
		private BlockRegion _region;
		private IEntityField _field;

		public RegionLinkInputValueEditor(IInput input, IDataTypeManager typesManager, IEnumerable<BlockRegionViewModel> regions)
			: base(input, typesManager)
		{
			Regions = regions?.Select(r => r.Model).ToList() ?? new List<BlockRegion>();
			if (input.Value is RegionLinkInputValue link)
			{
				_region = link.Region;
				_field = link.Field;
			}
		}

		public IReadOnlyList<BlockRegion> Regions { get; }

		public BlockRegion Region
		{
			get => _region;
			set
			{
				_region = value;
				_field = null;
				OnPropertiesChanged(nameof(Region), nameof(Fields), nameof(Field));
			}
		}

		/// <summary>
		/// The fields of the chosen block whose type fits the input's member.
		/// </summary>
		public IEnumerable<IEntityField> Fields
		{
			get
			{
				if (_region == null)
					return Enumerable.Empty<IEntityField>();
				var type = Input.Member.GetDataType(TypesManager);
				return _region.GetFields().Where(f => TypesManager.IsAssignableFrom(type, f.GetDataType(TypesManager), true, false));
			}
		}

		public IEntityField Field
		{
			get => _field;
			set
			{
				_field = value;
				if (_region != null && value != null)
					Input.Value = new RegionLinkInputValue(_region, value);
				OnPropertyChanged();
			}
		}
	}
}
