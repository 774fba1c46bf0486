namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Scss
{
    using System.CodeDom.Compiler;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class Icons : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.WebAngular.Scss.IconsScssMetadataExport>
    {
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            this.Write("\r\n.main-toolbar .menu-button { // menu button\r\n  @include insertIconBefore(\'\\f0c9" +
                    "\', 20pt);\r\n}\r\n\r\n.action-create-new.icon-default { @include insertIconBefore(\'\\f0" +
                    "67\'); }\r\n.action-view.icon-default { @include insertIconBefore(\'\\f06e\'); }\r\n.actio" +
                    "n-edit.icon-default { @include insertIconBefore(\'\\f040\'); }\r\n.action-delete.icon-d" +
                    "efault { @include insertIconBefore(\'\\f1f8\'); }\r\n.action-refresh.icon-default { @i" +
                    "nclude insertIconBefore(\'\\f01e\'); }\r\n.icon-printer, .action-open-report.icon-defaul" +
                    "t {@include insertIconBefore(\'\\f02f\');}\r\n.action-custom.icon-default { @include in" +
                    "sertIconBefore(\'\\f0e7\'); }\r\n\r\n.grid-context-menu-button{\r\n  :before {\r\n    display:" +
                    " none!important;\r\n  }\r\n  background: url(\"../../assets/img/icons/gear.svg\");\r\n  w" +
                    "idth: 24px;\r\n  height: 24px;\r\n}\r\n\r\n@media #{$mobile-isolate} {\r\n  .main-toolbar-r" +
                    "ight { // collapse right menu to button\r\n    .k-menu > .k-item > .k-link {\r\n      @" +
                    "include insertIconBefore(\'\\f007\', 15pt);\r\n    }\r\n  }\r\n}\r\n\r\n.toolbar-menu-button" +
                    "-wrapper {\r\n  .toolbar-button {\r\n    @include insertIconBefore(\'\\f013\', 17pt);\r\n  }" +
                    "\r\n}\r\n\r\n.fas {\r\n  font-family: \"FontAwesome\";\r\n}\r\n\r\nspan.k-icon.k-panelbar-expan" +
                    "d.k-i-arrow-s::before {\r\n  content: \'\\f078\'!important;\r\n  font-family: \"FontAweso" +
                    "me\";\r\n}\r\n\r\nspan.k-icon.k-i-arrow-n.k-panelbar-collapse::before {\r\n  content: \'\\f077" +
                    "\'!important;\r\n  font-family: \"FontAwesome\";\r\n}\r\n\r\nspan.k-icon.k-i-arrow-60-down::be" +
                    "fore {\r\n  content: \'\\f063\'!important;\r\n  font-family: \"FontAwesome\";\r\n}\r\n\r\nspan.k" +
                    "-icon.k-i-arrow-60-up::before {\r\n  content: \'\\f062\'!important;\r\n  font-family: \"Font" +
                    "Awesome\";\r\n}\r\n\r\nspan.k-icon.k-i-columns::before {\r\n  display: none!important;\r\n}\r\n\r" +
                    "\nspan.k-icon.k-i-columns {\r\n  background: url(\"../../assets/img/icons/column.svg\");\r" +
                    "\n  width: 16px;\r\n  height: 16px;\r\n}\r\n\r\n.k-header .k-window-actions .k-link, .k-icon {" +
                    "\r\n  color: #323232!important;\r\n}\r\n\r\n//custom icons\r\n");
            foreach (string name in this.ScriptObject.Names) {
            this.Write(".");
            this.Write(this.ToStringHelper.ToStringWithCulture(name));
            this.Write(" {\r\n  &:before {\r\n    content: \'\';\r\n    background: url(\'../../assets/img/ico" +
                    "ns/");
            this.Write(this.ToStringHelper.ToStringWithCulture(name));
            this.Write(".svg\') no-repeat;\r\n    width: 16px;\r\n    height: 16px;\r\n    display: inline-" +
                    "block;\r\n    vertical-align: sub;\r\n    line-height: 1;\r\n    align-self: center;\r\n  " +
                    "}\r\n}   \r\n \r\n  ");
}
            return this.GenerationEnvironment.ToString();
        }
    }
}
