/*
 * Describes a method and its parameters for code generation. SignatureBase holds the shared name
 * and description. MethodSignature adds a return type and a parameter list, and renders them
 * either as a comma-separated name list or as typed declarations. The generic subclass attaches
 * arbitrary data and clones through protected copy constructors, which copy the parameter array
 * itself but share the parameter objects.
 */
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Common
{
    public class MethodSignature : SignatureBase
    {
        public MethodSignature()
        {
            // New signatures start with a void return type; Parameters stays null until assigned,
            // so it must be set before rendering or copying.
            ReturnDataType = DataTypeExtensions.GetRawHandle(DataTypeGuids.Void, false, false);
        }

        protected MethodSignature(MethodSignature origin) : base(origin)
        {
            ReturnDataType = origin.ReturnDataType;
            // ToArray gives the copy its own array, so replacing entries in one signature does not
            // change the other, while the parameter objects themselves are shared.
            Parameters = origin.Parameters.ToArray();
        }

        /// <summary>
        /// Uses invariant-culture lower casing, so Name "GetOrders" gives "getorders"; a null Name
        /// throws here.
        /// </summary>
        public string RouteName { get => this.Name.ToLowerInvariant(); }

        public DataTypeHandle ReturnDataType { get; set; }

        public MethodSignatureParameter[] Parameters { get; set; }

        public string GetParameters()
        {
            return string.Join(", ", Parameters.Select(p => p.Name));
        }

        public string GetSignatureParameters(IExportDataTypeManager typesManager)
        {
            return string.Join(", ", Parameters.Select(p => GetSignatureParameter(typesManager, p)));
        }

        private static string GetSignatureParameter(IExportDataTypeManager typesManager, MethodSignatureParameter p)
        {
            // A non-empty ForceDataTypeCodeName overrides the type manager's name. Attribute is
            // joined with no separator, so Attribute "ref ", type "int" and name "count" give "ref
            // int count".
            var dataType = p.HasForceDataTypeCodeName ? p.ForceDataTypeCodeName : typesManager.GetTypeCodeName(p.DataType);
            return $"{p.Attribute}{dataType} {p.Name}";
        }
    }

    public sealed class MethodSignature<T> : MethodSignature
    {
        public MethodSignature()
        {
        }

        private MethodSignature(MethodSignature<T> origin) : base(origin)
        {
            Data = origin.Data;
        }

        public T Data { get; set; }

        /// <summary>
        /// Copies name, description, return type, the parameter array and Data; Data is only
        /// assigned, so a reference-type value is shared.
        /// </summary>
        public MethodSignature<T> Clone()
        {
            return new MethodSignature<T>(this);
        }
    }

    public sealed class MethodSignatureParameter : SignatureBase
    {
        public object Data { get; set; }

        public string Attribute { get; set; }

        public DataTypeHandle DataType { get; set; }

        public ActionParameterUsingType UsingType { get; set; }

        public bool HasForceDataTypeCodeName => !string.IsNullOrEmpty(ForceDataTypeCodeName);

        public string ForceDataTypeCodeName { get; set; }
    }

    public abstract class SignatureBase
    {
        private string _description;

        protected SignatureBase()
        {
        }

        protected SignatureBase(SignatureBase origin)
        {
            Name = origin.Name;
            _description = origin._description;
        }

        public string Name { get; set; }

        public string Description
        {
            // The getter never yields null, because an unset description reads as empty; the copy
            // constructor copies the raw field instead.
            get => _description ?? string.Empty;
            set => _description = value;
        }
    }
}
