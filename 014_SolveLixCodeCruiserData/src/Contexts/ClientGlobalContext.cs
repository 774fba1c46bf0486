using System;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;

namespace SolveLix.CodeCruiser.Data.Contexts
{
	/// <summary>
	/// Represents client global context.
	/// </summary>
	[Serializable]
	public sealed class ClientGlobalContext : GlobalContext, IClientGlobalContext
	{
		/// <summary>
		/// Initializes new <see cref="ClientGlobalContext" /> by given origin.
		/// </summary>
		/// <param name="origin">The origin context.</param>
		private ClientGlobalContext(GlobalContext origin) : base(origin)
		{
		}

		/// <summary>
		/// Initializes new <see cref="ClientGlobalContext" />.
		/// </summary>
		public ClientGlobalContext()
		{
		}

		/// <summary>
		/// Creates new copy of context.
		/// </summary>
		/// <returns>
		/// The context instance copy.
		/// </returns>
		public override IGlobalContext Clone()
		{
			// The copy is made through the base copy constructor, so it keeps the client type.
			return new ClientGlobalContext(this);
		}
	}
}
