namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Contracts
{
    using System;
    using System.Linq;
    using SolveLix.CodeCruiser.Export.Data;
    using SolveLix.CodeCruiser.Export.Data.Domain;

    using SolveLix.CodeCruiser.Data.Contracts.Objects;
    using SolveLix.CodeCruiser.Data.Contracts.Types;
    using SolveLix.CodeCruiser.Data.DataObjects;
    using SolveLix.CodeCruiser.Export.Data.Contracts;
    using SolveLix.DatatypeSystem.Contracts;
    using System.CodeDom.Compiler;

    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ObjectPropertyTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Contracts.Domain.IObjectPropertyExport>
    {
        public override string TransformText()
        {
            if (this.ScriptObject.Parent.Type == SysObjectType.Entity && ScriptObject.IsFileLink())
            {
            this.Write("    [JsonIgnore]\r\n    public virtual int? FileLink_");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CodeName));
            this.Write(" { get; set; }\r\n\r\n    public void Set");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CodeName));
            this.Write("(FileData file, IFileStorageSwitcher storageSwitcher, IFileStorageSaveOptionsSwitcher saveOptionsSwitcher)\r\n    {\r\n        ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CodeName));
            this.Write(" = new FileLink\r\n        {\r\n            FileName = file.FileName,\r\n            U" +
                    "ploadLink = \"#");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CodeName));
            this.Write("_setter#\",\r\n            FieldId = DomainObjectPropertyKeys.");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.Parent.CodeName));
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CodeName));
            this.Write("\r\n        };\r\n        storageSwitcher.Create(new UploadFileLink(");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CodeName));
            this.Write(", this");
            this.Write(this.ToStringHelper.ToStringWithCulture(!string.IsNullOrEmpty(this.ScriptObject.FileStorageName) ? $", \"{this.ScriptObject.FileStorageName}\"" : string.Empty));
            this.Write("), file, saveOptionsSwitcher);\r\n    }\r\n\r\n");
            }

            this.PrintJsonIgnoreAttribute();
            this.PrintExternalSourceAttribute();

            this.Write("    public virtual ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.IsFileLink() ? this.Context.TypesManager.GetTypeCodeName(this.ScriptObject) :
                        this.ScriptObject.Parent.Type == SysObjectType.Query ? Context.TypesManager.GetODataQueryPropertyTypeCodeName(this.ScriptObject) : Context.TypesManager.GetPersistedEntityPropertyTypeCodeName(this.ScriptObject)));
            this.Write(" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.CodeName));
            this.Write(" { get; set; }\r\n");
            return this.GenerationEnvironment.ToString();
        }
        
        private void PrintJsonIgnoreAttribute()
        {
            if (this.ScriptObject.IsJsonIgnore)
            {
                this.Write("    [JsonIgnore]\r\n");
            }
        }

        private void PrintExternalSourceAttribute()
        {
            var type = Context.TypesManager.Manager.GetDataType(ScriptObject);
            if (type is ExternalSourceDataObjectDataType)
            {
                var relationFields = string.Join(",", ((NavigationDataObjectProperty)ScriptObject.Data).Relation.Fields.Select(f => "nameof(" + f.ChildField.CodeName + ")"));
                this.Write($"    [ExternalSource({relationFields})]\r\n");
            }
        }
	}
}
