/*
 * Models a query field whose value comes from an expression rather than a stored column, carrying
 * its data type as a handle set directly on the field. Type lookups, the key guid and formatting
 * all use that handle, so the manager passed to GetDataType is not consulted.
 */
using System;
using System.Text.Json.Serialization;
using SolveLix.CodeCruiser.Data.Common;
using SolveLix.CodeCruiser.Data.Contracts.Expressions;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Data.DataQueries
{
    /// <summary>
    /// Query field computed from an expression, with a declared data type.
    /// </summary>
    [Serializable]
    public sealed class ComputedDataQueryProperty : DataQueryProperty
    {
        private DataTypeHandle _dataType;

        [JsonConstructor]
        public ComputedDataQueryProperty()
        {
        }

        /// <summary>
        /// Clones copy the expression, its type and the handle.
        /// </summary>
        private ComputedDataQueryProperty(ComputedDataQueryProperty origin) : base(origin)
        {
            Expression = origin.Expression;
            ExpressionType = origin.ExpressionType;
            _dataType = origin._dataType;
        }

        /// <summary>
        /// "expr" is written even when null, overriding any ignore condition set on the serializer.
        /// </summary>
        [JsonPropertyName("expr")]
        [JsonIgnore(Condition = JsonIgnoreCondition.Never)]
        public string Expression { get; set; }

        [JsonPropertyName("exprType")]
        public ExpressionType ExpressionType { get; set; }

        /// <summary>
        /// The handle is read and written as "datatype"; SetDataType is the public way to change
        /// it.
        /// </summary>
        [JsonPropertyName("datatype")]
        [JsonInclude]
        internal DataTypeHandle DataTypeForSerialization
        {
            get => _dataType;
            set => _dataType = value;
        }

        [JsonIgnore]
        public override Guid DataTypeKey => _dataType.Guid;

        public void SetDataType(DataTypeHandle dataType) => _dataType = dataType;

        public override DataTypeHandle GetDataType(IDataTypeManager manager) => _dataType;

        protected override IValueFormatting GetFormatInternal(IValueFormattingManager manager) => manager.GetFormat(_dataType);

        public override EntityField Clone() => new ComputedDataQueryProperty(this);
    }
}
