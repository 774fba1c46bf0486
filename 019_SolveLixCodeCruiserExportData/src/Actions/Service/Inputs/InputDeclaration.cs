/*
 * Holds one converted input. The value text stays private and is read through GetValue, which can
 * switch to a prefixed form. The link details are set after construction by the converter.
 */
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs
{
    public class InputDeclaration
    {
        private readonly InputDeclarationValue _value;

        public InputDeclaration(string name, DataTypeHandle dataType, int parameterOrder, InputDeclarationValue value, LinkType type, InputValueType inputValueType)
        {
            Name = name;
            DataType = dataType;
            ParameterOrder = parameterOrder;
            _value = value;
            Type = type;
            InputValueType = inputValueType;
        }

        public string Name { get; }
        public DataTypeHandle DataType { get; set; }
        public int ParameterOrder { get; }

        /// <summary>
        /// When both the prefix and the prefix form are non-empty, the prefix is put in front of
        /// that form, so "item." with "Name" gives "item.Name"; otherwise the plain value is
        /// returned.
        /// </summary>
        public string GetValue(string prefix = null)
        {
            return !string.IsNullOrEmpty(prefix) && !string.IsNullOrEmpty(_value.ValueForUseWithPrefix) ? prefix + _value.ValueForUseWithPrefix : _value.Value;
        }

        public string Condition => _value.Condition;
        public bool HasCondition => _value.HasCondition;

        public LinkType Type { get; set; }
        public InputValueType InputValueType { get; }
        public IGlobalContext LinkedGlobalContext { get; set; }
        public BlockRegion LinkedRegion { get; set; }
        public ActionParameterUsingType Usage { get; set; }
        /// <summary>
        /// Only region links set LinkedRegion, so only they count as depending on context.
        /// </summary>
        public bool DependOnContext => LinkedRegion != null;
        public UsedService UsedService { get; set; }

        public override string ToString()
        {
            return Name + " = " + GetValue();
        }
    }
}
