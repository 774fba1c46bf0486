/*
 * Puts a patched MSBuild project's PreBuildEvent and PostBuildEvent properties back to the
 * original project's values, so a patch can neither add nor change build-event commands. MakeSafe
 * changes the patched project in place and returns that same instance.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Build.Evaluation;

namespace DirectoryChangeTracker.FilePatchers
{
    internal class CsProjectFilePatchSafeguard : IPatchSafeguard<Project>
    {
        public Project MakeSafe(Project original, Project patched)
        {
            ProcessBuildEventProperty("PreBuildEvent", original, patched);
            ProcessBuildEventProperty("PostBuildEvent", original, patched);

            ProcessTargets(original, patched);

            return patched;
        }

        /// <summary>
        /// Removals wait for the second loop so that patched.Properties isn't modified while it is
        /// being enumerated. Example: original 'a', patched 'b' → set back to 'a'; original has
        /// none, patched 'b' → removed.
        /// </summary>
        private void ProcessBuildEventProperty(string buildProperyName, Project original, Project patched)
        {
            var additionalProperties = new List<ProjectProperty>();

            foreach (var property in patched.Properties)
            {
                if (property.Name != buildProperyName)
                {
                    continue;
                }

                var propertyProject = original.Properties.FirstOrDefault(o => o.Name == buildProperyName);
                if (propertyProject == null)
                {
                    additionalProperties.Add(property);
                }
                else if (property.UnevaluatedValue != propertyProject.UnevaluatedValue)
                {
                    property.UnevaluatedValue = propertyProject.UnevaluatedValue;
                }
            }

            foreach (var projectProperty in additionalProperties)
            {
                patched.RemoveProperty(projectProperty);
            }
        }

        private void ProcessTargets(Project original, Project patched)
        {
        }
    }
}
