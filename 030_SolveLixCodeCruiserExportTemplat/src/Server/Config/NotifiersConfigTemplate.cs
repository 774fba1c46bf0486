using SolveLix.CodeCruiser.Data.Contracts.Notifiers;
using SolveLix.CodeCruiser.Data.Notifiers.Settings;
using SolveLix.CodeCruiser.Export.Data.Configuration;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using System.Collections.Generic;
using System.CodeDom.Compiler;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Server.Config
{
    /// <summary>
    ///     Server notifier config template
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "15.0.0.0")]
    public class NotifiersConfigTemplate : BaseTransformation<NotifiersConfigExport>
    {
        #region Transform

        /// <summary>
        ///     Transform
        /// </summary>
        public override string TransformText()
        {
            this.Write("<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<notifiers>\r\n");
            if (ScriptObject.Has(NotifierType.Email))
            {
                this.Write("\r\n    <emailNotifiers>\r\n\r\n");
                foreach (NotifiersConfigExport.NotifierConfigExport<EmailNotifierSettings> storage in ScriptObject.Email)
                {
                    this.Write("        <emailNotifier name=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Name));
                    this.Write("\" \r\n                            host=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.Host));
                    this.Write("\"\r\n                            port=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.Port));
                    this.Write("\"\r\n                            fromEmail=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.FromEmail));
                    this.Write("\"\r\n                            fromDisplayName=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.FromDisplayName));
                    this.Write("\"\r\n                            password=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.Password));
                    this.Write("\"/>\r\n");
                }
                this.Write("\r\n    </emailNotifiers>\r\n");
            }
            if (ScriptObject.Has(NotifierType.Sms))
            {
                this.Write("\r\n    <smsNotifiers>\r\n\r\n");
                foreach (NotifiersConfigExport.NotifierConfigExport<SmsNotifierSettings> storage in ScriptObject.Sms)
                {
                    this.Write("        <smsNotifier name=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Name));
                    this.Write("\" />\r\n");
                }
                this.Write("\r\n    </smsNotifiers>\r\n");
            }
            if (ScriptObject.Has(NotifierType.Custom))
            {
                this.Write("\r\n    <customNotifiers>\r\n");
                foreach (NotifiersConfigExport.NotifierConfigExport<CustomNotifierSettings> storage in ScriptObject.Custom)
                {
                    this.Write("\r\n        <customNotifier name=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Name));
                    this.Write("\" typeName=\"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(storage.Settings.TypeName));
                    this.Write("\">\r\n");
                    foreach (KeyValuePair<string,string> pair in storage.Settings.KeyValuePairs)
                    {
                        this.Write("            <add key=\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pair.Key));
                        this.Write("\" value=\"");
                        this.Write(this.ToStringHelper.ToStringWithCulture(pair.Value));
                        this.Write("\"/>\r\n");
                    }
                    this.Write("        </customNotifier>\r\n");
                }
                this.Write("\r\n    </customNotifiers>\r\n");
            }
            this.Write("\r\n</notifiers>");
            return this.GenerationEnvironment.ToString();
        }

        #endregion
    }
}
