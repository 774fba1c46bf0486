/*
 * Declares attributes that tie a kind of generated artifact to a default relative output
 * directory, plus a class-level attribute describing how an exported file is registered in a
 * project. Each directory attribute is sealed and only forwards a fixed string to
 * DefaultDirectoryNameAttribute, so changing a folder means editing that literal. Two of them
 * share "App_Start", and two pass an empty string. ExportImportFormatAttribute is filled once in
 * its constructor and is read-only afterwards, and MvcGlobalCSharpAsaxExportImportFormatAttribute
 * is a preset of it.
 */
using System;
using System.Text;
using SolveLix.CodeCruiser.Export.Data.Contracts.Transformation;

namespace SolveLix.CodeCruiser.Export.Data.Contracts.Attributes
{
	public sealed class WebSharedViewPathAttribute : DefaultDirectoryNameAttribute
	{
		public WebSharedViewPathAttribute() : base(@"Views\Shared") { }
	}

	public sealed class WebHomeViewPathAttribute : DefaultDirectoryNameAttribute
	{
		public WebHomeViewPathAttribute() : base(@"Views\Home") { }
	}

	public sealed class WebViewPathAttribute : DefaultDirectoryNameAttribute
	{
		public WebViewPathAttribute() : base("Views") { }
	}

	public sealed class WebViewScriptsPathAttribute : DefaultDirectoryNameAttribute
	{
		public WebViewScriptsPathAttribute() : base("Scripts") { }
	}

	public sealed class WebModelsPathAttribute : DefaultDirectoryNameAttribute
	{
		public WebModelsPathAttribute() : base("Models") { }
	}

	public sealed class WebControllersPathAttribute : DefaultDirectoryNameAttribute
	{
		public WebControllersPathAttribute() : base("Controllers") { }
	}

	public sealed class WebAppStartPathAttribute : DefaultDirectoryNameAttribute
	{
		public WebAppStartPathAttribute() : base("App_Start") { }
	}

	public sealed class EmbeddedResourceImagePathAttribute : DefaultDirectoryNameAttribute
	{
		public EmbeddedResourceImagePathAttribute() : base(@"Resources\Images") { }
	}

	public sealed class NodePathAttribute : DefaultDirectoryNameAttribute
	{
		public NodePathAttribute() : base("Explorer") { }
	}

	public sealed class SqlScriptPathAttribute : DefaultDirectoryNameAttribute
	{
		/// <summary>
		/// Unlike the other paths, this one begins with a parent-directory segment, so it climbs
		/// out of whatever directory it is taken relative to.
		/// </summary>
		public SqlScriptPathAttribute() : base(@"..\DatabaseScripts") { }
	}

	public sealed class WizardPathAttribute : DefaultDirectoryNameAttribute
	{
		public WizardPathAttribute() : base("Wizards") { }
	}

	public sealed class DataPathAttribute : DefaultDirectoryNameAttribute
	{
		public DataPathAttribute() : base("BusinessObjects") { }
	}

	public sealed class ModuleSecurityPathAttribute : DefaultDirectoryNameAttribute
	{
		public ModuleSecurityPathAttribute() : base(string.Empty) { }
	}

	public sealed class WebAPIPathAttribute : DefaultDirectoryNameAttribute
	{
		public WebAPIPathAttribute() : base(string.Empty) { }
	}

	public sealed class WebApiServerAppStartPathAttribute : DefaultDirectoryNameAttribute
	{
		public WebApiServerAppStartPathAttribute() : base("App_Start") { }
	}

	/// <summary>
	/// Allowed once per class and inherited by subclasses, so a derived export type carries its
	/// base type's format unless it declares its own.
	/// </summary>
	[Serializable()]
	[AttributeUsageAttribute(AttributeTargets.Class, AllowMultiple = false, Inherited = true)]
	public class ExportImportFormatAttribute : Attribute
	{
		/// <summary>
		/// A null encoding is replaced with ExportHelper.DefaultEncoding, and the dependUpon flag
		/// is stored as DependentUpon.
		/// </summary>
		public ExportImportFormatAttribute(ProjectItemTypes _projectItemType, string _extension, string _subType = null, bool dependUpon = false, Encoding encoding = null)
		{
			Extension = _extension;
			SubType = _subType;
			ProjectItemType = _projectItemType;
			DependentUpon = dependUpon;
			Encoding = encoding ?? ExportHelper.DefaultEncoding;
		}

		public string Extension { get; private set; }

		public string SubType { get; private set; }

		public ProjectItemTypes ProjectItemType { get; private set; }

		public bool DependentUpon { get; private set; }

		public Encoding Encoding { get; private set; }
	}

	/// <summary>
	/// Preset for a C# compile item with an empty (not null) subtype and DependentUpon set; the
	/// encoding argument is omitted, so the default encoding applies.
	/// </summary>
	public sealed class MvcGlobalCSharpAsaxExportImportFormatAttribute : ExportImportFormatAttribute
	{
		public MvcGlobalCSharpAsaxExportImportFormatAttribute() : base(ProjectItemTypes.Compile, ".cs", string.Empty, true) { }
	}
}
