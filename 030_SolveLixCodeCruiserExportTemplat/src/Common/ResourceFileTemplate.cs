/*
 * Writes a .resx document: a fixed header that declares the resx format and its reader and writer,
 * then one data element for each string item of the export, then the closing root tag.
 * TransformText appends everything to GenerationEnvironment and returns it as the file's text.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Common {
    using System.Linq;
    using System.Security;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Resources;
    using ResourceItem = SolveLix.CodeCruiser.Export.Data.Resources.ResourceItem;
    
    
    /// <summary>
    ///   ResourceFile.resx transformation template: the strings of a resources file, beside the
    ///   class that ResourceFileDesignerTemplate writes for them.
    /// </summary>
    public class ResourceFileTemplate : BaseTransformation<ResourcesFileExport> {
        
        /// <summary>
        ///   Create transformed text.
        /// </summary>
        public override string TransformText() {
            this.Write("<?xml version=\"1.0\" encoding=\"utf-16\"?>\r\n<root>\r\n  <resheader name=\"resmimetype\">\r\n    <value>text/microsoft-resx</value>\r\n  </resheader>\r\n  <resheader name=\"version\">\r\n    <value>2.0</value>\r\n  </resheader>\r\n  <resheader name=\"reader\">\r\n    <value>System.Resources.ResXResourceReader, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value>\r\n  </resheader>\r\n  <resheader name=\"writer\">\r\n    <value>System.Resources.ResXResourceWriter, System.Windows.Forms, Version=4.0.0.0, Culture=neutral, PublicKeyToken=b77a5c561934e089</value>\r\n  </resheader>\r\n");
 // Items are sorted by Name, so the output order does not depend on the order of StringItems.
 // Items named "b" and "a" come out as a, then b. Repeated exports of the same items give the same
 // file.
 foreach (ResourceItem item in this.ScriptObject.StringItems.OrderBy(r => r.Name)) { 
            this.Write("  <data name=\"");
            // SecurityElement.Escape turns &, <, >, the double quote and the apostrophe into
            // entities. A name such as "a<b" is written as "a&lt;b", so the attribute stays
            // well-formed XML.
            this.Write(this.ToStringHelper.ToStringWithCulture(SecurityElement.Escape(item.Name)));
            this.Write("\" xml:space=\"preserve\">\r\n    <value>");
            // The value is escaped the same way. xml:space="preserve" on the data element keeps
            // its leading and trailing whitespace when the file is read back.
            this.Write(this.ToStringHelper.ToStringWithCulture(SecurityElement.Escape(item.Value)));
            this.Write("</value>\r\n  </data>\r\n");
 } 
            this.Write("</root>");
            return this.GenerationEnvironment.ToString();
        }
    }
}
