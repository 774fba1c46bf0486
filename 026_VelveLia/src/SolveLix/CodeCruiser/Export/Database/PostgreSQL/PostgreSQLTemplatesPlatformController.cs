using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Database.PostgreSQL
{
    /// <summary>
    /// Specifies the platform
    /// </summary>
    /// <seealso cref="TopPlatformController" />
    public class PostgreSQLTemplatesPlatformController : TopPlatformController
    {
        /// <summary>
        /// Gets the name of the controller
        /// </summary>
        public override string Name => "PostgreSQLTemplatesPlatformController";
        
        /// <summary>
        /// Gets the platform
        /// </summary>
        public override IPlatform Platform => PlatformInternal;

        /// <summary>
        /// Selects proper implementations of code transformation templates for the current platform
        /// </summary>
        protected override IReadOnlyDictionary<Type, ITemplatePack> GetTemplates() =>
            TransformationHelper.GetTemplates(
                typeof(PostgreSQLTemplatesPlatformController).Assembly, this.Platform);

        /// <summary>
        /// A static field initializer, so it reads Instance after the platform's static constructor
        /// has run; Platform returns this same object.
        /// </summary>
        internal static IPlatform PlatformInternal = PostgreSQLPlatform.Instance;
    }
}
