using System;
using System.CodeDom.Compiler;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.Linq;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;
using SolveLix.Common;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess
{
    using global::SolveLix.CodeCruiser.Data.DataObjects;
    using global::SolveLix.CodeCruiser.Export.Data.Contracts.Transformation.Data;
    using global::SolveLix.CodeCruiser.Export.Data.Domain;
    using global::SolveLix.CodeCruiser.Export.Templates.Transformation;
    
    
    /// <summary>
    /// Template class for 'Transformations/DataAccess/ApiEntitiesContextTemplate.tt'
    /// </summary>
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ApiEntitiesContextTemplate : BaseTransformation<ApiEntitiesContextExport>
    {
        
        /// <inheritdoc />
        public override string TransformText()
        {
            // declare custom db objects aliases to differentiate from generated
            var entitiesNs = string.Format(Context.Usings.Entities ?? "{0}.WebAPI.Contracts.DataObjects", Context.NamespacePrefix);
            var entiti = new List<string>();
            foreach (var oen in ScriptObject.DataObjects)
            {
                var eName = oen?.CodeName;
                if (string.Equals(eName, "Task")
                    || string.Equals(eName, "Lock")
                    || string.Equals(eName, "Buffer")
                    || string.Equals(eName, "ValueTask")
                    || string.Equals(eName, "Timer")
                    || string.Equals(eName, "Thread"))
                {
                    if (!entiti.Contains(eName))
                    {
                        entiti.Add(eName);
                    }
                }
            }
            entiti.Sort(StringComparer.Ordinal);
            foreach (var eName in entiti)
            {
                this.Write("\r\nglobal using ");
                this.Write(this.ToStringHelper.ToStringWithCulture(eName));
                this.Write(" = global::");
                this.Write(this.ToStringHelper.ToStringWithCulture(entitiesNs));
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(eName));
                this.Write(";\r\n");
            }
            PrintUsings("System.Linq", "BusinessFramework.WebAPI.Contracts.Files");
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write(";\r\n\r\npartial class ApiDbContext\r\n{\r\n    /// <summary>\r\n    /// Set of <see cref=\"FileLink\"/> objects\r\n    /// </summary>\r\n    public IQueryable<FileLink> FileLinks => GetSet<FileLink>();\r\n");
            foreach (var dataObject in ScriptObject.DataObjects)
            {
                this.Write("\r\n    /// <summary>\r\n    /// Set of <see cref=\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(dataObject.CodeName));
                this.Write("\"/> objects\r\n    /// </summary>\r\n    public IQueryable<global::");
                this.Write(this.ToStringHelper.ToStringWithCulture(entitiesNs));
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(dataObject.CodeName));
                this.Write("> ");
                this.Write(this.ToStringHelper.ToStringWithCulture(dataObject.CodeName.Pluralize(true)));
                this.Write(" => GetSet<global::");
                this.Write(this.ToStringHelper.ToStringWithCulture(entitiesNs));
                this.Write(".");
                this.Write(this.ToStringHelper.ToStringWithCulture(dataObject.CodeName));
                this.Write(">();\r\n");
            }
            this.Write("}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
