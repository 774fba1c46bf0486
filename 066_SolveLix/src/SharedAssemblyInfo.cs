using System.Reflection;
using System.Runtime.InteropServices;

//
// General Information about an assembly is controlled through the following
// set of attributes. Change these attribute values to modify the information
// associated with an assembly.
[assembly: AssemblyProduct("CalbeTia")]
[assembly: AssemblyCompany("SolveLix")]
[assembly: AssemblyCopyright("SolveLix")]
// ReSharper disable once RedundantAssemblyAttribute
[assembly: ComVisible(false)]


[assembly: AssemblyVersion("1.5.1.0")]
[assembly: AssemblyInformationalVersion("1.5.1-SolveLix-66-g615f33f")]
