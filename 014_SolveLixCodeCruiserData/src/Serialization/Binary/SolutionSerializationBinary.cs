/*
 * Stores a solution as an Open Packaging Conventions package: the header and settings as XML parts
 * written with DataContractSerializer, the module as a BinaryFormatter part, and resources as
 * compressed parts under per-group folders. Each instance works on its own temp copy of the
 * package, so loading first copies the source file or stream into the temp folder, and every read
 * and write goes to that copy. Saving and copying close the package, copy the temp file, then
 * reopen it, while Dispose releases the package and deletes the temp file. Module reads go through
 * a nested binder that maps renamed types, strips version details from program assembly names and
 * refuses types outside the module's own set.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Packaging;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using SolveLix.Common;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using SolveLix.CodeCruiser.Data.Contracts.Solution;

namespace SolveLix.CodeCruiser.Data.Serialization.Binary
{
    public sealed class SolutionSerializationBinary : SolutionSerialization
    {
        #region Fields

        /// <summary>
        /// Used both for temp file names and for the new file name when the solution name changes.
        /// </summary>
        public const string Extension = ".ccsx";
        /// <summary>
        /// Path of the working copy this instance owns; it keeps its value across close and reopen
        /// cycles and is deleted by Dispose.
        /// </summary>
        private readonly string _packageTempFile;
        private readonly static DataContractSerializer HeaderSerializer = new DataContractSerializer(typeof(SolutionHeader));
        private readonly static DataContractSerializer SettingsSerializer = new DataContractSerializer(typeof(SolutionSettings));
        private readonly static Uri HeaderUri = PackUriHelper.CreatePartUri(new Uri("/header.xml", UriKind.Relative));
        private readonly static Uri SettingsUri = PackUriHelper.CreatePartUri(new Uri("/settings.xml", UriKind.Relative));
        private readonly static Uri ModuleUri = PackUriHelper.CreatePartUri(new Uri("/module.bin", UriKind.Relative));

        /// <summary>
        /// Null while closed for a copy or save; ReopenPackage and ClosePackage treat null as the
        /// closed state, and Dispose treats it as already disposed.
        /// </summary>
        private Package _package;

        #endregion

        #region Public Methods

        /// <summary>
        /// Reads only the header from a package on disk without building a solution; any failure,
        /// including a missing or non-package file, yields null, unlike the instance ReadHeader
        /// which falls back to an empty header.
        /// </summary>
        public new static SolutionHeader ReadHeader(string file)
        {
            try
            {
                using (var package = Package.Open(file))
                {
                    return PackageHelper.ReadXmlPart(package, HeaderUri, HeaderSerializer.ReadObject) as SolutionHeader;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The source file is copied to a fresh temp file first, so edits never reach it until
        /// SaveInternal copies the temp file back over SolutionPath.
        /// </summary>
        public static Solution Load(SolutionSerializationContext context, string solutionPath)
        {
            if (string.IsNullOrEmpty(solutionPath)) { throw new ArgumentNullException("solutionPath"); }
            if (!File.Exists(solutionPath)) { throw new FileNotFoundException("Can't find solution file", solutionPath); }
            string temp = GetTempFile();
            File.Copy(solutionPath, temp, overwrite: true);
            return Load(context, solutionPath, temp);
        }

        /// <summary>
        /// A null stream yields null rather than an exception; otherwise the stream is copied from
        /// its current position to its end.
        /// </summary>
        public static Solution FromStream(SolutionSerializationContext context, Stream stream)
        {
            if (stream == null) { return null; }
            string temp = GetTempFile();
            using (var target = File.OpenWrite(temp)) { stream.CopyTo(target); }
            // No solution path is given, so SolutionPath stays null and SaveInternal returns false
            // until a path is set.
            return Load(context, null, temp);
        }

        #endregion

        #region Private Methods

        private static Solution Load(SolutionSerializationContext context, string solutionPath, string packageTempFile)
        {
            // The constructor opens the given temp file with FileMode.Open, so it must already
            // hold a package written by Load or FromStream.
            var result = new Solution(new SolutionSerializationBinary(context, solutionPath, packageTempFile));
            Solution.HandleBackCompatibility(result);
            return result;
        }

        /// <summary>
        /// Strings resources are stored as XML, while images, icons and misc are raw bytes; any
        /// other group value throws.
        /// </summary>
        private static string GetResourceContentType(ResourceGroup group)
        {
            switch (group)
            {
                case ResourceGroup.Strings: return "text/xml";
                case ResourceGroup.Images:
                case ResourceGroup.Icons:
                case ResourceGroup.Misc: return "application/octet-stream";
                default: throw new ArgumentOutOfRangeException("group");
            }
        }

        /// <summary>
        /// The subfolder comes from the group, so a file lands in its group's folder, and the
        /// combined path is turned into a package part URI.
        /// </summary>
        private static Uri GetResourceUrl(ResourceGroup group, string filename)
        {
            return PackUriHelper.CreatePartUri(new Uri(Path.Combine(SerializationHelper.GetResourceSubFolder(group), filename), UriKind.Relative));
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Without a temp file a new empty package is created at a fresh temp path; with one, that
        /// file is opened as it is and this instance takes it over.
        /// </summary>
        public SolutionSerializationBinary(SolutionSerializationContext context, string solutionPath = null, string packageTempFile = null)
            : base(context)
        {
            // Setting the path also sets the name from it, which never renames the file because
            // the name already matches.
            SetSolutionPath(solutionPath);
            if (packageTempFile == null)
            {
                _packageTempFile = GetTempFile();
                _package = Package.Open(_packageTempFile, FileMode.Create);
            }
            else
            {
                _packageTempFile = packageTempFile;
                _package = Package.Open(_packageTempFile, FileMode.Open);
            }
        }

        #endregion

        #region SolutionSerialization Implementation

        public override SerializationType Type { get { return SerializationType.Binary; } }
        public override bool FileBased { get { return true; } }

        public override void SetSolutionPath(string value)
        {
            SolutionPath = value;
            SetSolutionName(Path.GetFileNameWithoutExtension(SolutionPath));
        }

        /// <summary>
        /// Changing the name renames the file on disk when it exists: with path dir/Old.ccsx and
        /// name New the file moves to dir/New.ccsx. A failed move is swallowed and leaves
        /// SolutionPath unchanged, and a path whose file doesn't exist is cleared, so a later save
        /// returns false.
        /// </summary>
        public override void SetSolutionName(string value)
        {
            SolutionName = value;
            // A null or empty path, or a name equal to the current file name, leaves nothing to
            // rename.
            if (string.IsNullOrEmpty(SolutionPath) || Path.GetFileNameWithoutExtension(SolutionPath) == value) { return; }
            if (File.Exists(SolutionPath))
            {
                try
                {
                    string newPath = Path.Combine(Path.GetDirectoryName(SolutionPath), SolutionName + Extension);
                    File.Move(SolutionPath, newPath);
                    SolutionPath = newPath;
                }
                catch (Exception)
                {
                }
            }
            else
            {
                SolutionPath = null;
            }
        }

        /// <summary>
        /// The temp file can be copied as a complete package only after closing, so the package is
        /// flushed and closed, copied, and reopened in finally even when the copy fails.
        /// </summary>
        public override SolutionSerialization Copy()
        {
            _package.Flush();
            string temp = GetTempFile();
            ClosePackage();
            try
            {
                File.Copy(_packageTempFile, temp);
            }
            finally
            {
                ReopenPackage();
            }
            // The clone owns its own temp file and has no path, so setting its name only records
            // it.
            var result = new SolutionSerializationBinary(Context, null, temp);
            result.SetSolutionName(SolutionName);
            return result;
        }

        /// <summary>
        /// Picks a random name inside the shared temp subfolder; if that file already exists and
        /// deleting it doesn't succeed, another name is tried.
        /// </summary>
        private static string GetTempFile()
        {
            string directory = Path.Combine(Path.GetTempPath(), TempFolderSubFolder);
            PathHelper.CreateDirectory(directory);
            string temp;
            do
            {
                temp = Path.Combine(directory, Guid.NewGuid().ToString("N") + Extension);
            } while (File.Exists(temp) && !PathHelper.SafetyDeleteFile(temp));
            return temp;
        }

        public override SolutionHeader ReadHeader()
        {
            SolutionHeader result = null;
            // A missing part and a null result both end in an empty header, so callers never get
            // null here.
            if (PackageHelper.TryReadPart(_package, HeaderUri, stream => result = (SolutionHeader)HeaderSerializer.ReadObject(stream)))
            {
                return result ?? new SolutionHeader();
            }
            return new SolutionHeader();
        }

        /// <summary>
        /// A missing settings part or any read error yields default settings.
        /// </summary>
        public override SolutionSettings ReadSettings()
        {
            try
            {
                if (_package.PartExists(SettingsUri))
                {
                    return (SolutionSettings)PackageHelper.ReadXmlPart(_package, SettingsUri, SettingsSerializer.ReadObject);
                }
            }
            catch (Exception)
            {
                // ignored
            }
            return new SolutionSettings();
        }

        /// <summary>
        /// Only ApplicationException becomes an empty module; other failures, including the
        /// binder's SerializationException for refused types, reach the caller.
        /// </summary>
        public override Module ReadModule()
        {
            try
            {
                return PackageHelper.ReadBinaryFormatterPart<Module>(_package, ModuleUri, new SerializationBinderX());
            }
            catch (ApplicationException)
            {
                return new Module();
            }
        }

        protected override void WriteHeader(SolutionHeader value)
        {
            PackageHelper.WriteXmlPart(_package, HeaderUri, value, HeaderSerializer.WriteObject);
        }

        protected override void WriteSettings(SolutionSettings value)
        {
            PackageHelper.WriteXmlPart(_package, SettingsUri, value, SettingsSerializer.WriteObject);
        }

        protected override void WriteModule(Module value)
        {
            PackageHelper.WriteBinaryFormatterPart(_package, ModuleUri, value);
        }

        protected override void Flush()
        {
            _package.Flush();
        }

        /// <summary>
        /// Without a path nothing is written and false is returned. The package is closed so the
        /// temp file holds all parts before it is copied over SolutionPath; it is reopened in
        /// finally, so a failing copy leaves this instance open while the exception still
        /// propagates.
        /// </summary>
        protected override bool SaveInternal()
        {
            if (string.IsNullOrEmpty(SolutionPath)) { return false; }
            try
            {
                ClosePackage();
                File.Copy(_packageTempFile, SolutionPath, overwrite: true);
                return true;
            }
            finally
            {
                ReopenPackage();
            }
        }

        /// <summary>
        /// The part's folder and content type come from the file's extension through its resource
        /// group, and the returned link holds the part URI as text.
        /// </summary>
        public override ResFileLink SaveResource(string fileName, Stream stream)
        {
            var descriptor = GetResourceDescriptor(fileName);
            PackageHelper.WritePart(_package, descriptor, stream, StreamHelper.StreamToStreamAppend);
            return new ResFileLink(descriptor.Uri.OriginalString);
        }

        /// <summary>
        /// Same as the stream overload, except the caller writes the part content through the
        /// action.
        /// </summary>
        public ResFileLink SaveResource(string fileName, Action<Stream> action)
        {
            var descriptor = GetResourceDescriptor(fileName);
            PackageHelper.WritePart(_package, descriptor, action);
            return new ResFileLink(descriptor.Uri.OriginalString);
        }

        /// <summary>
        /// The part is found again from the link's file name, so that name must map to the same
        /// group and URI as when it was saved.
        /// </summary>
        public override Stream ReadResource(ResFileLink link)
        {
            var descriptor = GetResourceDescriptor(link.File);
            return PackageHelper.GetPartStream(_package, descriptor.Uri);
        }

        /// <summary>
        /// Yields every part whose URI starts with the group's folder; the query is lazy, so the
        /// package is read only while the result is enumerated and must be open then.
        /// </summary>
        public override IEnumerable<ResFileLink> GetResourceLinks(ResourceGroup group)
        {
            string folder = "/" + SerializationHelper.GetResourceSubFolder(group);
            foreach (var p in _package.GetParts().Where(part => part.Uri.OriginalString.StartsWith(folder)))
            {
                yield return new ResFileLink(p.Uri.OriginalString);
            }
        }

        /// <summary>
        /// Returns false when no part exists at the URI built from the link, and true after
        /// deleting it.
        /// </summary>
        public override bool RemoveResource(ResFileLink link)
        {
            var descriptor = GetResourceDescriptor(link.File);
            if (_package.PartExists(descriptor.Uri))
            {
                _package.DeletePart(descriptor.Uri);
                return true;
            }
            return false;
        }

        private static PackageHelper.PackagePartDescriptor GetResourceDescriptor(string fileName)
        {
            var group = ResourceGroupHelper.GetResourceGroupByFileExtension(fileName);
            var resourceUri = GetResourceUrl(group, fileName);
            string contentType = GetResourceContentType(group);
            return new PackageHelper.PackagePartDescriptor(resourceUri, contentType, CompressionOption.Normal);
        }

        #endregion

        #region IDisposable Implementation

        /// <summary>
        /// Does nothing when the package is already open, so a close that never happened is not
        /// followed by a second open.
        /// </summary>
        private void ReopenPackage()
        {
            if (_package == null)
            {
                _package = Package.Open(_packageTempFile, FileMode.Open);
            }
        }

        /// <summary>
        /// Flushes pending writes before closing so the temp file is complete; a second call
        /// returns at once.
        /// </summary>
        private void ClosePackage()
        {
            if (_package == null) { return; }
            Flush();
            _package.Close();
            _package = null;
        }

        /// <summary>
        /// Later calls return at once because the package field is already null, so the temp file
        /// is deleted once.
        /// </summary>
        public override void Dispose()
        {
            if (_package == null) { return; }
            ((IDisposable)_package).Dispose();
            _package = null;
            PathHelper.SafetyDeleteFile(_packageTempFile);
        }

        #endregion

        /// <summary>
        /// Resolves type names read from the module stream, remembering each resolved type by its
        /// type name.
        /// </summary>
        private sealed class SerializationBinderX : SerializationBinder
        {
            /// <summary>
            /// Keyed by type name alone, so the first assembly name seen for a name decides its
            /// type. Refused names throw before being added, so they are refused again on every
            /// lookup.
            /// </summary>
            private readonly Dictionary<string, Type> _types = new Dictionary<string, Type>();
            private readonly static Type[] FrameworkTypes =
            {
                typeof(string), typeof(decimal), typeof(Guid), typeof(DateTime), typeof(DateTimeOffset), typeof(TimeSpan), typeof(Version),
                typeof(List<>), typeof(Dictionary<,>), typeof(KeyValuePair<,>), typeof(HashSet<>), typeof(Nullable<>)
            };
            /// <summary>
            /// Each pattern matches only names containing SolveLix and cuts out one version,
            /// culture or public key token attribute, keeping the text before and after it.
            /// </summary>
            private readonly static Regex AssemblyVersionRegex = new Regex(@"(.*SolveLix.*)(, Version=\d+\.\d+\.\d+\.\d+)(.*)", RegexOptions.Compiled);
            private readonly static Regex AssemblyCultureRegex = new Regex(@"(.*SolveLix.*)(, Culture=[^,\]]+)(.*)", RegexOptions.Compiled);
            private readonly static Regex AssemblyPublicKeyTokenRegex = new Regex(@"(.*SolveLix.*)(, PublicKeyToken=[^,\]]+)(.*)", RegexOptions.Compiled);
#pragma warning disable CS0618 // Type or member is obsolete
            public override Type BindToType(string assemblyName, string typeName)
            {
                Type type;
                if (_types.TryGetValue(typeName, out type))
                {
                    return type;
                }
                type = GetType(assemblyName, typeName);
                _types.Add(typeName, type);
                return type;
            }

            /// <summary>
            /// Fixed names of renamed types map straight to their current types; lists of renamed
            /// element types are matched by prefix because their full names carry the element's
            /// assembly details.
            /// </summary>
            private static Type GetType(string assemblyName, string typeName)
            {
                switch (typeName)
                {
                    case "SolveLix.CodeCruiser.Data.Common.Inputs.ConstantInputValue":
                        return typeof(Contracts.Actions.Inputs.ConstantInputValue);
                    case "SolveLix.CodeCruiser.Data.Screens.ScreenBlockRelationship":
                        return typeof(Screens.ScreenBlockRelation);
                    case "SolveLix.CodeCruiser.Data.Screens.ScreenBlockRelationshipField":
                        return typeof(Screens.ScreenBlockRelationField);
                    case "SolveLix.CodeCruiser.Data.Actions.Inputs.EntityInputMember":
                        return typeof(Actions.Inputs.PropertyInputMember);
                    case "SolveLix.CodeCruiser.Data.Contracts.Security.SystemPermission":
                        return typeof(Contracts.Security.SystemGlobalPermission);
                    case "SolveLix.CodeCruiser.Data.Contracts.Security.DirectPermission":
                        return typeof(Contracts.Security.AutoGeneratedPermission);
                    case "SolveLix.CodeCruiser.Data.Contracts.Actions.Inputs.InputMemberType":
                        return typeof(Contracts.Link.LinkType);
                }
                if (typeName.StartsWith("System.Collections.Generic.List`1[[SolveLix.CodeCruiser.Data.Screens.ScreenBlockRelationship,"))
                {
                    return typeof(List<Screens.ScreenBlockRelation>);
                }
                if (typeName.StartsWith("System.Collections.Generic.List`1[[SolveLix.CodeCruiser.Data.Screens.ScreenBlockRelationshipField,"))
                {
                    return typeof(List<Screens.ScreenBlockRelationField>);
                }
                // Every other name is looked up with program assembly details stripped, so data
                // written by any build of the program binds to the loaded assemblies.
                Type result = System.Type.GetType(GetOriginTypeName(assemblyName, typeName));
                if (result == null) { System.Diagnostics.Debugger.Break(); }
                // The formatter resolves any name itself when the binder gives no type, so a type
                // that no module is made of is refused here rather than returned or left null.
                if (!IsModuleType(result)) { throw new SerializationException("Type '" + GetTypeName(assemblyName, typeName) + "' is not part of a solution module."); }
                return result;
            }
#pragma warning restore CS0618 // Type or member is obsolete
            /// <summary>
            /// The program's own types, and the framework values and collections that they hold.
            /// </summary>
            private static bool IsModuleType(Type type)
            {
                // Arrays are judged by their element type and closed generics by their definition
                // and every argument: Dictionary<string, List<T>> for a program type T passes,
                // while Dictionary<string, object> fails because object matches none of the rules.
                if (type == null) { return false; }
                if (type.IsArray) { return IsModuleType(type.GetElementType()); }
                if (type.IsGenericType && !type.IsGenericTypeDefinition)
                {
                    return IsModuleType(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsModuleType);
                }
                // Enums from any assembly pass, as do the generic equality comparers that
                // dictionaries and hash sets store along with their contents.
                return type.Assembly.GetName().Name.StartsWith("SolveLix.") || type.IsPrimitive || type.IsEnum || FrameworkTypes.Contains(type)
                    || type.Namespace == "System.Collections.Generic" && type.Name.EndsWith("EqualityComparer`1");
            }
            /// <summary>
            /// For example 'SolveLix.Data, Version=…, Culture=neutral, PublicKeyToken=…' becomes
            /// 'SolveLix.Data', while names without SolveLix pass unchanged; the result is joined
            /// as 'type, assembly' for Type.GetType.
            /// </summary>
            private static string GetOriginTypeName(string assemblyName, string typeName)
            {
                // Remove 'version', 'culture' and PublicKeyToken from newly created names so we can resolve the old names
                assemblyName = AssemblyVersionRegex.Replace(assemblyName, "$1$3");
                assemblyName = AssemblyCultureRegex.Replace(assemblyName, "$1$3");
                assemblyName = AssemblyPublicKeyTokenRegex.Replace(assemblyName, "$1$3");
                typeName = AssemblyVersionRegex.Replace(typeName, "$1$3");
                typeName = AssemblyCultureRegex.Replace(typeName, "$1$3");
                typeName = AssemblyPublicKeyTokenRegex.Replace(typeName, "$1$3");
                return GetTypeName(assemblyName, typeName);
            }
            private static string GetTypeName(string assemblyName, string typeName)
            {
                // Builds an assembly-qualified name in the form Type.GetType accepts.
                return typeName + ", " + assemblyName;
            }
        }
    }
}
