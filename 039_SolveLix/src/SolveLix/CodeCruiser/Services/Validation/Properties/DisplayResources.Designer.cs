namespace SolveLix.CodeCruiser.Services.Validation.Properties {
    /// <summary>
    ///   Messages of the model validators, looked up in DisplayResources.resx.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class DisplayResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        internal DisplayResources() {
        }
        
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if ((resourceMan == null)) {
                    resourceMan = new global::System.Resources.ResourceManager("SolveLix.CodeCruiser.Services.Validation.Properties.DisplayResources", typeof(DisplayResources).Assembly);
                }
                return resourceMan;
            }
        }
        
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string ChildEntityShouldBeSpecified {
            get {
                return ResourceManager.GetString("ChildEntityShouldBeSpecified", resourceCulture);
            }
        }
        
        public static string DataObject_FileStorageFileSystemPathPostfixInvalid {
            get {
                return ResourceManager.GetString("DataObject_FileStorageFileSystemPathPostfixInvalid", resourceCulture);
            }
        }
        
        public static string NavPropertyWithoutRelation {
            get {
                return ResourceManager.GetString("NavPropertyWithoutRelation", resourceCulture);
            }
        }
        
        public static string NavToParentPropertyShouldBeSpecified {
            get {
                return ResourceManager.GetString("NavToParentPropertyShouldBeSpecified", resourceCulture);
            }
        }
        
        public static string ParentEntityShouldBeSpecified {
            get {
                return ResourceManager.GetString("ParentEntityShouldBeSpecified", resourceCulture);
            }
        }
        
        public static string RequiredValidationMessageShouldBeSpecified {
            get {
                return ResourceManager.GetString("RequiredValidationMessageShouldBeSpecified", resourceCulture);
            }
        }
        
        public static string SqlConnectionShouldBeSpecified {
            get {
                return ResourceManager.GetString("SqlConnectionShouldBeSpecified", resourceCulture);
            }
        }
    }
}
