using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Common.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Contexts;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.ViewModels.Data.ViewModels.Actions.Inputs.InputValueEditors
{
	/// <summary>
	/// The input takes the value of a property of a global context; the link is stored once both
	/// the context and the property are chosen.
	/// </summary>
	public sealed class GlobalContextLinkInputValueEditor : InputValueEditor
	{
		private IGlobalContext _context;
		private IGlobalContextProperty _property;

		public GlobalContextLinkInputValueEditor(IInput input, IDataTypeManager typesManager, IEnumerable<IGlobalContextViewModel> contexts)
			: base(input, typesManager)
		{
			Contexts = contexts?.Select(c => c.Model).ToList() ?? new List<IGlobalContext>();
			if (input.Value is GlobalContextLinkInputValue link)
			{
				_context = link.Context;
				_property = link.Property;
			}
		}

		public IReadOnlyList<IGlobalContext> Contexts { get; }

		public IGlobalContext Context
		{
			get => _context;
			set
			{
				_context = value;
				_property = null;
				OnPropertiesChanged(nameof(Context), nameof(Properties), nameof(Property));
			}
		}

		/// <summary>
		/// The properties of the chosen context whose type fits the input's member.
		/// </summary>
		public IEnumerable<IGlobalContextProperty> Properties
		{
			get
			{
				if (_context == null)
					return Enumerable.Empty<IGlobalContextProperty>();
				var type = Input.Member.GetDataType(TypesManager);
				return _context.Properties.Where(p => TypesManager.IsAssignableFrom(type, p.GetDataType(TypesManager), true, false));
			}
		}

		public IGlobalContextProperty Property
		{
			get => _property;
			set
			{
				_property = value;
				if (_context != null && value != null)
					Input.Value = new GlobalContextLinkInputValue(_context, value);
				OnPropertyChanged();
			}
		}
	}
}
