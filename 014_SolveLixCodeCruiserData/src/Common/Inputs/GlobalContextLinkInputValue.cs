/*
 * Represents an input value that links to a global context property, pairing an IGlobalContext
 * with an IGlobalContextProperty. Both references are fixed at construction. Cloning keeps them as
 * they are, and equality and hashing use both.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using JetBrains.Annotations;
using System;
using System.Text.Json.Serialization;

namespace SolveLix.CodeCruiser.Data.Common.Inputs
{
	[Serializable]
	public sealed class GlobalContextLinkInputValue : IInputValue, IContextCloneable<IInputValue>, IEquatable<IInputValue>, IEquatable<GlobalContextLinkInputValue>
	{
		[JsonConstructor]
		public GlobalContextLinkInputValue(
			[NotNull] IGlobalContext context,
			[NotNull] IGlobalContextProperty property)
		{
			Context = context;
			Property = property;
		}

		/// <summary>
		/// Clone constructor: the clone context is ignored, so the copy shares the original Context
		/// and Property instances instead of remapping them.
		/// </summary>
		private GlobalContextLinkInputValue(GlobalContextLinkInputValue origin, ICloneContext cloneContext)
		{
			Context = origin.Context;
			Property = origin.Property;
		}

		public InputValueType Type => InputValueType.ContextLink;

		/// <summary>
		/// The global context
		/// </summary>
		public IGlobalContext Context { get; }

		/// <summary>
		/// The property
		/// </summary>
		public IGlobalContextProperty Property { get; }

		#region Equality

		/// <summary>
		/// Two links are equal when both Context and Property compare equal. The reference check
		/// returns early for the same instance.
		/// </summary>
		public bool Equals(GlobalContextLinkInputValue other)
		{
			if (other == null) return false;
			if (ReferenceEquals(this, other)) return true;
			return
				Context.Equals(other.Context) &&
				Property.Equals(other.Property);
		}

		public override bool Equals(object obj)
		{
			if (obj == null) return false;
			if (ReferenceEquals(this, obj)) return true;
			if (obj.GetType() != GetType()) return false;
			return Equals((GlobalContextLinkInputValue) obj);
		}

		/// <summary>
		/// Multiplication binds tighter than XOR, so this computes (Context hash * 397) ^ Property
		/// hash, giving the two parts different weights.
		/// </summary>
		public override int GetHashCode()
		{
			return
				Context.GetHashCode() * 397 ^
				Property.GetHashCode();
		}

		public IInputValue Clone(ICloneContext context)
		{
			return new GlobalContextLinkInputValue(this, context);
		}

		/// <summary>
		/// Any IInputValue that is not a GlobalContextLinkInputValue becomes null through the cast
		/// and so compares unequal.
		/// </summary>
		public bool Equals(IInputValue other)
		{
			return Equals(other as GlobalContextLinkInputValue);
		}

		#endregion

		public override string ToString()
		{
			return $"ContextLink: {Context.Name}.{Property.Name}";
		}
	}
}
