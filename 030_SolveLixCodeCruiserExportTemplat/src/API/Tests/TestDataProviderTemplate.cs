namespace SolveLix.CodeCruiser.Export.Templates.Transformation.API.Tests
{
    /// <summary>
    /// Export tests for WebAPI Integration Test Data Provider
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class TestDataProviderTemplate : Data.Contracts.Templates.BaseTransformation<Data.WebApiTests.TestDataProvider.TestDataProviderExport>
    {
        public override string TransformText()
        {
            PrintUsings("System.Collections.Generic", "NUnit.Framework");
            Write("namespace " + Context.Namespace + "\r\n{\r\n");
            Write("    public class " + Context.ClassName + ": CodeBehind.CodeBehind" + Context.ClassName + "\r\n");
            Write("    {\r\n        \r\n    }\r\n}\r\n\r\n\r\n");
            return this.GenerationEnvironment.ToString();
        }
    }
}
