namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess
{
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Contracts.Objects;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;

    /// <inheritdoc />
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class EntityRepositoryInterfaceTemplate : BaseTransformation<EntityRepositoryInterfaceExport>
	{
        /// <inheritdoc />
        public override string TransformText()
        {

            this.PrintUsings(new string[] { "System", "BusinessFramework.WebAPI.Contracts.Data", "BusinessFramework.WebAPI.Contracts.Data.External" });

            string entityUsing = string.Format(this.Context.Usings.Entities ?? "{0}.WebAPI.Contracts.DataObjects", this.Context.NamespacePrefix);
            string dataObjectResultType = $"global::{entityUsing}.{this.ScriptObject.Data.CodeName}";
            string repositoryKind = this.ScriptObject.Data.Type != SysObjectType.Query
                ? (this.ScriptObject.Data.IsExternalSource ? "ExternalSource" : "Entity")
                : "Query";
            string interfaceName = "I" + (this.ScriptObject.Data.Data.HasClassicId ? "Classic" : string.Empty) + repositoryKind + "Repository";
            
            #line default
            #line hidden
            this.Write("namespace ");
            
            #line 22 "EntityRepositoryInterfaceTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            this.Write(";\r\n\r\n/// <summary>\r\n/// Repository for  <see cref=\"");
            
            #line 25 "EntityRepositoryInterfaceTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(dataObjectResultType));
            this.Write("\"/> entity\r\n/// </summary>\r\n[ResolveDependency]\r\npublic interface ");
            
            #line 27 "EntityRepositoryInterfaceTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            this.Write(" : ");
            
            #line 27 "EntityRepositoryInterfaceTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(interfaceName));
            this.Write("<");
            
            #line 27 "EntityRepositoryInterfaceTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(dataObjectResultType));
            this.Write(", ");
            
            #line 27 "EntityRepositoryInterfaceTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Data.GetKeyType(((ITransformationExpressionContext)this.Context).TypesManager)));
            this.Write(">\r\n{\r\n}");
            return this.GenerationEnvironment.ToString();
        }
	}
}
