using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.DataObjects;
using SolveLix.CodeCruiser.Data.Contracts.Objects;

namespace SolveLix.CodeCruiser.Data.DataObjects
{
    /// <summary>
    /// Field of a data object; its kind is written as "type" (left out for plain fields) and
    /// decides the class it is read into.
    /// </summary>
    [Serializable]
    public abstract class DataObjectProperty : EntityField, IDataObjectProperty
    {
        protected DataObjectProperty()
        {
        }

        protected DataObjectProperty(DataObjectProperty origin) : base(origin)
        {
        }

        [JsonIgnore]
        public abstract DataObjectPropertyType Type { get; }

        /// <summary>
        /// Plain fields name their kind through ISysObject; link fields override this.
        /// </summary>
        [JsonIgnore]
        public override SysObjectType SysObjectType => ((ISysObject)this).Type;

        [JsonPropertyName("type")]
        [JsonPropertyOrder(-3)]
        [JsonInclude]
        [JsonIgnore(Condition = JsonIgnoreCondition.WhenWritingDefault)]
        internal DataObjectPropertyType TypeForSerialization
        {
            get => Type;
            set { }
        }
    }
}
