namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular
{
	using SolveLix.CodeCruiser.Export.Data;
	using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
	using SolveLix.CodeCruiser.Export.Data.Resources;
	using SolveLix.CodeCruiser.Export.Data.WebAngular;
	using System.Linq;


	/// <summary>
	/// Class to produce the transformation text for a template.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ResourceDictionaryTemplate : BaseTransformation<StringResourceExport>
    {
		/// <summary>
		/// Create the template output
		/// </summary>
		public override string TransformText()
        {
			this.Write("\r\n{\r\n");
	// Entries are sorted by name for stable output; the index is needed to leave the comma off the
	// final entry, since JSON allows no trailing comma.
	var items = ScriptObject.StringItems.OrderBy(i=>i.Name).ToList();
	var count = items.Count;
	for (var i = 0; i < count; i++)
	{
		var item = items[i];

			this.Write("\t\t\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(item.Name));
			this.Write("\": \"");
			// Values come already escaped for JSON from StringResourceExport.
			this.Write(this.ToStringHelper.ToStringWithCulture(item.Value));
			this.Write("\"");
			this.Write(this.ToStringHelper.ToStringWithCulture(i == count -1 ? "" : ","));
			this.Write(" \r\n");
	}

			// With no items the output is an empty object, a brace pair with nothing inside.
			this.Write("}");
			return this.GenerationEnvironment.ToString();
		}
	}
}
