/*
 * Registers the Oracle platform with the template system and finds its templates by scanning the
 * assembly this class is compiled into.
 */
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace SolveLix.CodeCruiser.Export.Database.Oracle
{
    public class OracleTemplatesPlatformController : TopPlatformController
    {
        /// <summary>
        /// This field is static and writable, so changing it alters Platform for every controller
        /// instance.
        /// </summary>
        internal static IPlatform PlatformInternal = OraclePlatform.Instance;

        public override string Name => "OracleTemplatesPlatformController";

        public override IPlatform Platform => PlatformInternal;

        protected override IReadOnlyDictionary<Type, ITemplatePack> GetTemplates()
        {
            return TransformationHelper.GetTemplates(Assembly.GetExecutingAssembly(), Platform);
        }
    }
}
