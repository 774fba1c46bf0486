/*
 * Represents an input value that links to a field of a block region on a screen. A link is built
 * from a region and field directly, or from the nested Json placeholder, which holds only names
 * until HandleJson resolves them against a screen. Cloning remaps the region through the clone
 * context. It keeps the field only when the data source entity is unchanged. A clone that ends up
 * without a region or field is returned as null.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Screens;
using System;
using System.Linq;

namespace SolveLix.CodeCruiser.Data.Common.Inputs
{
	[Serializable]
	public sealed class RegionLinkInputValue : IInputValue, IContextCloneable<IInputValue>, IEquatable<IInputValue>, IEquatable<RegionLinkInputValue>
	{
		public RegionLinkInputValue(BlockRegion region, IEntityField field)
		{
			Region = region;
			Field = field;
		}

		/// <summary>
		/// Region is taken from the clone context. Field stays null unless the cloned and original
		/// regions both have data sources whose Entity values are equal by ==.
		/// </summary>
		private RegionLinkInputValue(RegionLinkInputValue origin, ICloneContext cloneContext)
		{
			Region = cloneContext.GetCloneItem(origin.Region, true);
			if (Region?.ScreenBlock.DataSource != null &&
			    origin.Region.ScreenBlock.DataSource != null &&
			    Region.ScreenBlock.DataSource.Entity == origin.Region.ScreenBlock.DataSource.Entity)
			{
				Field = origin.Field;
			}
		}

		public InputValueType Type => InputValueType.RegionLink;

		public BlockRegion Region { get; }
		public IEntityField Field { get; }

		#region Equality

		public bool Equals(RegionLinkInputValue other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			return
				Region.Equals(other.Region) &&
				Field.Equals(other.Field);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((RegionLinkInputValue) obj);
		}

		public override int GetHashCode()
		{
			return
				Region.GetHashCode() * 397 ^
				Field.GetHashCode();
		}

		public bool Equals(IInputValue other)
		{
			return Equals(other as RegionLinkInputValue);
		}

		public IInputValue Clone(ICloneContext context)
		{
			var cloned = new RegionLinkInputValue(this, context);
			// A missing Region or Field means the link could not be carried over, so null is
			// returned instead of a half-filled value.
			if (cloned.Region == null || cloned.Field == null) return null;
			return cloned;
		}

		#endregion

		public override string ToString()
		{
			return $"RegionLink: {Region.Name}.{Field.Name}";
		}

		/// <summary>
		/// Non-Json values pass through unchanged. For Json, the region and field are found by
		/// name, and First throws InvalidOperationException when nothing matches.
		/// </summary>
		public static IInputValue HandleJson(Screen screen, IInputValue value)
		{
			if (screen == null) throw new ArgumentNullException(nameof(screen));
			if (!(value is Json json)) return value;
			var region = screen.GetBlockRegions().First(r => r.Name == json.RegionName);
			var field = region.GetFields().First(f => f.Name == json.FieldName);
			return new RegionLinkInputValue(region, field);
		}

		/// <summary>
		/// Clone and Equals throw NotSupportedException, so this placeholder must be resolved
		/// through HandleJson before it is cloned or compared.
		/// </summary>
		internal sealed class Json : IInputValueJson
		{
			public Json(string regionName, string fieldName)
			{
				RegionName = regionName;
				FieldName = fieldName;
			}

			public string RegionName { get; }
			public string FieldName { get; }

			public InputValueType Type => InputValueType.RegionLink;

			#region Not Implemented

			public IInputValue Clone(ICloneContext context)
			{
				throw new NotSupportedException();
			}

			public bool Equals(IInputValue other)
			{
				throw new NotSupportedException();
			}

			#endregion

			public override string ToString()
			{
				return $"RegionLink: {RegionName}.{FieldName}";
			}
		}
	}
}
