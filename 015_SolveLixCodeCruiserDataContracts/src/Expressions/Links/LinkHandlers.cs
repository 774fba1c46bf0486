/*
 * Builds chainable resolver functions that turn a filter token such as "$fields[3]" or
 * "$context[guid]" into an ExpressionLink, and lists the links for known members. Each chaining
 * extension wraps a fallback handler. It reads its own prefix, finds the member by unique index or
 * Guid, and passes any token it does not claim on to the fallback. Default ends the chain and
 * keeps the text as is. The Special methods region writes tokens in "prefix[index]" form, and
 * GetUniqueIndex strips them back to the index, so both halves must keep the same prefixes and
 * bracket shape. JavaScriptOData wraps a whole chain and rewrites each resolved result into an
 * odataService call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Properties;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.Contracts.Expressions.Links
{
	public static class LinkHandlers
	{
		/// <summary>
		/// Token prefixes. Most are followed by a bracketed index or Guid, e.g. "$fields[3]".
		/// </summary>
		private const string FieldsFilterPrefix = "$fields";
		private const string OriginFieldsFilterPrefix = "$originfields";
		private const string ParametersFilterPrefix = "$params";
		/// <summary>
		/// This marker is matched by equality, not as a prefix, so permissions tokens carry no
		/// index.
		/// </summary>
		private const string PermissionsFilterMarker = "$permiss_marker";
		private const string GlobalContextFilterPrefix = "$context";
		private const string ActionArgsFilterPrefix = "$action_args";

		/// <summary>
		/// Fallback used where no other handler is supplied. It returns the token text unchanged as
		/// the link.
		/// </summary>
		public static ExpressionLink Default(string val)
		{
			return new AsIsExpressionLink(val);
		}

		/// <summary>
		/// Only the prefix is checked, so this is also true for wizard parameter tokens, which
		/// share "$params".
		/// </summary>
		public static bool IsScreenParameter(string link)
		{
			return link.StartsWith(ParametersFilterPrefix);
		}

		/// <summary>
		/// Turns a precomputed link list into a lookup by FilterValue. Duplicate FilterValues make
		/// ToDictionary throw, and unknown tokens resolve to null rather than to a fallback.
		/// </summary>
		public static Func<string, ExpressionLink> ToHandler(this IEnumerable<ExpressionLink> collection)
		{
			var dict = collection.ToDictionary(l => l.FilterValue, l => l);
			return filterValue =>
				{
					ExpressionLink val;
					return dict.TryGetValue(filterValue, out val) ? val : null;
				};
		}

		public static Func<string, ExpressionLink> PropertyMemberLinks(this ITypeDefinition entity, string prefix = null, string originPrefix = null)
		{
			return PropertyMemberLinks(Default, entity, prefix, originPrefix);
		}

		/// <summary>
		/// With no originPrefix, only "$fields[n]" tokens resolve, giving fieldPrefix + CodeName;
		/// e.g. prefix "item." and CodeName "Price" give "item.Price". With an originPrefix,
		/// "$originfields[n]" tokens also resolve against the same members, using originPrefix and
		/// flagged FromOrigin.
		/// </summary>
		public static Func<string, ExpressionLink> PropertyMemberLinks(this Func<string, ExpressionLink> defaultLinkHandler, ITypeDefinition entity, string fieldPrefix = null, string originPrefix = null)
		{
			// A null prefix becomes empty, so the concatenation yields the bare CodeName.
			fieldPrefix = fieldPrefix ?? string.Empty;

			if (string.IsNullOrEmpty(originPrefix))
				return filterValue =>
				{
					var field = GetUniqueItem(filterValue, entity.PropertyMembers, FieldsFilterPrefix);

					if (field == null)
						return defaultLinkHandler(filterValue);

					return new FieldExpressionLink(filterValue, fieldPrefix + field.CodeName, field);
				};

			return filterValue =>
			{
				// A "$fields" match wins. "$originfields" is tried only when that fails, because
				// no token starts with both prefixes.
				var field = GetUniqueItem(filterValue, entity.PropertyMembers, FieldsFilterPrefix);
				var currPrefix = fieldPrefix;
				var fromOrigin = false;

				if (field == null)
				{
					field = GetUniqueItem(filterValue, entity.PropertyMembers, OriginFieldsFilterPrefix);
					currPrefix = originPrefix;
					fromOrigin = true;
				}

				if (field == null)
					return defaultLinkHandler(filterValue);

				return new FieldExpressionLink(filterValue, currPrefix + field.CodeName, field) { FromOrigin = fromOrigin };
			};
		}

		public static Func<string, ExpressionLink> WizardParameters(this Func<string, ExpressionLink> defaultLinkHandler, string prefix, IWizard wizard, INameHandler nameHandler)
		{
			return WizardParameters(defaultLinkHandler, prefix, wizard.Parameters, nameHandler);
		}

		public static Func<string, ExpressionLink> WizardParameters(this Func<string, ExpressionLink> defaultLinkHandler, string prefix, IReadOnlyCollection<IWizardParameter> parameters, INameHandler nameHandler)
		{
			// With nothing to resolve, the fallback is returned itself instead of being wrapped.
			if (parameters == null || parameters.Count == 0)
				return defaultLinkHandler;

			return filterValue =>
			{
				var parameter = GetUniqueItem(filterValue, parameters, ParametersFilterPrefix);

				if (parameter == null)
					return defaultLinkHandler(filterValue);

				// The link result is prefix plus the parameter name passed through nameHandler.
				return new WizardParameterExpressionLink(filterValue, prefix, parameter, nameHandler);
			};
		}

		public static Func<string, ExpressionLink> ScreenParameters(this IScreen screen, string prefix, INameHandler nameHandler)
		{
			return ScreenParameters(Default, prefix, screen, nameHandler);
		}

		public static Func<string, ExpressionLink> ScreenParameters(this Func<string, ExpressionLink> defaultLinkHandler, string prefix, IScreen screen, INameHandler nameHandler)
		{
			return ScreenParameters(defaultLinkHandler, prefix, screen.Parameters, nameHandler);
		}

		/// <summary>
		/// Uses the same "$params" prefix as wizard parameters, so in a chain holding both, the
		/// outermost handler whose collection has that index wins.
		/// </summary>
		public static Func<string, ExpressionLink> ScreenParameters(this Func<string, ExpressionLink> defaultLinkHandler, string prefix, IReadOnlyCollection<IScreenParameter> parameters, INameHandler nameHandler)
		{
			if (parameters == null || parameters.Count == 0)
				return defaultLinkHandler;

			return filterValue =>
			{
				var parameter = GetUniqueItem(filterValue, parameters, ParametersFilterPrefix);

				if (parameter == null)
					return defaultLinkHandler(filterValue);

				return new ScreenParameterExpressionLink(filterValue, prefix, parameter, nameHandler);
			};
		}

		public static Func<string, ExpressionLink> ActionParameters(this IActionImplementation actionImplementation, string prefix)
		{
			return ActionParameters(actionImplementation.Parameters, prefix);
		}

		/// <summary>
		/// Unlike the other chaining helpers, this takes no fallback: unmatched tokens always go to
		/// Default. The result is prefix + Name, with no separator added.
		/// </summary>
		public static Func<string, ExpressionLink> ActionParameters(this IReadOnlyCollection<IActionImplementationParameter> parameters, string prefix)
		{
			if (parameters == null || parameters.Count == 0)
				return Default;

			return filterValue =>
			{
				var parameter = GetUniqueItem(filterValue, parameters, ActionArgsFilterPrefix);

				if (parameter == null)
					return Default(filterValue);

				return new ActionImplementationParameterExpressionLink(filterValue, prefix + parameter.Name, parameter);
			};
		}

		/// <summary>
		/// Wraps each resolved result in an odataService call chosen by data type: String goes to
		/// toString, DateTime or DateTimeOffset to toDateTime, anything else to normalize. E.g. a
		/// DateTime result "x.Created" becomes "this.odataService.toDateTime(x.Created)".
		/// </summary>
		public static Func<string, ExpressionLink> JavaScriptOData(this Func<string, ExpressionLink> linkHandler)
		{
			return origin =>
			{
				var link = linkHandler(origin);
				var typedLink = link as TypedExpressionLink;
				// Untyped links, and null from the inner handler, throw here because the wrapper
				// needs DataTypeKey.
				if (typedLink == null)
					throw new ArgumentOutOfRangeException("origin", "Only typed link suported");

				if (typedLink.DataTypeKey == DataTypeGuids.String)
					link.OverrideResult(string.Format("this.odataService.toString({0})", link.Result));
				else
					if (typedLink.DataTypeKey == DataTypeGuids.DateTime || typedLink.DataTypeKey == DataTypeGuids.DateTimeOffset)
						link.OverrideResult(string.Format("this.odataService.toDateTime({0})", link.Result));
					else
						link.OverrideResult(string.Format("this.odataService.normalize({0})", link.Result));

				// The link object returned by the inner handler is changed and returned, not
				// copied.
				return link;
			};
		}

        public static Func<string, ExpressionLink> Permissions(this Func<string, ExpressionLink> defaultLinkHandler, IReadOnlyCollection<Permission> permissions, Func<Permission[], string> getVarFunc = null)
        {
            if (permissions == null || permissions.Count == 0)
                return defaultLinkHandler;

            return filterValue =>
            {
                // Only the exact marker is claimed. Each match builds a fresh link over the whole
                // permissions collection.
                if (filterValue != PermissionsFilterMarker)
                    return defaultLinkHandler(filterValue);

                return GetPermissionsLink(permissions, getVarFunc);
            };
        }

		public static Func<string, ExpressionLink> GlobalContexts(this Func<string, ExpressionLink> defaultLinkHandler, IReadOnlyCollection<IGlobalContext> globalContexts, Func<IGlobalContext, IGlobalContextProperty, string> getVarFunc = null)
		{
			if (globalContexts == null || globalContexts.Count == 0)
				return defaultLinkHandler;

			return filterValue =>
			{
				var id = GetUniqueIndex(filterValue, GlobalContextFilterPrefix);
				if(!string.IsNullOrEmpty(id))
				{
					// The id is the Guid that GetGlobalContextLink writes in "N" form. An id that
					// is not a Guid makes Guid.Parse throw.
					var guid = Guid.Parse(id);
					// Contexts are searched in the given order, and the first property with that
					// Guid is used.
					foreach (var context in globalContexts)
					{
						var prop = context.Properties.FirstOrDefault(p => p.Guid == guid);
						if (prop != null)
							return GetGlobalContextLink(context, prop, getVarFunc);
					}
					// A $context token whose Guid matches no property yields null without
					// consulting the fallback.
					return null;
				}
				return defaultLinkHandler(filterValue);
			};
		}

		/// <summary>
		/// Returns null when the token lacks the prefix or has nothing between the brackets. A
		/// non-numeric index makes int.Parse throw, and among items sharing an index the first
		/// wins.
		/// </summary>
		private static T GetUniqueItem<T>(string origin, IEnumerable<T> items, string prefix) where T : class, IUniqueTypedMember
		{
			var strIndex = GetUniqueIndex(origin, prefix);

			if (string.IsNullOrEmpty(strIndex))
				return null;

			var fieldIndex = int.Parse(strIndex);

			return items.FirstOrDefault(f => f.UniqueIndex == fieldIndex);
		}

		/// <summary>
		/// Drops the prefix, the character after it and the last character, assuming the
		/// "prefix[x]" shape. "$fields[12]" (11 chars, prefix 7) gives Substring(8, 2) = "12". A
		/// prefixed token shorter than prefix length plus two makes Substring throw.
		/// </summary>
		private static string GetUniqueIndex(string origin, string prefix)
		{
			if (!origin.StartsWith(prefix)) return null;

			return origin.Substring(prefix.Length + 1, origin.Length - prefix.Length - 2);
		}

		#region Special methods

		public static IEnumerable<TypedExpressionLink> GetPropertyMemberLinks(this ITypeDefinition typeDefinition)
		{
			return GetPropertyMemberLinks(typeDefinition.PropertyMembers);
		}

		public static IEnumerable<TypedExpressionLink> GetPropertyMemberLinks(this IEnumerable<IUniqueTypedMember> members)
		{
			// FileLink members are left out and the rest are ordered by Name. Each link's result
			// is the member Name, whereas the PropertyMemberLinks handler produces fieldPrefix +
			// CodeName.
			return members.Where(f => f.DataTypeKey != DataTypeGuids.FileLink).OrderBy(f => f.Name).Select(GetLink);
		}

		public static IEnumerable<TypedExpressionLink> GetOriginFieldLinks(this ITypeDefinition typeDefinition)
		{
			// Same filtering and order, but with "$originfields[n]" tokens and results of the form
			// origin resource prefix, dot, Name.
			return typeDefinition.PropertyMembers.Where(f => f.DataTypeKey != DataTypeGuids.FileLink).OrderBy(f => f.Name).Select(GetOriginLink);
		}

		public static FieldExpressionLink GetLink(this IUniqueTypedMember member)
		{
			return new FieldExpressionLink(string.Format("{0}[{1}]", FieldsFilterPrefix, member.UniqueIndex), member.Name, member);
		}

		public static FieldExpressionLink GetOriginLink(this IUniqueTypedMember member)
		{
			// FromOrigin is set so these links match those PropertyMemberLinks builds for origin
			// tokens.
			return new FieldExpressionLink(string.Format("{0}[{1}]", OriginFieldsFilterPrefix, member.UniqueIndex), string.Format("{0}.{1}", Resources.DataFilterOriginPrefix, member.Name), member) { FromOrigin = true };
		}

		public static IEnumerable<TypedExpressionLink> GetParametersLinks(this IWizard wizard, INameHandler nameHandler)
		{
			// Ordered by Name with no data-type filter, unlike the field lists.
			return wizard.Parameters.OrderBy(p => p.Name).Select(p => GetParameterLink(p, nameHandler));
		}

		public static WizardParameterExpressionLink GetParameterLink(this IWizardParameter parameter, INameHandler nameHandler)
		{
			return new WizardParameterExpressionLink(string.Format("{0}[{1}]", ParametersFilterPrefix, parameter.UniqueIndex), Resources.DataFilterParametersPrefix, parameter, nameHandler);
		}

		public static IEnumerable<TypedExpressionLink> GetParametersLinks(this IScreen screen, INameHandler nameHandler)
		{
			return screen.Parameters.OrderBy(p => p.Name).Select(p => GetParameterLink(p, nameHandler));
		}

		public static ScreenParameterExpressionLink GetParameterLink(this IScreenParameter parameter, INameHandler nameHandler)
		{
			// The token has the same form as a wizard parameter's, so the token alone does not
			// tell the two apart.
			return new ScreenParameterExpressionLink(string.Format("{0}[{1}]", ParametersFilterPrefix, parameter.UniqueIndex), Resources.DataFilterParametersPrefix, parameter, nameHandler);
		}

		public static IEnumerable<TypedExpressionLink> GetParametersLinks(this IActionImplementation actionImplementation, Func<IActionImplementationParameter, bool> predicate = null)
		{
			// The optional predicate filters before the ordering by Name.
			IEnumerable<IActionImplementationParameter> result = actionImplementation.Parameters;
            if (predicate != null)
				result = result.Where(predicate);
			return result.OrderBy(p => p.Name).Select(GetParameterLink);
		}

		public static ActionImplementationParameterExpressionLink GetParameterLink(this IActionImplementationParameter parameter)
		{
			// The result joins the resource prefix and Name with a dot, while ActionParameters
			// concatenates its prefix directly.
			return new ActionImplementationParameterExpressionLink(string.Format("{0}[{1}]", ActionArgsFilterPrefix, parameter.UniqueIndex), string.Format("{0}.{1}", Resources.DataFilterParametersPrefix, parameter.Name), parameter);
		}

		public static PermissionsExpressionLink GetPermissionsLink(this IReadOnlyCollection<Permission> permissions)
		{
			// A null var function means BuildExpression on this link throws NotSupportedException.
			return GetPermissionsLink(permissions, null);
		}
        public static PermissionsExpressionLink GetPermissionsLink(this IReadOnlyCollection<Permission> permissions, Func<Permission[], string> getAuthorizeVarFunc)
        {
            // The token is the bare marker, matching the equality test in Permissions; the result
            // text is fixed.
            return new PermissionsExpressionLink(PermissionsFilterMarker, "Permissions", permissions, getAuthorizeVarFunc);
        }

        public static IEnumerable<TypedExpressionLink> GetContextLinks(this IEnumerable<IGlobalContext> contexts)
        {
            // One link per context property, flattened across contexts in their given order, with
            // no var function.
            return contexts.SelectMany(context => context.Properties, (context, property) => GetGlobalContextLink(context, property));
        }
        private static GlobalContextPropertyExpressionLink GetGlobalContextLink(IGlobalContext context, IGlobalContextProperty property, Func<IGlobalContext, IGlobalContextProperty, string> getVarFunc = null)
        {
            // The token uses the Guid's "N" form (32 hex digits, no hyphens), which GlobalContexts
            // reads back with Guid.Parse. The result is "ContextName.PropertyName".
            return new GlobalContextPropertyExpressionLink(string.Format("{0}[{1:N}]", GlobalContextFilterPrefix, property.Guid), string.Format("{0}.{1}", context.Name, property.Name), context, property, getVarFunc);
        }

        #endregion
    }
}
