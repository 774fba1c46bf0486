namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Screens
{
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using SolveLix.CodeCruiser.Data.Contracts.ScreenBlocks;
    using SolveLix.CodeCruiser.Export.Data.WebAngular.Screens;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class ScreenWebTemplateTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<ScreenWebTemplateExport>
    {
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            this.HandleItem(this.ScriptObject.Screen);
            return this.GenerationEnvironment.ToString();
        }

    	private void HandleItem(SolveLix.CodeCruiser.Data.Contracts.Screens.IScreenItem item)   
    	{
    		var node = GetNode(item);

            if (!node.SkipNode)
            {

            this.Write("<");
            this.Write(this.ToStringHelper.ToStringWithCulture(node.NodeName));
            this.Write(" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(
                                                                string.Join(" ", 
                                                                                node.Attributes.Select(a => a.Name + "=\"" + a.Value + "\""))
                                                                )
        );
            this.Write(this.ToStringHelper.ToStringWithCulture(node.IsContainerNode ? "" : "/"));
            this.Write(">\r\n");

            }

    		if(node.IsContainerNode){
                if(!node.SkipNode)
                {
                    this.PushIndent("    ");
                }
    			foreach (var child in item.Children) {
    				this.HandleItem(child);
    			}
                
                if (!node.SkipNode)
                {
                    this.PopIndent();
                    this.Write("</");
                    this.Write(this.ToStringHelper.ToStringWithCulture(node.NodeName));
                    this.Write(">\r\n");
                }
            }
    	}
        
        private static Node GetNode(SolveLix.CodeCruiser.Data.Contracts.Screens.IScreenItem item){
            switch (item.Type)
                {
                    case SolveLix.CodeCruiser.Data.Contracts.Screens.ScreenItemType.Screen:
                        return new Node("cc-page-layout",
                        new Attribute("class", "ui-page"),
                        new Attribute("context-state", "contextState"),
                        new Attribute("blocks", "blocks"));
                    case SolveLix.CodeCruiser.Data.Contracts.Screens.ScreenItemType.GridLayout:
                        return new Node("<!--grid-layout-->") { SkipNode = true };
                    case SolveLix.CodeCruiser.Data.Contracts.Screens.ScreenItemType.TabLayout:
                        return new Node("cc-section-tabs",
                                        new Attribute("class", "ui-tabs"),
                                        Attribute.GetName(item.CodeName));
                    case SolveLix.CodeCruiser.Data.Contracts.Screens.ScreenItemType.Tab:
                        return new Node("cc-section-tab", 
                                        new Attribute("class", "ui-tab"), 
                                        Attribute.GetName(item.CodeName));
                    case SolveLix.CodeCruiser.Data.Contracts.Screens.ScreenItemType.BlockRegion:
                        string blockNodeName;
                        switch (((SolveLix.CodeCruiser.Data.Screens.BlockRegion) item).ScreenBlock.Type)
                        {
                            case ScreenBlockType.Grid:
                                blockNodeName = "cc-list-panel";
                                break;
                            case ScreenBlockType.Details:
                                blockNodeName = "cc-detail-panel";
                                break;
                            case ScreenBlockType.Dashboard:
                                blockNodeName = "cc-dashboard-panel";
                                break;
                            case ScreenBlockType.Chart:
                                blockNodeName = "cc-dashboard-panel";
                                break;
                            case ScreenBlockType.None:
                                throw new ArgumentOutOfRangeException();
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                        return new Node(blockNodeName, 
                                        new Attribute("class", "ui-panel"),
                                        Attribute.GetName(item.CodeName)) { IsContainerNode = false};
                    case SolveLix.CodeCruiser.Data.Contracts.Screens.ScreenItemType.SplitContainer:
                        return new Node("cc-split-layout", 
                            new Attribute("class", "ui-split"), 
                            Attribute.GetName(item.CodeName));
                    case SolveLix.CodeCruiser.Data.Contracts.Screens.ScreenItemType.SplitPanel1:
                        return new Node("cc-split-pane", 
                            new Attribute("area", "primary"));
                    case SolveLix.CodeCruiser.Data.Contracts.Screens.ScreenItemType.SplitPanel2:
                        return new Node("cc-split-pane",
                            new Attribute("area", "secondary"));
                    default:
                        throw new ArgumentOutOfRangeException();
                }
        }
        
        sealed class Node
        {
            public Node(string nodeName, params Attribute[] attributes) {
                this.Attributes = attributes;
                this.NodeName = nodeName;
                this.IsContainerNode = true;
            }
            
            public Attribute[] Attributes { get; private set; }
            public string NodeName { get; private set; }
            public bool IsContainerNode { get; set; }
            public bool SkipNode { get; set; }
        }
        
        sealed class Attribute
        {
            public static Attribute GetName(string name)
            {
                return new Attribute("name", name);
            }
            public Attribute(string name, string value) { this.Name = name; this.Value = value; }
            public string Name { get; }
            public string Value { get; }
        }
    }
}
