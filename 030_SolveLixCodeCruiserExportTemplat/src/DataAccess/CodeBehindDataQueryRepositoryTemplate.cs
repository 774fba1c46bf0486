namespace SolveLix.CodeCruiser.Export.Templates.Transformation.DataAccess
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.CodeDom.Compiler;
    using SolveLix.CodeCruiser.Data.Contracts.DataFilter;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Contracts.Expressions;
    using SolveLix.CodeCruiser.Export.Data.Common.Expressions;
    using SolveLix.CodeCruiser.Data.DataQueries;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data;
    using SolveLix.CodeCruiser.Export.Data.Domain.DataAccess;
    using SolveLix.CodeCruiser.Export.Data.Domain;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindDataQueryRepositoryTemplate : BaseTransformation<CodeBehindExport<DataQueryRepositoryExport>>
    {
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            var export = ScriptObject?.Data;
            if (export is null)
            {
                throw new InvalidOperationException("CodeBehindDataQueryRepositoryTemplate has no script object.");
            }

            if (Context is null)
            {
                throw new InvalidOperationException("CodeBehindDataQueryRepositoryTemplate has no transformation context.");
            }

            var primaryEntity = export.Data;
            var query = primaryEntity?.Data;

            var ns = Context.Namespace ?? string.Empty;
            var className = Context.ClassName ?? export.Name;
            var queryCodeName = primaryEntity?.CodeName ?? export.Name ?? "QueryObject";
            var primaryEntityCodeName = export.PrimaryEntityCodeName ?? "object";

            string EscapeMemberName(string memberCodeName) =>
                string.Equals(memberCodeName, queryCodeName, StringComparison.Ordinal) ? memberCodeName + "Value" : memberCodeName;

            var entitiesNamespace = string.Format(Context.Usings?.Entities ?? "{0}.WebAPI.Contracts.DataObjects", Context.NamespacePrefix);
            var primaryQueryType = queryCodeName == "object" ? queryCodeName : $"global::{entitiesNamespace}.{queryCodeName}";
            var primaryEntityType = primaryEntityCodeName == "object" ? primaryEntityCodeName : $"global::{entitiesNamespace}.{primaryEntityCodeName}";
            var keyType = primaryEntity?.GetKeyType(Context.TypesManager) ?? "int";
            var usedServices = (export.GetUsedServices(Context) ?? Array.Empty<UsedService>()).Where(s => s is not null).OrderBy(s => s.VariableName).ToArray();

            var variables = new ExpressionVariablesExport(null, null);
            var filter = export.HasFilter ? SolveLix.CodeCruiser.Export.Data.Common.Expressions.ExpressionExtensions.GetExpression(ExpressionContextFactories.CSharp, query?.Filter, Context, query is not null ? Links.PropertyMemberLinks(query, "o.") : null, null, out variables) : null;
            var applyFilter = export.HasFilter && !string.IsNullOrWhiteSpace(filter);
            
            PrintUsings(
                    "System",
                    "System.Linq",
                    "BusinessFramework.WebAPI.Common.Data",
                    "BusinessFramework.WebAPI.Contracts.Files",
                    "{0}.Contracts",
                    "{0}.WebAPI.Contracts",
                    "{0}.WebAPI.Contracts.Repositories",
                    Context?.Usings?.ServerGlobalContextInterfaces,
                    Context?.Usings?.EnumTypes);
            
            this.Write("\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ns));
            this.Write("\r\n{\r\n    /// <summary>\r\n    /// Repository for <see cref=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(className));
            this.Write("\"/> objects\r\n    /// </summary>\r\n    public abstract class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(className));
            this.Write(" : ");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryEntity != null && primaryEntity.HasClassicId ? "Classic" : string.Empty));
            this.Write("QueryRepository<");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(keyType));
            this.Write(", ");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryEntityType));
            this.Write(", IApiDbContext>\r\n    {\r\n        /// <summary>\r\n        /// Ctor\r\n        /// </summary>\r\n        protected ");
            this.Write(this.ToStringHelper.ToStringWithCulture(className));
            this.Write("(");
            this.PrintConstructorDependencyParameters(usedServices, printTypes: true);
            this.Write(") \r\n\t\t    : base(context)\r\n        {\r\n");
            this.PrintClrConstructorInitDependencies(usedServices, "            ");
            this.Write("        }\r\n\r\n");
            this.PrintClrDependencyProperties(usedServices, "        ", "protected ");
            this.Write("\r\n");
            if (applyFilter)
            {
                this.Write("        /// <summary>\r\n        /// Applying filter to result set\r\n        /// </summary>\r\n        /// <param name=\"source\"></param>\r\n        /// <returns></returns>\r\n\t\tprotected override IQueryable<");
                this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
                this.Write("> ApplyFilter(IQueryable<");
                this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
                this.Write("> source)\r\n        {\r\n");
                this.PushIndent("            ");
                foreach (var item in variables.Permissions)
                {
                    this.WriteLine(Context.Security.ResolveExpression(item, true));
                }

                foreach (var item in variables.GlobalContextProperties)
                {
                    this.WriteLine(Context.GlobalContexts.ResolveExpression(item, true));
                }

                this.PopIndent();
                this.Write("            return source.Where(o => ");
                this.Write(this.ToStringHelper.ToStringWithCulture(filter));
                this.Write(");\r\n        }\r\n");
            }

            var initials = export.GetInitializeExpressionContext(Context);
            var sourceName = initials.SelectManyMode ? "selectManySource" : "source";
            
            if (export.HasSorting)
            {
                this.Write("        /// <summary>\r\n        /// Applying sorting to result set\r\n        /// </summary>\r\n        /// <param name=\"source\"></param>\r\n        /// <returns></returns>\r\n\t\tprotected override IQueryable<");
                this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
                this.Write("> ApplySorting(IQueryable<");
                this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
                this.Write("> source)\r\n        {\r\n            return source");
                this.Write(this.ToStringHelper.ToStringWithCulture(primaryEntity?.GenerateSorting(initials) ?? string.Empty));
                this.Write(";\r\n        }\r\n\r\n");
            }

            this.Write("        /// <summary>\r\n        /// Select <see cref=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(queryCodeName));
            this.Write("\"/> objects from <see cref=\"");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryEntityType));
            this.Write("\"/> objects\r\n        /// </summary>\r\n        /// <param name=\"source\"></param>\r\n        /" +
                    "// <returns></returns>\r\n\t\tprotected override IQueryable<");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
            this.Write("> Set(IQueryable<");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryEntityType));
            this.Write("> source)\r\n        {\r\n");
            if (initials.SelectManyMode)
            {
                this.Write("            var selectManySource = source.Select(o => new {Origin = o})\r\n");
                this.WriteLines(export.GenerateSelectMany(initials).Select(s => $"                .{s}"));
                this.Write("\t\t;\r\n");
            }

            this.Write("            return ");
            this.Write(this.ToStringHelper.ToStringWithCulture(sourceName));
            this.Write(".Select(o => new ");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
            this.Write("\r\n            {\r\n");
            foreach (var p in primaryEntity?.GetAllProperties() ?? new List<DataQueryPropertyExport>())
            {
                this.Write("\t\t\t\t\t");
                this.Write(this.ToStringHelper.ToStringWithCulture(p?.CodeName));
                this.Write(" = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(p?.GetInitializeExpression(initials, Context.TypesManager)));
                this.Write(",\r\n");
            }

            this.Write("  \r\n            });\r\n        }\r\n\r\n");
            if (query is not null && !query.HasClassicId)
            {
                var key = query.Key?.Fields;
                var keyCheck = key is null || !key.Any(p => p is not null) ? "true" : string.Join(" && ", key.Where(p => p is not null).Select(p => $"entity.{EscapeMemberName(p.CodeName)} == key.{p.CodeName}"));
                this.Write("\r\n        /// <inheritdoc />\r\n        public override ");
                this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
                this.Write(" GetByKey(");
                this.Write(this.ToStringHelper.ToStringWithCulture(keyType));
                this.Write(" key)\r\n        {\r\n            return Set().FirstOrDefault(entity => ");
                this.Write(this.ToStringHelper.ToStringWithCulture(keyCheck));
                this.Write(");\r\n        }\r\n");
            }

            this.Write("        /// <summary>\r\n        /// \r\n        /// </summary>\r\n        /// <param name=\"entity\"></param>\r\n        /// <returns></returns>\r\n        /// <exception cref=\"NotImplementedException\"></exception>\r\n        public override ");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
            this.Write(" Create(");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
            this.Write(" entity)\r\n        {\r\n            throw new NotImplementedException();\r\n        }\r\n\r\n        /// <summary>\r\n        /// \r\n        /// </summary>\r\n        /// <param name=\"entity\"></param>\r\n        /// <returns></returns>\r\n        /// <exception cref=\"NotImplementedException\"></exception>\r\n        public override ");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
            this.Write(" Update(");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
            this.Write(" entity)\r\n        {\r\n            throw new NotImplementedException();\r\n        }\r\n\r\n        /// <summary>\r\n        /// \r\n        /// </summary>\r\n        /// <param name=\"key\"></param>\r\n        /// <exception cref=\"NotImplementedException\"></exception>\r\n        public override void Delete(");
            this.Write(this.ToStringHelper.ToStringWithCulture(keyType));
            this.Write(" key)\r\n        {\r\n            throw new NotImplementedException();\r\n        }\r\n\r\n        /// <summary>\r\n        /// \r\n        /// </summary>\r\n        /// <param name=\"entity\"></param>\r\n        /// <exception cref=\"NotImplementedException\"></exception>\r\n        public override void Delete(");
            this.Write(this.ToStringHelper.ToStringWithCulture(primaryQueryType));
            this.Write(" entity)\r\n        {\r\n            throw new NotImplementedException();\r\n        }\r\n\r\n        /// <summary>\r\n        /// \r\n        /// </summary>\r\n        /// <exception cref=\"NotImplementedException\"></exception>\r\n        public override void Save()\r\n        {\r\n            Context.SaveChanges();\r\n        }\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
