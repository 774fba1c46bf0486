using System.Collections.Generic;
using System.Reflection;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Database.MSSQL
{
    /// <summary>
    /// Defines a controller of code templates.
    /// </summary>
    public class MSSQLTemplatesPlatformController : TopPlatformController
    {
        /// <summary>
        /// Gets the platform instance used by the controller.
        /// </summary>
        internal static IPlatform PlatformInternal = MSSQLPlatform.Instance;

        /// <summary>
        /// Gets the name of the controller.
        /// </summary>
        public override string Name => "MSSQLTemplatesPlatformController";

        /// <summary>
        /// Gets the platform of the controller.
        /// </summary>
        public override IPlatform Platform => PlatformInternal;


        /// <summary>
        /// Gets a collection of templates
        /// </summary>
        protected override IReadOnlyDictionary<System.Type, ITemplatePack> GetTemplates()
        {
            // Collects the templates compiled into this assembly and matches them to the SQL
            // Server platform.
            return TransformationHelper.GetTemplates(Assembly.GetExecutingAssembly(), Platform);
        }
    }
}
