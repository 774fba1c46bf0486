/*
 * Models a screen: display text, export and image settings, a parameter list and block relations,
 * both held in plain lists behind lazily created AdvList wrappers. Each parameter added through
 * Parameters is stamped by a callback with an index from a per-screen counter that only grows.
 * JSON goes through internal properties with short names. The custom hooks walk the screen tree,
 * then the block relations, then the action tree, giving each walk a fresh set of visited items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Serialization;
using SolveLix.Common;
using SolveLix.Common.Collections;
using SolveLix.Data.Contracts.Serialization;

namespace SolveLix.CodeCruiser.Data.Screens
{
    [Serializable]
    public sealed class Screen : ScreenContentContainerItem, IScreen, IDisplayedObject, ICustomJsonSerializable<Module>
    {
        private string _displayName;
        private string _description;
        private bool _excludeFromExport;
        /// <summary>
        /// Holds the last issued parameter index, and 0 before any has been issued.
        /// </summary>
        private int _nextParametersUniqueIndex;
        private ResImagePackLink _imageLink;
        private List<ScreenBlockRelation> _blockRelations;
        [NonSerialized]
        private AdvList<ScreenBlockRelation> _blockRelationsList;
        private List<ScreenParameter> _parameters;
        [NonSerialized]
        private AdvList<ScreenParameter> _parametersList;

        /// <summary>
        /// Parameterless constructor for JSON deserializer.
        /// </summary>
        [JsonConstructor]
        public Screen() {}

        /// <summary>
        /// The description, export-exclusion and hidden flags are copied along with the display
        /// name. The parameter counter is copied so new parameters in the clone keep
        /// numbering after the origin's.
        /// </summary>
        private Screen(Screen origin, ICloneContext context) : base(origin, context)
        {
            _displayName = origin._displayName;
            _description = origin._description;
            _excludeFromExport = origin._excludeFromExport;
            Hidden = origin.Hidden;
            _nextParametersUniqueIndex = origin._nextParametersUniqueIndex;
            _imageLink = origin._imageLink;
            // A null list in the origin stays null, and the lazy getters create it when first
            // needed.
            if (origin._blockRelations != null)
                _blockRelations = origin._blockRelations.Select(relation => relation.Clone(context)).ToList();
            if (origin._parameters != null)
                _parameters = origin._parameters.Select(p => p.Clone()).ToList();
        }

        #region Serialization, Deserialization

        /// <summary>
        /// Written as "title". The setter goes through DisplayName, so HandleBeforeSetDisplayName
        /// applies on read.
        /// </summary>
        [JsonPropertyName("title")]
        [JsonInclude]
        internal string DisplayNameForSerialization
        {
            get { return this.GetDisplayNameSerializationValue(); }
            set { DisplayName = value; }
        }

        [JsonPropertyName("desc")]
        [JsonInclude]
        internal string DescriptionForSerialization
        {
            get { return this.GetDescriptionSerializationValue(); }
            // Unlike the title, the description is stored directly without a handler.
            set { _description = value; }
        }

        /// <summary>
        /// For screens, this property shows whether this screen should be displayed in Code Cruiser.
        /// </summary>
        public bool Hidden { get; set; }

        [JsonPropertyName("img")]
        public ResImagePackLink ImageLink
        {
            get { return _imageLink; }
            set { _imageLink = value; }
        }

        [JsonPropertyName("exclude")]
        public bool ExcludeFromExport
        {
            get { return _excludeFromExport; }
            set { _excludeFromExport = value; }
        }

        /// <summary>
        /// The getter passes the backing list through NullIfEmpty. The setter adds to the existing
        /// Parameters list instead of replacing the field.
        /// </summary>
        [JsonPropertyOrder(20)]
        [JsonPropertyName("params")]
        [ListAsObjectJsonConverter(typeof(ScreenParameter))]
        [JsonInclude]
        internal List<ScreenParameter> ParametersForSerialization
        {
            get { return _parameters.NullIfEmpty(); }
            set { Parameters.AddRange(value); }
        }

        [JsonPropertyOrder(20)]
        [JsonPropertyName("relations")]
        [ListAsObjectJsonConverter(typeof(ScreenBlockRelation))]
        [JsonInclude]
        internal List<ScreenBlockRelation> RelationsForSerialization
        {
            get { return _blockRelations.NullIfEmpty(); }
            // Goes through BlockRelations, so the backing list and its wrapper are created first
            // if needed.
            set { BlockRelations.AddRange(value); }
        }
        #endregion

        [JsonIgnore]
        public AdvList<ScreenBlockRelation> BlockRelations
        {
            get
            {
                // Creates the backing list when it is null and wraps it once, caching the wrapper
                // for later calls.
                return _blockRelationsList ??
                       (_blockRelationsList =
                           new AdvList<ScreenBlockRelation>(_blockRelations ?? (_blockRelations = new List<ScreenBlockRelation>())));
            }
        }

        [JsonIgnore]
        public AdvList<ScreenParameter> Parameters
        {
            get
            {
                return _parametersList ??
                       (_parametersList =
                           new AdvList<ScreenParameter>(
                               _parameters ?? (_parameters = new List<ScreenParameter>()), AddNewParameter)
                       );
            }
        }

        /// <summary>
        /// Stamps the parameter with the next index and returns true to accept it.
        /// </summary>
        private bool AddNewParameter(ScreenParameter wizardParameter)
        {
            wizardParameter.UniqueIndex = NextUniqueParameterIndex();
            return true;
        }
        IReadOnlyCollection<IScreenParameter> IScreen.Parameters => Parameters;

        /// <summary>
        /// Pre-increment: with the counter at 0, the first parameter gets 1 and the counter becomes
        /// 1. Indexes aren't reused after a removal.
        /// </summary>
        int NextUniqueParameterIndex() => ++_nextParametersUniqueIndex;
        
        /// <summary>
        /// For example, a CodeName of "Login" gives "LoginParameters".
        /// </summary>
        [JsonIgnore]
        public string ParametersCodeName { get { return CodeName + "Parameters"; } }
        [JsonIgnore]
        public bool HasParameters { get { return Parameters.Count != 0; } }

        [JsonIgnore]
        public string DisplayName
        {
            // A null, empty or whitespace-only name falls back to Name. For example, "  " returns
            // Name.
            get { return string.IsNullOrWhiteSpace(_displayName) ? Name : _displayName; }
            set { _displayName = this.HandleBeforeSetDisplayName(value); }
        }
        [JsonIgnore]
        public string Description
        {
            get { return _description; }
            set { _description = value; }
        }

        #region Overrides of ScreenItem

        [JsonIgnore]
        public override ScreenItemType Type { get { return ScreenItemType.Screen; } }

        public override IScreenItem Clone(ICloneContext cloneContext)
        {
            return new Screen(this, cloneContext);
        }
        #endregion

        #region IClonable<Screen>

        public new Screen Clone()
        {
            // Uses a fresh CloneContext, so this copy shares no clone state with other clone
            // calls.
            return (Screen)this.Clone(new CloneContext());
        }
        #endregion

        #region IScreenItem


        /// <summary>
        /// Returns the screen's parameter definitions
        /// </summary>
        /// <returns></returns>
        public IReadOnlyCollection<ExpressionLink> GetLeftMembers()
        {
            // Materialized with ToList, while GetRightLinks returns the same links as a lazy
            // sequence.
            return Links.GetScreenParametersLinks(this, WinClientNameHandler.Instance).ToList();
        }
        public IEnumerable<TypedExpressionLink> GetRightLinks()
        {
            return Links.GetScreenParametersLinks(this, WinClientNameHandler.Instance);
        }

        #endregion

        #region Implementation of IFilerSetSerializationContext

        internal Func<string, ExpressionLink> GetFilterSetSerializationContext_RightOperandLinkHandler(LinkContext search, LinkContext filter)
        {
            // The right-operand and left-operand handlers make the same call, both resolving
            // against this screen's parameters.
            return Links.ScreenParameters(this, null, null, search, filter);
        }
        internal Func<string, ExpressionLink> GetFilterSetSerializationContext_LeftOperandHandler(LinkContext search, LinkContext filter)
        {
            return Links.ScreenParameters(this, null, null, search, filter);
        }
        #endregion
        #region Implementation of ICustomJsonSerializable<Module>

        void ICustomJsonSerializable<Module>.BeforeJsonSerialization(Module context)
        {
            // A single context wraps this screen and the module and is shared by every step below.
            var screenContext = new ScreenJsonSerializationContext(this, context);

            // Runs in a fixed order: the screen tree, then each block relation that takes part in
            // custom serialization, then the action tree.
            BeforeJsonSerializationScreenTree(screenContext, new HashSet<ScreenItem>());
            foreach (var blockRelation in BlockRelations.OfType<ICustomJsonSerializable<ScreenJsonSerializationContext>>())
                blockRelation.BeforeJsonSerialization(screenContext);
            BeforeJsonSerializationActionTree(screenContext, new HashSet<ScreenItem>());
        }

        void ICustomJsonSerializable<Module>.AfterJsonDeserialization(Module context, JsonSerializerOptions options)
        {
            var screenContext = new ScreenJsonSerializationContext(this, context);

            // Follows the same order as serialization, and passes the serializer options to every
            // step.
            AfterJsonDeserializationScreenTree(screenContext, options, new HashSet<ScreenItem>());
            foreach (var blockRelation in BlockRelations.OfType<ICustomJsonSerializable<ScreenJsonSerializationContext>>())
                blockRelation.AfterJsonDeserialization(screenContext, options);
            AfterJsonDeserializationActionTree(screenContext, options, new HashSet<ScreenItem>());
        }

        void ICustomJsonSerializable<Module>.CleanUp()
        {
            // Cleans up in the same order as the other hooks, with no context needed.
            CleanUpScreenTree(new HashSet<ScreenItem>());
            foreach (var blockRelation in BlockRelations.OfType<ICustomJsonSerializable<ScreenJsonSerializationContext>>())
                blockRelation.CleanUp();
            CleanUpActionTree(new HashSet<ScreenItem>());
        }
        #endregion
    }
}
