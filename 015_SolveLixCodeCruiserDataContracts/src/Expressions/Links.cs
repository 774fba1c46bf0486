/*
 * Builds chains of resolver delegates that turn a link token found in an expression into an
 * ExpressionLink. Most chaining methods wrap an inner handler: they match the token against one
 * kind of item through a search LinkContext, such as fields, origin fields, wizard, screen or
 * action parameters, permissions or global context properties. On a match they build the link with
 * a filter LinkContext, and on a miss they pass the token inward, so the layer added last is asked
 * first and Default, which keeps the token as is, ends the chain. The Get...Links methods list the
 * same links eagerly, and the nested LinkPrefixes classes map each LinkType to its prefix text and
 * back for three naming schemes; every null context argument falls back to Runtime.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;
using SolveLix.CodeCruiser.Data.Contracts.Properties;
using SolveLix.DatatypeSystem.Contracts;
namespace SolveLix.CodeCruiser.Data.Contracts.Expressions
{
    using Resources = SolveLix.CodeCruiser.Data.Contracts.Properties.Resources;

    /// <summary>
    /// Holds the extension methods that build and chain link handlers, plus the prefix tables and
    /// the two stock contexts.
    /// </summary>
    public static class Links
    {
        /// <summary>
        /// Returns the one-argument Default as a delegate, a new delegate on each call, so a chain
        /// can start with Default().Something(...).
        /// </summary>
        public static Func<string, ExpressionLink> Default() => Default;

        /// <summary>
        /// Terminal fallback of a chain: the token that no layer recognised is wrapped unchanged in
        /// an AsIsExpressionLink.
        /// </summary>
        public static ExpressionLink Default(string val) => new AsIsExpressionLink(val);

        /// <summary>
        /// Produces the link text for a member: the context picks which kind of unique index the
        /// member reports, and then formats it together with the link type.
        /// </summary>
        public static string ToLink(this IUniqueIndexedMember member, LinkType type, LinkContext context = null)
        {
            // A null context means the legacy bracket format from Runtime, which is also the
            // default for every other method here.
            context = context ?? Runtime;
            return context.ToLink(type, member.GetUniqueIndex(context.UniqueIndexType));
        }

        /// <summary>
        /// Turns a fixed set of links into a handler keyed by each link's FilterValue; unlike the
        /// chaining methods it has no inner handler and returns null for an unknown token.
        /// </summary>
        public static Func<string, ExpressionLink> ToHandler(this IEnumerable<ExpressionLink> collection)
        {
            // The dictionary is built once, when ToHandler is called; ToDictionary throws
            // ArgumentException if two links share a FilterValue and ArgumentNullException if one
            // is null.
            var dict = collection.ToDictionary(l => l.FilterValue, l => l);
            // Every call returns the same stored link instance for a given token, not a fresh
            // copy.
            return filterValue => dict.TryGetValue(filterValue, out var res) ? res : null;
        }

        /// <summary>
        /// Starts a new chain from Default and adds the field and origin field layer for the given
        /// type.
        /// </summary>
        public static Func<string, ExpressionLink> PropertyMemberLinks(
            this ITypeDefinition entity,
            string prefix = null,
            string originPrefix = null,
            LinkContext search = null,
            LinkContext filter = null
        ) => Default().PropertyMemberLinks(entity, prefix, originPrefix, search, filter);

        /// <summary>
        /// Links to fields and origin fields.
        /// Must be created before most other links, because it contains field by default.
        /// </summary>
        public static Func<string, ExpressionLink> PropertyMemberLinks(
            this Func<string, ExpressionLink> defaultLinkHandler,
            ITypeDefinition entity,
            string fieldPrefix = null,
            string originPrefix = null,
            LinkContext search = null,
            LinkContext filter = null
        )
        {
            // search decides which token format is recognised; filter decides the format of the
            // link text written into the resulting link.
            search = search ?? Runtime;
            filter = filter ?? Runtime;
            // Without a type there is nothing to match, so the inner handler is returned as is and
            // no extra layer is added.
            if (entity == null)
            {
                return defaultLinkHandler;
            }
            // Only the field prefix is defaulted. A null origin prefix still concatenates as empty
            // in PrefixedCodeName, so both behave the same.
            fieldPrefix = fieldPrefix ?? string.Empty;
            // entity.PropertyMembers is read inside the delegate, so each lookup sees the members
            // as they are at call time.
            return filterValue =>
            {
                // Fields are tried before origin fields, so a token that both lookups would accept
                // resolves as a plain field.
                if (search.ToItem<IUniqueTypedMember>(filterValue, entity.PropertyMembers, LinkType.Field) is { } field)
                {
                    // The bound result is the field prefix plus the member's CodeName, for example
                    // prefix "item." and CodeName "Total" give "item.Total"; with no prefix it is
                    // just "Total".
                    return field.GetLink(PrefixedCodeName(fieldPrefix, field), filter);
                }
                else if (search.ToItem<IUniqueTypedMember>(filterValue, entity.PropertyMembers, LinkType.OriginField) is { } originField)
                {
                        // A result is always passed here, so GetOriginLink's default result built
                        // from DataFilterOriginPrefix and Name is not used on this path.
                        return originField.GetOriginLink(PrefixedCodeName(originPrefix, originField), filter);
                }
                // No match in either lookup: the token goes to the inner handler.
                return defaultLinkHandler(filterValue);
            };
        }

        /// <summary>
        /// Wizard parameter links
        /// </summary>
        public static Func<string, ExpressionLink> WizardParameters(this Func<string, ExpressionLink> defaultLinkHandler,
            string prefix,
            IWizard wizard,
            INameHandler nameHandler,
            LinkContext search = null,
            LinkContext filter = null
        ) => defaultLinkHandler.WizardParameters(prefix, wizard.Parameters, nameHandler, search, filter);

        /// <summary>
        /// Wizard parameter links
        /// </summary>
        public static Func<string, ExpressionLink> WizardParameters(this Func<string, ExpressionLink> defaultLinkHandler,
            string prefix,
            IReadOnlyCollection<IWizardParameter> parameters,
            INameHandler nameHandler,
            LinkContext search = null,
            LinkContext filter = null
        )
        {
            // Unlike the screen and action variants, no empty check is made, so a layer is always
            // added even for an empty parameter collection.
            search = search ?? Runtime;
            filter = filter ?? Runtime;
            // A matched parameter becomes a WizardParameterExpressionLink carrying the prefix and
            // name handler; otherwise the inner handler decides.
            return filterValue => search.ToItem<IWizardParameter>(filterValue, parameters, LinkType.WizardParameter) is { } p ?
                p.GetWizardParameterLink(nameHandler, prefix, filter) : defaultLinkHandler(filterValue);
        }

        /// <summary>
        /// Screen parameter links
        /// </summary>
        public static Func<string, ExpressionLink> ScreenParameters(this IScreen screen,
            string prefix,
            INameHandler nameHandler,
            LinkContext search = null,
            LinkContext filter = null
        ) => Default().ScreenParameters(prefix, screen, nameHandler, search, filter);

        /// <summary>
        /// Screen parameter links
        /// </summary>
        public static Func<string, ExpressionLink> ScreenParameters(this Func<string, ExpressionLink> defaultLinkHandler,
            string prefix,
            IScreen screen,
            INameHandler nameHandler,
            LinkContext search = null,
            LinkContext filter = null
        )
        {
            // Defaults are applied here as well as in the private overload, which is what is
            // actually called below.
            search = search ?? Runtime;
            filter = filter ?? Runtime;
            // Because screen.Parameters is an IReadOnlyCollection<IScreenParameter> rather than an
            // IScreen, this call binds to the private overload and does not recurse.
            return defaultLinkHandler.ScreenParameters(prefix, screen.Parameters, nameHandler, search, filter);
        }

        /// <summary>
        /// Shared worker for both public ScreenParameters overloads; it adds the actual screen
        /// parameter layer.
        /// </summary>
        private static Func<string, ExpressionLink> ScreenParameters(this Func<string, ExpressionLink> defaultLinkHandler,
            string prefix,
            IReadOnlyCollection<IScreenParameter> parameters,
            INameHandler nameHandler,
            LinkContext search = null,
            LinkContext filter = null
        )
        {
            search = search ?? Runtime;
            filter = filter ?? Runtime;
            // A null or empty parameter collection adds no layer and hands back the inner handler
            // itself.
            if (parameters == null || parameters.Count == 0)
            {
                return defaultLinkHandler;
            }
            // A matched parameter becomes a ScreenParameterExpressionLink; any other token falls
            // through to the inner handler.
            return filterValue => search.ToItem<IScreenParameter>(filterValue, parameters, LinkType.ScreenParameter) is { } p ?
                p.GetScreenParameterLink(nameHandler, prefix, filter) : defaultLinkHandler(filterValue);
        }

        /// <summary>
        /// Action parameter links
        /// </summary>
        public static Func<string, ExpressionLink> ActionParameters(this IActionImplementation actionImplementation, string prefix) => actionImplementation.Parameters.ActionParameters(prefix);

        /// <summary>
        /// Action parameter links
        /// </summary>
        public static Func<string, ExpressionLink> ActionParameters(this IReadOnlyCollection<IActionImplementationParameter> parameters,
            string prefix,
            LinkContext search = null,
            LinkContext filter = null
        )
        {
            // search and filter default to Runtime; the IActionImplementation overload never
            // passes them, so it always uses Runtime for both.
            search = search ?? Runtime;
            filter = filter ?? Runtime;
            // There is no inner handler to pass to, so with no parameters the chain is just
            // Default.
            if (parameters == null || parameters.Count == 0)
            {
                return Default;
            }
            // The result is prefix plus the parameter Name (not a CodeName), for example prefix
            // "args." and Name "Count" give "args.Count"; unmatched tokens go straight to Default,
            // so layers built before this call are not reachable through it.
            return filterValue => search.ToItem<IActionImplementationParameter>(filterValue, parameters, LinkType.ActionParameter) is { } p ?
                p.GetActionParameterLink(prefix + p.Name, filter) : Default(filterValue);
        }

        /// <summary>
        /// JavaScript link transformation
        /// </summary>
        public static Func<string, ExpressionLink> JavaScriptOData(this Func<string, ExpressionLink> linkHandler) => origin =>
        {
            // Resolves the token through the wrapped handler first, then rewrites the result
            // expression.
            var link = linkHandler(origin);
            // Any link that is not a TypedExpressionLink is rejected, including a null returned by
            // a handler such as one from ToHandler, since null never matches the type pattern.
            if (!(link is TypedExpressionLink typed))
            {
                throw new ArgumentOutOfRangeException(nameof(origin), "Only typed link is supported");
            }
            // The data type decides the wrapping call: strings, for example result "item.Name"
            // becomes "this.odataService.toString(item.Name)".
            if (typed.DataTypeKey == DataTypeGuids.String)
            {
                link.OverrideResult($@"this.odataService.toString({link.Result})");
            }
            else if (typed.DataTypeKey == DataTypeGuids.DateTime || typed.DataTypeKey == DataTypeGuids.DateTimeOffset)
            {
                // DateTime and DateTimeOffset share the same conversion call.
                link.OverrideResult($@"this.odataService.toDateTime({link.Result})");
            }
            else
            {
                // Every other data type, including numbers and booleans, goes through normalize.
                link.OverrideResult($@"this.odataService.normalize({link.Result})");
            }
            // The object that the inner handler returned is the one rewritten and returned, not a
            // copy made here.
            return link;
        };

        /// <summary>
        /// Permissions links
        /// </summary>
        public static Func<string, ExpressionLink> Permissions(this Func<string, ExpressionLink> defaultLinkHandler,
            IGlobalPermissions permissions,
            Func<Permission[], string> getVarFunc = null,
            LinkContext search = null,
            LinkContext filter = null
        )
        {
            // search supplies the exact token that marks permissions; filter supplies the token
            // stored in the resulting link.
            search = search ?? Runtime;
            filter = filter ?? Runtime;
            // With no permissions object or no global permissions, no layer is added.
            if (permissions == null || permissions.GlobalPermissions.Count == 0)
            {
                return defaultLinkHandler;
            }
            return filterValue =>
            {
                // Permissions have no per-item lookup: only a token equal, with ordinal
                // case-sensitive string comparison, to the search context's permissions prefix
                // matches.
                if (filterValue != search.GetPrefix(LinkType.Permissions))
                {
                    return defaultLinkHandler(filterValue);
                }
                // The link carries all global permissions and the optional function that turns a
                // permission set into a variable expression.
                return permissions.GetPermissionsLink(getVarFunc, filter);
            };
        }

        /// <summary>
        /// Accepts the permissions marker in both the Json and the Runtime format, and always
        /// writes links in the filter format.
        /// </summary>
        public static Func<string, ExpressionLink> PermissionsJsonOrRuntime(this Func<string, ExpressionLink> defaultLinkHandler,
            IGlobalPermissions permissions,
            Func<Permission[], string> getVarFunc = null,
            LinkContext filter = null
        ) => defaultLinkHandler
            .Permissions(permissions, getVarFunc, Json, filter = filter ?? Runtime)
            .Permissions(permissions, getVarFunc, Runtime, filter);

        /// <summary>
        /// Global contexts links
        /// </summary>
        public static Func<string, ExpressionLink> GlobalContexts(this Func<string, ExpressionLink> defaultLinkHandler,
            IEnumerable<IGlobalContext> globalContexts,
            Func<IGlobalContext, IGlobalContextProperty, string> getVarFunc = null,
            LinkContext search = null,
            LinkContext filter = null
        )
        {
            // Only a null sequence skips the layer; an empty sequence still adds one that never
            // matches.
            search = search ?? Runtime;
            filter = filter ?? Runtime;
            if (globalContexts == null)
            {
                return defaultLinkHandler;
            }
            return filterValue =>
            {
                // The flattened property list is rebuilt on every lookup, so globalContexts is
                // enumerated again each time a token is resolved.
                var uniqueProperties = globalContexts.GetGlobalPropertyUniqueMembers();
                // Properties are matched as context and property pairs, so properties with the
                // same name in different contexts stay distinct.
                var uniqueProperty = search.ToItem<UniqueIndexedMember<IGlobalContextProperty, IGlobalContext>>(filterValue, uniqueProperties, LinkType.ContextProperty);
                // A miss is recognised by a null Member on the returned value rather than by a
                // null result.
                if (uniqueProperty.Member is null)
                {
                    return defaultLinkHandler(filterValue);
                }
                // The link is written with the filter context and the optional function that
                // builds the variable expression.
                return uniqueProperty.GetGlobalContextLink(getVarFunc, filter);
            };
        }


        /// <summary>
        /// Same pattern as PermissionsJsonOrRuntime: Runtime tokens are tried first, then Json
        /// tokens, both sharing one filter context.
        /// </summary>
        public static Func<string, ExpressionLink> GlobalContextsJsonOrRuntime(this Func<string, ExpressionLink> defaultLinkHandler,
            IEnumerable<IGlobalContext> globalContexts,
            Func<IGlobalContext, IGlobalContextProperty, string> getVarFunc = null,
            LinkContext filter = null) => defaultLinkHandler
            .GlobalContexts(globalContexts, getVarFunc, Json, filter = filter ?? Runtime)
            .GlobalContexts(globalContexts, getVarFunc, Runtime, filter);

        /// <summary>
        /// Returns links table for fields from <see cref="ITypeDefinition.PropertyMembers"/>
        /// </summary>
        public static IEnumerable<TypedExpressionLink> GetPropertyMemberLinks(this ITypeDefinition typeDefinition)
            => typeDefinition?.PropertyMembers.GetPropertyMemberLinks() ?? Array.Empty<TypedExpressionLink>();

        /// <summary>
        /// Returns links table for fields from <see cref="ITypeDefinition.PropertyMembers"/>
        /// </summary>
        public static IEnumerable<TypedExpressionLink> GetPropertyMemberLinks(this IEnumerable<IUniqueTypedMember> members)
            => members.Where(f => f.DataTypeKey != DataTypeGuids.FileLink).OrderBy(f => f.Name).Select(f => f.GetLink());

        /// <summary>
        /// Returns links table for origin fields from <see cref="ITypeDefinition.PropertyMembers"/>
        /// </summary>
        public static IEnumerable<TypedExpressionLink> GetOriginFieldLinks(this ITypeDefinition typeDefinition)
            => typeDefinition.PropertyMembers.Where(f => f.DataTypeKey != DataTypeGuids.FileLink)
                .OrderBy(f => f.Name).Select(f => f.GetOriginLink());


        /// <summary>
        /// Returns <see cref="FieldExpressionLink"/> for <see cref="IUniqueTypedMember"/>
        /// </summary>
        /// <param name="member">Target member for link</param>
        /// <param name="result">Result value that will be binded when linking</param>
        /// <param name="context">Prefix for version of use</param>
        /// <param name="type">Type for version of use</param>
        public static FieldExpressionLink GetLink(this IUniqueTypedMember member, string result = null, LinkContext context = null, LinkType type = LinkType.Field)
            => new FieldExpressionLink(member.ToLink(type, context), result ?? member.Name, member);

        /// <summary>
        /// Returns <see cref="FieldExpressionLink"/> for <see cref="IUniqueTypedMember"/>
        /// </summary>
        /// <param name="member">Target member for link</param>
        /// <param name="result">Result value that will be binded when linking</param>
        /// <param name="context">Prefix for version of use</param>
        public static FieldExpressionLink GetOriginLink(this IUniqueTypedMember member, string result = null, LinkContext context = null)
        {
            // The default result is DataFilterOriginPrefix, a dot and the Name, for example a
            // prefix "origin" and Name "Total" give "origin.Total".
            var link = member.GetLink(
                result ?? Resources.DataFilterOriginPrefix + "." + member.Name,
                context,
                LinkType.OriginField
            );
            // FromOrigin is set after construction, because GetLink builds the same
            // FieldExpressionLink type for plain fields.
            link.FromOrigin = true;
            return link;
        }


        /// <summary>
        /// Returns <see cref="WizardParameterExpressionLink"/> for <see cref="IWizard.Parameters"/>
        /// </summary>
        public static IEnumerable<TypedExpressionLink> GetWizardParametersLinks(this IWizard wizard, INameHandler nameHandler)
            => wizard.Parameters.OrderBy(p => p.Name).Select(p => p.GetWizardParameterLink(nameHandler));

        /// <summary>
        /// Returns <see cref="WizardParameterExpressionLink"/> for <see cref="IWizard.Parameters"/>
        /// </summary>
        public static WizardParameterExpressionLink GetWizardParameterLink(this IWizardParameter parameter, INameHandler nameHandler, string prefix = null, LinkContext context = null)
            => new WizardParameterExpressionLink(parameter.ToLink(LinkType.WizardParameter, context), prefix ?? Resources.DataFilterParametersPrefix, parameter, nameHandler);

        /// <summary>
        /// Returns <see cref="ScreenParameterExpressionLink"/> for <see cref="IScreen.Parameters"/>
        /// </summary>
        public static IEnumerable<TypedExpressionLink> GetScreenParametersLinks(this IScreen screen, INameHandler nameHandler)
            => screen.Parameters.OrderBy(p => p.Name).Select(p => p.GetScreenParameterLink(nameHandler));

        /// <summary>
        /// Returns <see cref="ScreenParameterExpressionLink"/> for <see cref="IScreen.Parameters"/>
        /// </summary>
        public static ScreenParameterExpressionLink GetScreenParameterLink(this IScreenParameter parameter, INameHandler nameHandler, string prefix = null, LinkContext context = null)
            => new ScreenParameterExpressionLink(parameter.ToLink(LinkType.ScreenParameter, context), prefix ?? Resources.DataFilterParametersPrefix, parameter, nameHandler);

        /// <summary>
        /// Returns <see cref="ActionImplementationParameterExpressionLink"/> for <see cref="IActionImplementation.Parameters"/>
        /// </summary>
        public static IEnumerable<TypedExpressionLink> GetActionParametersLinks(this IActionImplementation actionImplementation, Func<IActionImplementationParameter, bool> predicate = null)
        {
            // An optional predicate narrows the parameters before they are sorted by Name and
            // turned into links.
            IEnumerable<IActionImplementationParameter> source = actionImplementation.Parameters;
            if (predicate != null)
            {
                source = source.Where(predicate);

            }
            return source.OrderBy(p => p.Name).Select(p => p.GetActionParameterLink());
        }

        /// <summary>
        /// Returns <see cref="ActionImplementationParameterExpressionLink"/> for <see cref="IActionImplementation.Parameters"/>
        /// </summary>
        public static ActionImplementationParameterExpressionLink GetActionParameterLink(this IActionImplementationParameter parameter,
            string result = null,
            LinkContext context = null
        ) => new ActionImplementationParameterExpressionLink(parameter.ToLink(LinkType.ActionParameter, context), result ?? Resources.DataFilterParametersPrefix + "." + parameter.Name, parameter);

        /// <summary>
        /// Returns <see cref="PermissionsExpressionLink"/> for <see cref="IGlobalPermissions.GlobalPermissions"/>
        /// </summary>
        public static PermissionsExpressionLink GetPermissionsLink(this IGlobalPermissions permissions, Func<Permission[], string> getAuthorizeVarFunc = null,
            LinkContext context = null) => new PermissionsExpressionLink(
                (context ?? Runtime).GetPrefix(LinkType.Permissions),
                "Permissions",
                permissions.GlobalPermissions,
                getAuthorizeVarFunc
            );

        /// <summary>
        /// Returns <see cref="GlobalContextPropertyExpressionLink"/> for properties of <see cref="IGlobalContext"/>
        /// </summary>
        public static IEnumerable<TypedExpressionLink> GetContextLinks(this IEnumerable<IGlobalContext> contexts)
            => contexts.GetGlobalPropertyUniqueMembers().Select(x => x.GetGlobalContextLink());

        /// <summary>
        /// Builds the link for one context and property pair; it is private because the pair type
        /// is produced only by GetGlobalPropertyUniqueMembers.
        /// </summary>
        private static GlobalContextPropertyExpressionLink GetGlobalContextLink(this UniqueIndexedMember<IGlobalContextProperty, IGlobalContext> uniqueMember, Func<IGlobalContext, IGlobalContextProperty, string> getVarFunc = null, LinkContext context = null)
        {
            // The link text is derived from the pair, not from the bare property, so it depends on
            // the prefix given by UniqueWithPrefix.
            var result = uniqueMember.ToLink(LinkType.ContextProperty, context);
            var (state, member) = (uniqueMember.State, uniqueMember.Member);
            // The resolved expression names the context and then the property, for example context
            // "Session" and property "User" give "Session.User".
            var resolve = $@"{state.Name}.{member.Name}";
            return new GlobalContextPropertyExpressionLink(result, resolve, state, member, getVarFunc);
        }

        private static IEnumerable<UniqueIndexedMember<IGlobalContextProperty, IGlobalContext>> GetGlobalPropertyUniqueMembers(this IEnumerable<IGlobalContext> contexts)
        {
            // Flattens all contexts into pairs, calling GetGlobalPropertyUniqueMember once for
            // each property of each context.
            return contexts.SelectMany(c => c.Properties, GetGlobalPropertyUniqueMember);
        }

        private static UniqueIndexedMember<IGlobalContextProperty, IGlobalContext> GetGlobalPropertyUniqueMember(IGlobalContext context, IGlobalContextProperty property)
        {
            // The context's Name plus a dot is passed as the prefix, and the context itself is
            // kept as the pair's State.
            return property.UniqueWithPrefix(context.Name + ".", context);
        }

        /// <summary>
        /// Without a name handler the result is null; otherwise it is prefix plus the handled name,
        /// for example prefix "p." and a handled name "count" give "p.count".
        /// </summary>
        internal static string ResolveResult(this INamedObject namedObject, string prefix, INameHandler nameHandler) => nameHandler == null ? null : (prefix + nameHandler.HandleName(namedObject.Name));

        /// <summary>
        /// A null prefix concatenates as empty, so the result is then the bare CodeName.
        /// </summary>
        internal static string PrefixedCodeName(string resultPrefix, IUniqueTypedMember field) => resultPrefix + field.CodeName;

        /// <summary>
        /// Maps each LinkType to the prefix text of one naming scheme and back; each subclass sets
        /// all eleven prefixes from one leading string.
        /// </summary>
        internal abstract class LinkPrefixes
        {
            protected abstract string Fields { get; }
            protected abstract string OriginFields { get; }
            protected abstract string ActionParameters { get; }
            protected abstract string ScreenParameters { get; }
            protected abstract string WizardParameters { get; }
            protected abstract string EntityKeys { get; }
            protected abstract string CustomProperties { get; }
            protected abstract string PermissionsMarker { get; }
            protected abstract string ContextProperties { get; }
            protected abstract string RegionFields { get; }
            protected abstract string WizardDefaultValues { get; }

            /// <summary>
            /// Every LinkType except None has a prefix; None and any unlisted value throw
            /// ArgumentOutOfRangeException.
            /// </summary>
            internal string Get(LinkType linkType)
            {
                switch (linkType)
                {
                    case LinkType.Field: return Fields;
                    case LinkType.OriginField: return OriginFields;
                    case LinkType.ActionParameter: return ActionParameters;
                    case LinkType.ScreenParameter: return ScreenParameters;
                    case LinkType.WizardParameter: return WizardParameters;
                    case LinkType.Permissions: return PermissionsMarker;
                    case LinkType.ContextProperty: return ContextProperties;
                    case LinkType.RegionField: return RegionFields;
                    case LinkType.WizardDefault: return WizardDefaultValues;
                    case LinkType.EntityKey: return EntityKeys;
                    case LinkType.CustomTypeProperty: return CustomProperties;
                    case LinkType.None:
                    default:
                        throw new ArgumentOutOfRangeException(nameof(linkType), linkType, null);
                }
            }

            /// <summary>
            /// Reverse lookup is case-insensitive and takes the first prefix that matches, so where
            /// two types share a prefix the one checked earlier wins.
            /// </summary>
            internal LinkType Get(string prefixPart)
            {
                bool Equal(string prefix) => prefix.Equals(prefixPart, StringComparison.OrdinalIgnoreCase);

                // Null, empty and unknown text all map to None instead of throwing, unlike the
                // opposite lookup.
                if (prefixPart == null || prefixPart == "") return LinkType.None;
                else if (Equal(Fields)) return LinkType.Field;
                else if (Equal(OriginFields)) return LinkType.OriginField;
                else if (Equal(ActionParameters)) return LinkType.ActionParameter;
                else if (Equal(ScreenParameters)) return LinkType.ScreenParameter;
                else if (Equal(WizardParameters)) return LinkType.WizardParameter;
                else if (Equal(PermissionsMarker)) return LinkType.Permissions;
                else if (Equal(ContextProperties)) return LinkType.ContextProperty;
                else if (Equal(RegionFields)) return LinkType.RegionField;
                else if (Equal(WizardDefaultValues)) return LinkType.WizardDefault;
                else if (Equal(EntityKeys)) return LinkType.EntityKey;
                else if (Equal(CustomProperties)) return LinkType.CustomTypeProperty;
                else return LinkType.None;
            }
        }

        /// <summary>
        /// In this scheme screen and wizard parameters share the prefix "params", so reading it
        /// back always yields ScreenParameter.
        /// </summary>
        internal sealed class LegacyLinkPrefixes : LinkPrefixes
        {
            public LegacyLinkPrefixes(string prefix)
            {
                // Each prefix is the leading string plus a fixed word, for example "$" gives
                // "$fields".
                Fields = prefix + "fields";
                OriginFields = prefix + "originfields";
                ActionParameters = prefix + "action_args";
                ScreenParameters = prefix + "params";
                WizardParameters = prefix + "params";
                EntityKeys = prefix + "key_field";
                CustomProperties = prefix + "custom_field";
                PermissionsMarker = prefix + "permiss_marker";
                ContextProperties = prefix + "context";
                RegionFields = prefix + "region";
                WizardDefaultValues = prefix + "default";
            }
            protected override string Fields { get; }
            protected override string OriginFields { get; }
            protected override string ActionParameters { get; }
            protected override string ScreenParameters { get; }
            protected override string WizardParameters { get; }
            protected override string EntityKeys { get; }
            protected override string CustomProperties { get; }
            protected override string PermissionsMarker { get; }
            protected override string ContextProperties { get; }
            protected override string RegionFields { get; }
            protected override string WizardDefaultValues { get; }
        }


        /// <summary>
        /// Names every type with its own word, so each prefix maps back to exactly one LinkType.
        /// </summary>
        internal sealed class JsonLinkPrefixes : LinkPrefixes
        {
            public JsonLinkPrefixes(string prefix)
            {
                Fields = prefix + "field";
                OriginFields = prefix + "origin_field";
                ActionParameters = prefix + "action_param";
                ScreenParameters = prefix + "screen_param";
                WizardParameters = prefix + "wizard_param";
                EntityKeys = prefix + "key_field";
                CustomProperties = prefix + "custom_field";
                PermissionsMarker = prefix + "permissions";
                ContextProperties = prefix + "context";
                RegionFields = prefix + "region_field";
                WizardDefaultValues = prefix + "field_default";
            }
            protected override string Fields { get; }
            protected override string OriginFields { get; }
            protected override string ActionParameters { get; }
            protected override string ScreenParameters { get; }
            protected override string WizardParameters { get; }
            protected override string EntityKeys { get; }
            protected override string CustomProperties { get; }
            protected override string PermissionsMarker { get; }
            protected override string ContextProperties { get; }
            protected override string RegionFields { get; }
            protected override string WizardDefaultValues { get; }
        }

        /// <summary>
        /// Uses one or two letter codes, for example a leading "#" would give "#f" for fields and
        /// "#p" for permissions; the whole prefix is compared, so "#p" and "#sp" do not clash.
        /// </summary>
        internal sealed class ShortLinkPrefixes : LinkPrefixes
        {
            public ShortLinkPrefixes(string prefix)
            {
                Fields = prefix + "f";
                OriginFields = prefix + "of";
                ActionParameters = prefix + "ap";
                ScreenParameters = prefix + "sp";
                WizardParameters = prefix + "wp";
                EntityKeys = prefix + "kf";
                CustomProperties = prefix + "cf";
                PermissionsMarker = prefix + "p";
                ContextProperties = prefix + "c";
                RegionFields = prefix + "r";
                WizardDefaultValues = prefix + "d";
            }
            protected override string Fields { get; }
            protected override string OriginFields { get; }
            protected override string ActionParameters { get; }
            protected override string ScreenParameters { get; }
            protected override string WizardParameters { get; }
            protected override string EntityKeys { get; }
            protected override string CustomProperties { get; }
            protected override string PermissionsMarker { get; }
            protected override string ContextProperties { get; }
            protected override string RegionFields { get; }
            protected override string WizardDefaultValues { get; }
        }

        /// <summary>
        /// A new bracket context is created on every access, using the UniqueIndx index type and
        /// the legacy prefixes led by "$".
        /// </summary>
        public static LinkContext Runtime => new LinkContextBrackets(UniqueIndexType.UniqueIndx, new LegacyLinkPrefixes("$"));
        /// <summary>
        /// A new Json context is created on every access; it is used only by the JsonOrRuntime
        /// helpers.
        /// </summary>
        public static LinkContext Json => new LinkContextJson();


    }
}
