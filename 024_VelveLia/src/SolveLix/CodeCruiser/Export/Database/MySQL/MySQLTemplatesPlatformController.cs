/*
 * Names the MySQL template controller and ties it to the shared MySQLPlatform instance.
 * GetTemplates asks TransformationHelper for this assembly's template packs for that platform.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Database.MySQL
{
    public class MySQLTemplatesPlatformController : TopPlatformController
    {
        internal static IPlatform PlatformInternal = MySQLPlatform.Instance;

        public override string Name => nameof(MySQLTemplatesPlatformController);

        public override IPlatform Platform => PlatformInternal;

        protected override IReadOnlyDictionary<Type, ITemplatePack> GetTemplates() => TransformationHelper.GetTemplates(Assembly.GetExecutingAssembly(), Platform);
    }
}
