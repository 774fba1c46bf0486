using System.Linq;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Contracts
{
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Domain;
    
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class DomainObjectEnumTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<DomainObjectEnumExport>
    {
        public override string TransformText()
        {
            Write("namespace ");
            Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            Write("\r\n{\r\n    public enum ");
            Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            Write("\r\n\t{\r\n\t    None = 0,\r\n");
            int i = 1;
            foreach (var objRelName in ScriptObject.ObjNames.OrderBy(s=>s)) { 
                Write("\t    ");
                Write(this.ToStringHelper.ToStringWithCulture(objRelName));
                Write(" = ");
                Write(this.ToStringHelper.ToStringWithCulture(i++));
                Write(",\r\n");
	
             }
            Write("\t}\r\n\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
