/*
 * Generates a small sealed, serializable entity class that derives from a CodeBehind base class
 * named after itself. The emitted class has a public parameterless constructor, a private copy
 * constructor that hands the source object to the base constructor, and a Clone override that
 * calls that copy constructor. The text is written to GenerationEnvironment after a using for
 * System and is returned once the namespace is closed.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel
{
    using SolveLix.CodeCruiser.Data;
    using SolveLix.CodeCruiser.Data.DataObjects;
    using SolveLix.CodeCruiser.Data.Actions;
    using SolveLix.CodeCruiser.Export.Data.Common;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Domain;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Domain;
    using SolveLix.CodeCruiser.Export.Data.WinClient.DomainModel;
    using GEN = SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.DomainModel;


    /// <inheritdoc />
    /// Class to produce the template output
    #line 6 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectTemplate.tt"
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ObjectTemplate : BaseTransformation<BusinessEntityExport>
    {

#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            // Only System is imported. The emitted class uses SerializableAttribute from it.
            this.PrintUsings("System");

            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
#line 10 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectTemplate.tt"
            // The inheritdoc comment on the emitted class takes its documentation from the
            // CodeBehind base class.
            this.Write("\r\n{\r\n    /// <inheritdoc />\r\n    [Serializable]\r\n    public sealed class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            // The base class name is formed by appending ClassName to CodeBehind.CodeBehind.
            // Example: ClassName Customer gives public sealed class Customer :
            // CodeBehind.CodeBehindCustomer.
            this.Write(" : CodeBehind.CodeBehind");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
#line 15 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectTemplate.tt"
            this.Write("\r\n    {\r\n        public ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
#line 17 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectTemplate.tt"
            // The parameterless constructor is empty, so all default initialisation is left to the
            // base class.
            this.Write("()\r\n        {\r\n        }\r\n\r\n        private ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write("(");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
#line 21 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectTemplate.tt"
            // The copy constructor is private, so outside code gets copies only through Clone. The
            // base(origin) call means the base class must have a constructor that accepts the
            // source object.
            this.Write(" origin)\r\n            :base(origin)\r\n        {\r\n        }\r\n\r\n        public override ");
            // For the override to compile, the base class must declare a virtual or abstract Clone
            // whose return type the emitted ClassName satisfies.
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
#line 25 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectTemplate.tt"
            this.Write(" Clone()\r\n        {\r\n            return new ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
#line 27 "E:\Projects\CodeCruiser\DEV\SolveLix.CodeCruiser.Plugins\SolveLix.CodeCruiser.Export.Templates\Transformation\WindowsClient\DomainModel\ObjectTemplate.tt"
            // Clone returns a new instance built from this through the private constructor. The
            // text then closes the class and namespace without a trailing line break.
            this.Write("(this);\r\n        }     \r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
    #line default
    #line hidden
}
