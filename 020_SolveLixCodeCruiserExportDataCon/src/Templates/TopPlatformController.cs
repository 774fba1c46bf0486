/*
 * Serves as a base for platform controllers. Template packs are built once through the subclass's
 * GetTemplates, and metadata is read from the attributes of the assembly that holds the concrete
 * subclass.
 */
namespace SolveLix.CodeCruiser.Export.Data.Contracts.Templates
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Reflection;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

    [DebuggerDisplay("{" + nameof(Platform) + "}")]
    
    public abstract class TopPlatformController : IPlatformController
    {
        private readonly System.Lazy<IReadOnlyDictionary<Type, ITemplatePack>> _templates;

        public abstract string Name { get; }

        public abstract IPlatform Platform { get; }

        protected abstract IReadOnlyDictionary<Type, ITemplatePack> GetTemplates();

        protected TopPlatformController()
        {
            // GetTemplates is bound here but runs only on the first read of TemplatePacks, after
            // the subclass constructor has set its own fields. The default Lazy mode makes this
            // single creation thread-safe, and later reads return the same dictionary.
            _templates = new Lazy<IReadOnlyDictionary<Type, ITemplatePack>>(GetTemplates);
        }

        public virtual string Author => "NoName";

        public virtual string Description
        {
            get
            {
                // GetType yields the concrete subclass, so the attribute comes from the subclass's
                // assembly. When the attribute is missing, the result is an empty string.
                var attrs = Assembly.GetAssembly(GetType()).GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);
                return (attrs.Length > 0) ? ((AssemblyDescriptionAttribute)attrs[0]).Description : "";
            }
        }

        public virtual string Company
        {
            get
            {
                var attrs = Assembly.GetAssembly(GetType()).GetCustomAttributes(typeof(AssemblyCompanyAttribute), false);
                return (attrs.Length > 0) ? ((AssemblyCompanyAttribute)attrs[0]).Company : "";
            }
        }

        /// <summary>
        /// Reads the version from the same subclass assembly's name, rather than from this base
        /// assembly.
        /// </summary>
        public virtual Version Version => Assembly.GetAssembly(GetType()).GetName().Version;

        public IReadOnlyDictionary<Type, ITemplatePack> TemplatePacks => _templates.Value;
    }
}
