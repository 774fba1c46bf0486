/*
 * Platform controller that ties this assembly's templates to the WinForms platform singleton.
 * GetTemplates passes the executing assembly and Platform to TransformationHelper. Platform reads
 * the shared static PlatformInternal, which the designer-control template also reads directly.
 */
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Reflection;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Templates
{
    /// <summary>
    ///     <inheritdoc cref="PlatformController" />
    /// </summary>
    public class TemplatesPlatformController : TopPlatformController
    {
        /// <summary>
        ///     Name of the platform
        /// </summary>
        public override string Name => nameof(TemplatesPlatformController);

        /// <summary>
        ///     <inheritdoc cref="PlatformController.Platform" />
        /// </summary>
        public override IPlatform Platform => PlatformInternal;

        /// <summary>
        ///     <inheritdoc cref="TopPlatformController.GetTemplates" />
        /// </summary>
        /// <returns></returns>
        protected override IReadOnlyDictionary<Type, ITemplatePack> GetTemplates()
        {
            // GetExecutingAssembly returns the assembly containing this code, so the helper is
            // given this library rather than the calling one.
            return TransformationHelper.GetTemplates(Assembly.GetExecutingAssembly(), Platform);
        }

        internal static IPlatform PlatformInternal = WinFormsPlatform.Instance;
    }
}
