using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
using SolveLix.CodeCruiser.Export.Data.Common;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens.Actions;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices
{
    /// <summary>
    /// Action Implementation service interface
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ActionImplementationServiceInterface : BaseTransformation<Data.ActionImplementations.ActionImplementationServiceInterfaceExport>
    {
        public override string TransformText()
        {
            PrintUsings("System.Collections.Generic", "BusinessFramework.Contracts.Reporting");
            WriteLine("using Report = global::BusinessFramework.Contracts.Reporting.Report;");
            Write("\r\nnamespace " + Context.Namespace + ";\r\n");
            this.PrintSummaryComment(ScriptObject.Service.Data.Description, "    ");
            Write("[ResolveDependency]\r\npublic partial interface " + Context.ClassName + "\r\n");
            Write("{    \r\n");
            foreach (var action in ScriptObject.Service.GetMethods(Context.TypesManager, ScriptObject.IncludePrivate))
            {
                this.PrintMethodSignature(action.Signature, TypesManager, null, "    ", ";");
            }
            Write("}\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }

    internal static class ActionTemplatesExtensions
    {
        public static void PrintSummaryComment(this BaseTransformation transformation, string comment, string indent = null)
        {
            if (!string.IsNullOrEmpty(indent))
                transformation.PushIndent(indent);

            transformation.WriteLine(string.Empty);
            transformation.WriteLine("/// <summary>");
            transformation.WriteLine("/// {0}", comment.EscapeCSharpComment());
            transformation.WriteLine("/// </summary>");

            if (!string.IsNullOrEmpty(indent))
                transformation.PopIndent();
        }

        public static void PrintMethodComment(this BaseTransformation transformation, MethodSignature signature, string indent = null, string prefix = null)
        {
            if (!string.IsNullOrEmpty(indent))
                transformation.PushIndent(indent);

            transformation.PrintSummaryComment($"{prefix}{signature.Description.EscapeCSharpComment()}");
            foreach (var parameter in signature.Parameters)
                transformation.WriteLine($@"/// <param name=""{parameter.Name}"">{parameter.Description.EscapeCSharpComment()}</param>");

            if (!string.IsNullOrEmpty(indent))
                transformation.PopIndent();
        }

        public static void PrintMethodSignature(this BaseTransformation transformation, MethodSignature signature, IExportDataTypeManager typesManager, string modifiers = null, string indent = "    ", string postfix = null, bool skipComment = false, bool printInheritDoc = false)
        {
            if (!string.IsNullOrEmpty(indent))
                transformation.PushIndent(indent);

            modifiers = string.IsNullOrEmpty(modifiers) ? null : $"{modifiers} ";
            var returnType = typesManager.GetTypeCodeName(signature.ReturnDataType);
            if ((returnType.StartsWith("Task<") || returnType == "Task") && postfix?.TrimEnd().EndsWith(";") != true && modifiers?.Contains("abstract") != true)
                returnType = $"async {returnType}";
            returnType = string.IsNullOrEmpty(returnType) ? null : $"{returnType} ";

            if (!skipComment)
                transformation.PrintMethodComment(signature);
            else if (printInheritDoc)
                transformation.WriteLine("/// <inheritdoc />");

            transformation.WriteLine(modifiers + returnType + signature.Name + "(" + signature.GetSignatureParameters(typesManager) + ")" + postfix);

            if (!string.IsNullOrEmpty(indent))
                transformation.PopIndent();
        }

        public static void PrintJavaScriptMethodSignature(this BaseTransformation transformation, MethodSignature signature, IExportDataTypeManager typesManager, string modifiers = null, string indent = "        ", string postfix = null, bool skipComment = false)
        {
            if (!string.IsNullOrEmpty(indent))
                transformation.PushIndent(indent);

            modifiers = string.IsNullOrEmpty(modifiers) ? null : $"{modifiers} ";
            if (!skipComment)
                transformation.PrintMethodComment(signature);

            transformation.WriteLine($"{modifiers}({signature.GetSignatureParameters(typesManager)}){postfix}");

            if (!string.IsNullOrEmpty(indent))
                transformation.PopIndent();
        }

        public static void PrintInputsToLocalVariables(this BaseTransformation transformation, IEnumerable<Data.Actions.Service.Inputs.InputDeclaration> inputs, string indent = null, string postfix = null)
        {
            if (!string.IsNullOrEmpty(indent))
                transformation.PushIndent(indent);

            foreach (var input in inputs)
                transformation.WriteLine($"{transformation.Context.TypesManager.GetTypeCodeName(input.DataType)} {input.Name} = {input.GetHandledValue(null)};");

            if (!string.IsNullOrEmpty(indent))
                transformation.PopIndent();
        }

        public static void PrintMethodWebSignature(this BaseTransformation transformation, MethodSignature signature, IExportDataTypeManager typesManager, string indent = "    ", string postfix = "{")
        {
            if (!string.IsNullOrEmpty(indent))
                transformation.PushIndent(indent);

            transformation.WriteLine(signature.Name + "(" + signature.GetSignatureParameters(typesManager) + ")" + postfix);

            if (!string.IsNullOrEmpty(indent))
                transformation.PopIndent();
        }

        public static string EscapeCSharpComment(this string comment)
        {
            return (!string.IsNullOrEmpty(comment))
                ? comment.Replace("<", "&lt;").Replace(">", "&gt;")
                : comment;
        }
    }
}
