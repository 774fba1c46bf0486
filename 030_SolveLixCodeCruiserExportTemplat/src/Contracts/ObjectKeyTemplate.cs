namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Contracts
{
    using System;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Contracts.Common;
    using SolveLix.CodeCruiser.Export.Data.Domain;
    using SolveLix.Common;

    using SolveLix.CodeCruiser.Export.Data.Contracts;
    using System.CodeDom.Compiler;

    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ObjectKeyTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Domain.ObjectKeyExport>
    {
        public override string TransformText()
        {
            this.PrintUsings(new string[] {
            "System.ComponentModel",
            "BusinessFramework.Contracts",
            "BusinessFramework.Contracts.Utils"});
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write(";\r\n\r\n[Serializable]\r\n[TypeConverter(typeof (JsonUriConverter<");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("Data>))]\r\npublic struct ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" : IEquatable<");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(">, IJsonUri\r\n{\r\n    /// <summary>\r\n    ///     Initializes a new instance of the <see cr" +
                    "ef=\"T:System.Object\" /> class.\r\n    /// </summary>\r\n    public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("(");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", this.ScriptObject.Fields.Select(f => TypesManager.GetTypeCodeName(f) + " " + f.CodeName.ToCamelCase()))));
            this.Write(")\r\n        : this()\r\n    {\r\n");
            foreach(var item in this.ScriptObject.Fields) {
            this.Write("        this.");
            this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName.ToCamelCase()));
            this.Write(";        \r\n");
            }
            this.Write("    }\r\n\r\n");
            foreach(var item in this.ScriptObject.Fields) {
            this.Write("    public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.TypesManager.GetTypeCodeName(item)));
            this.Write(" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
            this.Write(" { get; private set; }\r\n");
            }
            this.Write("\r\n    /// <summary>\r\n    ///     Indicates whether the current object is equal to anoth" +
                    "er object of the same type.\r\n    /// </summary>\r\n    /// <returns>\r\n    ///     tr" +
                    "ue if the current object is equal to the <paramref name=\"other\" /> parameter; oth" +
                    "erwise, false.\r\n    /// </returns>\r\n    /// <param name=\"other\">An object to comp" +
                    "are with this object.</param>\r\n    public bool Equals(");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" other)\r\n    {\r\n        return ");
            this.Write(this.ToStringHelper.ToStringWithCulture( string.Join(" && ", this.ScriptObject.Fields.Select(f => string.Format("Equals({0}, other.{0})", f.CodeName)))));
            this.Write(";\r\n    }\r\n    /// <summary>\r\n    ///     Indicates whether this instance and a s" +
                    "pecified object are equal.\r\n    /// </summary>\r\n    /// <returns>\r\n    ///     true i" +
                    "f <paramref name=\"obj\" /> and this instance are the same type and represent the s" +
                    "ame value; otherwise, false.\r\n    /// </returns>\r\n    /// <param name=\"obj\">Another" +
                    " object to compare to. </param>\r\n    public override bool Equals(object obj)\r\n    {" +
                    "\r\n        if (ReferenceEquals(null, obj))\r\n        {\r\n            return false;" +
                    "\r\n        }\r\n        return obj is ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" && Equals((");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(") obj);\r\n    }\r\n    /// <summary>\r\n    ///     Returns the hash code for this inst" +
                    "ance.\r\n    /// </summary>\r\n    /// <returns>\r\n    ///     A 32-bit signed integer that" +
                    " is the hash code for this instance.\r\n    /// </returns>\r\n    public override int G" +
                    "etHashCode()\r\n    {\r\n        unchecked\r\n        {\r\n            var hashCode = 0;\r\n");
            foreach (var item in this.ScriptObject.Fields) {
                var td = this.TypesManager.Manager.GetDataTypeDescriptor(item);
                if(td == null || td.Handle.IsNullable || td.Handle.IsCollection) {
            this.Write("            hashCode = (hashCode*397) ^ (");
            this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
            this.Write(" != null ? ");
            this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
            this.Write(".GetHashCode() : 0);\r\n");
                } else {
            this.Write("            hashCode = (hashCode*397) ^ ");
            this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
            this.Write(".GetHashCode();\r\n");
                }
            }
            this.Write("            return hashCode;\r\n        }\r\n    }\r\n\r\n    public static bool operat" +
                    "or ==(");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" left, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" right)\r\n    {\r\n        return Equals(left, right);\r\n    }\r\n    public static b" +
                    "ool operator !=(");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" left, ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" right)\r\n    {\r\n        return !Equals(left, right);\r\n    }\r\n\r\n    /// <summa" +
                    "ry>\r\n    ///     Returns the fully qualified type name of this instance.\r\n    /// </" +
                    "summary>\r\n    /// <returns>\r\n    ///     A <see cref=\"T:System.String\" /> containing" +
                    " a fully qualified type name.\r\n    /// </returns>\r\n    public override string ToSt" +
                    "ring()\r\n    {\r\n        return string.Format(\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", this.ScriptObject.Fields.Select((f, i) => f.CodeName + ":{" + i + "}"))));
            this.Write("\", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", this.ScriptObject.Fields.Select(f => f.CodeName))));
            this.Write(");\r\n    }\r\n\r\n    /// <summary>\r\n    ///     Serialization data\r\n    /// </summ" +
                    "ary>\r\n    object IJsonUri.Data\r\n    {\r\n        get { return new ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("Data(");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", this.ScriptObject.Fields.Select(f => f.CodeName))));
            this.Write("); }\r\n    }\r\n}\r\n\r\n[Serializable]\r\npublic struct ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("Data : IConvertable<");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(">\r\n{\r\n    public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("Data(");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", this.ScriptObject.Fields.Select(f => TypesManager.GetTypeCodeName(f) + " " + f.CodeName.ToCamelCase()))));
            this.Write(")\r\n        : this()\r\n    {\r\n");
            foreach(var item in this.ScriptObject.Fields) {
            this.Write("        ");
            this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
            this.Write(" = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName.ToCamelCase()));
            this.Write(";        \r\n");
            }
            this.Write("    }\r\n\r\n");
            foreach(var item in this.ScriptObject.Fields) {
            this.Write("    public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.TypesManager.GetTypeCodeName(item)));
            this.Write(" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
            this.Write(" { get; private set; }\r\n");
            }
            this.Write("\r\n    public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" Convert()\r\n    {\r\n        return new ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("(");
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", this.ScriptObject.Fields.Select(f => f.CodeName))));
            this.Write(");\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
