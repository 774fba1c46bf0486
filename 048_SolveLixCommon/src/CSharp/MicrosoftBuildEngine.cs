/*
 * Registers the newest installed Visual Studio or Build Tools MSBuild instance with
 * MSBuildLocator, throwing if none is found; once an instance is registered, later calls do
 * nothing.
 */
using Microsoft.Build.Locator;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Linq;

namespace SolveLix.Common.CSharp
{
    public static class MicrosoftBuildEngine
    {
        public static void Prepare()
        {
            if (!MSBuildLocator.IsRegistered)
            {
                // When several instances are installed, the one with the highest Version is
                // chosen.
                var instance = MSBuildLocator.QueryVisualStudioInstances().OrderByDescending(i => i.Version).FirstOrDefault();
                if (instance == null) throw new Exception("Visual Studio or Build Tools for Visual Studio 2017 or above must be installed.");
                MSBuildLocator.RegisterInstance(instance);
            }
        }
    }
}
