using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.MSBuild;
using System.CodeDom.Compiler;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.MSBuild
{
    /// <summary>
    ///     BUILD.DB.PROPS spec template
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class BuildDbPropsTemplate : BaseTransformation<BuildDbProps>
    {
        #region Transform

        /// <summary>
        ///     Transform
        /// </summary>
        public override string TransformText()
        {
            this.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n\r\n<Project>\r\n  <PropertyGroup>\r\n    <SqlP" +
                    "latform>");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.SQLPlatform.Type.ToString("G")));
            this.Write("</SqlPlatform>\r\n  </PropertyGroup>\r\n</Project>");
            return this.GenerationEnvironment.ToString();
        }

        #endregion
    }
}
