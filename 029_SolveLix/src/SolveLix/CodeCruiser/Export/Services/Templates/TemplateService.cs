/*
 * Keeps one platform controller per platform and looks up the template pack that handles a given
 * CLR type on a platform. The constructor collapses the injected controllers to one per platform,
 * so every later lookup sees a single controller for each platform. A lookup resolves the
 * controller by reference identity and tries its own packs first. Failing that, it falls back to
 * the packs of all Code-type platforms merged together. In each dictionary a type is matched by
 * itself, then its base classes, then its interfaces.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Services.Templates
{
    public sealed class TemplateService : ITemplateService
    {
        private readonly IPlatformController[] _platformControllers;

        public TemplateService(IEnumerable<IPlatformController> platformControllers)
        {
            if (platformControllers == null)
            {
                throw new ArgumentNullException("platformControllers");
            }

            // The sequence is materialized once so the injected enumerable is walked a single
            // time. GroupBy uses the platforms' own equality, while later lookups compare by
            // reference.
            var materializedControllers = platformControllers.ToArray();
            _platformControllers = materializedControllers
                .GroupBy(pc => pc.Platform)
                .Select(ResolveDuplicatePlatformControllers)
                .ToArray();
        }

        public bool IsTemplateExist
        {
            get
            {
                // True when any kept controller's platform is a Code-type platform.
                return
                    Platforms.Any(
                                o => o.PlatformType == PlatformTypes.Code);
            }
        }

        /// <summary>
        /// Platforms of all registered platform controllers.
        /// </summary>
        public IEnumerable<IPlatform> Platforms
        {
            get
            {
                if (_platformControllers == null)
                {
                    return new List<IPlatform>(0);
                }

                return _platformControllers.Select(pc => pc.Platform);
            }
        }

        public ITemplatePack GetTemplatePack<T>(IPlatform platform)
        {
            // A pack registered for exactly T on the controller wins. Otherwise the non-generic
            // overload repeats the lookup, adding base types, interfaces and the merged Code
            // packs.
            var controller = ResolvePlatformController(platform);
            var key = typeof(T);
            if (controller != null && controller.TemplatePacks.ContainsKey(key))
            {
                return controller.TemplatePacks[key];
            }

            return GetTemplatePack(typeof(T), platform);
        }

        public ITemplatePack GetTemplatePack(Type type, IPlatform platform)
        {
            var controller = ResolvePlatformController(platform);
            // An unknown or null platform gives null without consulting the merged Code packs.
            if (controller == null)
            {
                return null;
            }

            // Packs of all Code platforms are merged in controller order. When two define the same
            // key, the later one overwrites and a warning is traced; for example, controllers A
            // then B both mapping type K leaves K mapped to B's pack.
            var aggregatedCode = new Dictionary<Type, ITemplatePack>();
            foreach (var pc in _platformControllers.Where(pc => pc.Platform.PlatformType == PlatformTypes.Code))
            {
                foreach (var pair in pc.TemplatePacks)
                {
                    if (aggregatedCode.ContainsKey(pair.Key))
                    {
                        System.Diagnostics.Trace.TraceWarning(
                            "[TemplateService] Aggregating Code-platform template packs: duplicate key '{0}' while merging from '{1}'. Overwriting with the same or a later controller's pack.",
                            pair.Key.FullName, pc.GetType().FullName);
                    }

                    aggregatedCode[pair.Key] = pair.Value;
                }
            }

            // The resolved controller's own packs take precedence over the merged Code packs. A
            // miss in both returns null after a warning.
            var pack = GetTemplatePack(type, controller.TemplatePacks)
                       ?? GetTemplatePack(type, aggregatedCode);

            if (pack == null)
            {
                System.Diagnostics.Trace.TraceWarning(
                    "[TemplateService] No template pack for CLR type '{0}', platform '{1}'.",
                    type.FullName,
                    platform?.GetType().FullName ?? "(null)");
            }

            return pack;
        }

        private IPlatformController ResolvePlatformController(IPlatform platform)
        {
            if (platform == null)
            {
                return null;
            }

            // Matching is by reference, so the caller must pass the same IPlatform instance a
            // controller exposes; an equal but distinct object finds nothing.
            var match = _platformControllers.FirstOrDefault(pc => ReferenceEquals(pc.Platform, platform));
            if (match != null)
            {
                return match;
            }

            return _platformControllers.FirstOrDefault(pc => ReferenceEquals(pc.Platform, platform));
        }

        private static IPlatformController ResolveDuplicatePlatformControllers(System.Linq.IGrouping<IPlatform, IPlatformController> group)
        {
            var controllers = group.ToArray();
            if (controllers.Length == 1)
            {
                return controllers[0];
            }

            var platformName = group.Key?.GetType().FullName ?? "(null)";
            var candidateNames = string.Join(", ", controllers.Select(c => c.GetType().FullName));
            System.Diagnostics.Trace.TraceWarning(
                "[TemplateService] Multiple IPlatformController registrations for the same IPlatform ({0}): {1}. Choosing one using core/legacy/custom priority and deterministic type ordering.",
                platformName, candidateNames);

            // Ascending order means the controller with the lowest priority value wins, with ties
            // broken by assembly name and then type name so the choice does not depend on
            // registration order. For example, priorities 1 and 0 pick the 0 controller.
            return controllers
                .OrderBy(c => ExportTemplateSourcePriorities.PlatformControllerPriority(c))
                .ThenBy(c => c.GetType().Assembly.FullName ?? string.Empty)
                .ThenBy(c => c.GetType().FullName ?? string.Empty)
                .First();
        }

        private static ITemplatePack GetTemplatePack(Type type, IReadOnlyDictionary<Type, ITemplatePack> templatePacks)
        {
            // The class chain is walked first. For Derived : Base with only Base registered,
            // Derived misses, Base hits and Base's pack is returned; Object is the last class
            // tried.
            var currentType = type;
            while (currentType != null)
            {
                ITemplatePack found;
                if (templatePacks.TryGetValue(currentType, out found))
                {
                    return found;
                }

                currentType = currentType.BaseType;
            }

            // Interfaces are tried only after the whole class chain misses, taking the first hit
            // in the order GetInterfaces returns them.
            foreach (var implementedInterface in type.GetInterfaces())
            {
                ITemplatePack found;
                if (templatePacks.TryGetValue(implementedInterface, out found))
                {
                    return found;
                }
            }

            return null;
        }
    }
}
