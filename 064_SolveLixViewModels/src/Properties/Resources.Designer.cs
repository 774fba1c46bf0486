namespace SolveLix.ViewModels.Properties
{
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    public class Resources
    {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SolveLix.ViewModels.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }
        
        public static string AddNewByViewModelType_HeaderFormat {
            get {
                return ResourceManager.GetString("AddNewByViewModelType_HeaderFormat", resourceCulture);
            }
        }
        
        public static string ApplicationTitleBetaSuffix {
            get {
                return ResourceManager.GetString("ApplicationTitleBetaSuffix", resourceCulture);
            }
        }
        
        public static string ApplicationTitleFormat {
            get {
                return ResourceManager.GetString("ApplicationTitleFormat", resourceCulture);
            }
        }
        
        public static string ApplicationTitleSystemSuffix {
            get {
                return ResourceManager.GetString("ApplicationTitleSystemSuffix", resourceCulture);
            }
        }
        
        public static string Basic {
            get {
                return ResourceManager.GetString("Basic", resourceCulture);
            }
        }
        
        public static string BasicProperties {
            get {
                return ResourceManager.GetString("BasicProperties", resourceCulture);
            }
        }
        
        public static string Collapsable {
            get {
                return ResourceManager.GetString("Collapsable", resourceCulture);
            }
        }
        
        public static string CollapsableDesc {
            get {
                return ResourceManager.GetString("CollapsableDesc", resourceCulture);
            }
        }
        
        public static string DefaultValueView_InputDefault {
            get {
                return ResourceManager.GetString("DefaultValueView_InputDefault", resourceCulture);
            }
        }
        
        public static string DefaultValueView_TypeDefault {
            get {
                return ResourceManager.GetString("DefaultValueView_TypeDefault", resourceCulture);
            }
        }
        
        public static string Folder {
            get {
                return ResourceManager.GetString("Folder", resourceCulture);
            }
        }
        
        public static string FolderTypeName {
            get {
                return ResourceManager.GetString("FolderTypeName", resourceCulture);
            }
        }
        
        public static string FolderTypePluralName {
            get {
                return ResourceManager.GetString("FolderTypePluralName", resourceCulture);
            }
        }
        
        public static string GridColumn {
            get {
                return ResourceManager.GetString("GridColumn", resourceCulture);
            }
        }
        
        public static string GridColumnSpan {
            get {
                return ResourceManager.GetString("GridColumnSpan", resourceCulture);
            }
        }
        
        public static string GridRow {
            get {
                return ResourceManager.GetString("GridRow", resourceCulture);
            }
        }
        
        public static string GridRowSpan {
            get {
                return ResourceManager.GetString("GridRowSpan", resourceCulture);
            }
        }
        
        public static string IsSystemHidden {
            get {
                return ResourceManager.GetString("IsSystemHidden", resourceCulture);
            }
        }
        
        public static string MixedTypePluralName {
            get {
                return ResourceManager.GetString("MixedTypePluralName", resourceCulture);
            }
        }
        
        public static string Name {
            get {
                return ResourceManager.GetString("Name", resourceCulture);
            }
        }
        
        public static string NewFolder {
            get {
                return ResourceManager.GetString("NewFolder", resourceCulture);
            }
        }
        
        public static string StartPageTitle {
            get {
                return ResourceManager.GetString("StartPageTitle", resourceCulture);
            }
        }
    }
}
