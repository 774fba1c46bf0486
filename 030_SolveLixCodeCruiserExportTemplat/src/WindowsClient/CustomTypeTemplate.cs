/*
 * Builds the C# source of a serializable class named after `Context.ClassName` that derives from
 * `CodeBehind.CodeBehind` plus that same name. The emitted class has a public parameterless
 * constructor, a protected copy constructor, and a `Clone` override built on the copy constructor.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient
{
    using System; 
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates; 
    using SolveLix.CodeCruiser.Export.Data.Types; 
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CustomTypeTemplate : BaseTransformation<WinClientCustomTypeExport>
    {
        public override string TransformText()
        {
 
PrintUsings("System");

            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write("\r\n{\r\n    [Serializable]\r\n    public class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            // The base type name is the class name appended to "CodeBehind.CodeBehind". For
            // example, "Money" derives from "CodeBehind.CodeBehindMoney".
            this.Write(" : CodeBehind.CodeBehind");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("\r\n    {\r\n        public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("()\r\n        {\r\n        }\r\n\r\n        protected ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("(");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            // The copy constructor only forwards `origin` to the base, so any copying of state
            // happens in the base class.
            this.Write(" origin)\r\n            :base(origin)\r\n        {\r\n        }\r\n\r\n        public overri" +
                    "de ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            // `Clone` returns the derived type by calling the copy constructor on itself.
            this.Write(" Clone()\r\n        {\r\n            return new ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("(this);\r\n        }     \r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
