#pragma warning disable 0162,1591
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using SolveLix.CodeCruiser.Data.Screens;
using SolveLix.CodeCruiser.Export.Data;
using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
using SolveLix.CodeCruiser.Export.Data.GuiSettings;
using SolveLix.CodeCruiser.Export.Data.Security;
using SolveLix.CodeCruiser.Export.Templates;
using SolveLix.CodeCruiser.Data.ScreenBlocks;
using SolveLix.CodeCruiser.Data.Contracts.Screens;
using SolveLix.CodeCruiser.Data.Contracts.Security;
using SolveLix.Common.Data;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Templates.Transformation.Controllers.GuiSettings
{
    /// <summary>
    /// Template that generates the GUI screen settings controller
    /// </summary>
    [GeneratedCode("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public partial class ScreenSettingsControllerTemplate : BaseTransformation<GuiScreenSettingsControllerExport>
    {
#line 1 "ControllersSettingsTransformTemplate.ttinclude"

#line default
#line hidden
        /// <summary>
        /// Create the template output
        /// </summary>
        public override string TransformText()
        {
            #region Print usings

            base.PrintUsings("System.Net", "BusinessFramework.Contracts.GuiSettings.Actions",
                             "BusinessFramework.Contracts.GuiSettings.Fields",
                             "BusinessFramework.Contracts.GuiSettings.Json",
                             "BusinessFramework.Contracts.GuiSettings.Screens",
                             "BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks",
                             "BusinessFramework.Contracts.GuiSettings.Screens.DataBlocks.FieldViewers",
                             "BusinessFramework.WebAPI.Common.GuiSettings", "BusinessFramework.WebAPI.Common.Request",
                             "BusinessFramework.WebAPI.Contracts.Security",
                             "BusinessFramework.WebAPI.GuiSettingsControllers",
                             "BusinessFramework.WebAPI.Common.Security",
                             "{0}.Contracts", "{0}.WebAPI.Contracts",
                             "{0}.WebAPI.Controllers.Properties");

            #endregion

            this.Write("// ReSharper disable UnusedParameter.Local\r\n\r\nnamespace ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Namespace));
            this.Write(";\r\n\r\n/// <summary>\r\n///  ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Screen.Name));
            this.Write(" screen settings controller\r\n/// </summary>\r\n[ResolveDependency]\r\n[Route(\"api/[controller]" +
                       "\")]\r\npublic sealed class ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.ClassName));
            this.Write("(\r\n    IRequestStorageInitializer _requestInitializer, \r\n    ISecurityService _securityService)\r\n" +
                       "    : GuiSettingsBaseApiController<ISecurityService>(_requestInitializer, _securityService)\r\n" +
                       "{\r\n    /// <summary>\r\n    /// Get settings for '");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Screen.Name));
            this.Write("' screen\r\n    /// </summary>\r\n    /// <returns></returns>    \r\n    [HttpGet]    \r\n    pub" +
                       "lic IActionResult Get()\r\n    {            \r\n");

            string condition = GuiSettingsExtension.GetScreenPermissionCondition(ScriptObject.Screen, Context);

            GuiSettingsExtension.GetScreenPermissionCondition(ScriptObject.Screen, Context);

            this.Write("        if (!(");
            this.Write(this.ToStringHelper.ToStringWithCulture(condition));
            this.Write("))\r\n        {\r\n            return InternalForbidden();\r\n        }\r\n\r\n" +
                       "        var context = new ScreenSettingsContext();\r\n        var result = new Screen\r\n" +
                       "        {\r\n            Name = \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Screen.CodeName));
            this.Write("\",\r\n            Title = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetResource(ScriptObject.Screen)));
            this.Write(",\r\n");

            if (ScriptObject.Screen.HasActions)
            {
                this.Write("            Actions = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetActionsMethods.Single(m => 
                                                                                                              m.Owner == ScriptObject.Screen).Name));
                this.Write("(),\r\n");
            }

            if (ScriptObject.Screen.HasParameters)
            {
                this.Write("                            Parameters = [\r\n                                     " +
                           "        ");
                this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(",\r\n                                                 ", ScriptObject.Screen.Parameters.Select(p => @"new(){ Name = @""" + p.CodeName + @""", DataType = FieldDataType." + Context.GuiSettings.GetFieldDataType(p) + @" }"))));
                this.Write("\r\n                                         ],\r\n");
            }

            this.Write("\r\n            Content = GetScreenChildren(context)\r\n        };\r\n\r\n        return Json(result, " +
                       "GuiSettingsJsonSettings.WriteSettings);\r\n    }\r\n");

            PrintGetChildrenMethod(ScriptObject.Screen, "Screen");

            foreach (var m in ScriptObject.GetActionsMethods)
            {
                WriteLine(Context.Transform(m, Platform));
            }

            this.Write("}\r\n");
            return this.GenerationEnvironment.ToString();
        }

        private void PrintGetChildrenMethod(ScreenContentContainerItem item, string name = null)
        {
            name = name ?? item.Name;

            Action<ScreenItem> childAction = null;

            bool isLayout = false;

            if (item.Content.Columns.Count > 1 || item.Content.Rows.Count > 1 ||
                item.Content.Children.Count > 1)
            {
                isLayout = true;

                var rootMethodName = ScriptObject.GetChildrenMethodName(name);

                name += "GridLayout";

                var childrenMethodName = ScriptObject.GetChildrenMethodName(name);

                childAction = (itm) => PrintGridApperarance(item.Content.GetItemAppearance(itm));

                this.Write("\r\n    private ScreenItem ");
                this.Write(this.ToStringHelper.ToStringWithCulture(rootMethodName));
                this.Write("(ScreenSettingsContext context)\r\n    {\r\n        Dimension[] columns = ");
                GetDimensions(item.Content.Columns);
                this.Write("        Dimension[] rows = ");
                GetDimensions(item.Content.Rows);
                this.Write("\r\n        return GuiSettingsHelper.GetGridLayout(\"");
                this.Write(this.ToStringHelper.ToStringWithCulture(name));
                this.Write("\", ");
                this.Write(this.ToStringHelper.ToStringWithCulture(childrenMethodName));
                this.Write("(context), columns, rows);\r\n    }\r\n");
            }

            PrintGetChildrenMethod(item.Content, isLayout, name, childAction);
        }

        private void PrintGetChildrenMethod(ScreenItem item, bool isLayout, string name = null, Action<ScreenItem> action = null)
        {
            action = action ?? (_ => { });
                
            string methodName = ScriptObject.GetChildrenMethodName(name ?? item.Name);

            this.Write("    \r\n    private ScreenItem");
            this.Write(this.ToStringHelper.ToStringWithCulture(isLayout ? "[]" : string.Empty));
            this.Write(" ");
            this.Write(this.ToStringHelper.ToStringWithCulture(methodName));
            this.Write("(ScreenSettingsContext context)\r\n    {\r\n");

            if (isLayout && item.Children.Count > 1)
            {
                this.Write("        var items = new List<ScreenItem>(");
                this.Write(this.ToStringHelper.ToStringWithCulture(item.Children.Count));
                this.Write(");\r\n\r\n");
            }

            var contents = new List<Tuple<ScreenContentContainerItem, string>>();
            var layouts = new List<ScreenItem>();
            var blocks = new List<BlockRegion>();

            foreach (var child in item.Children.Cast<ScreenItem>())
            {
                if (child.IsContentContainer)
                {
                    contents.Add(new Tuple<ScreenContentContainerItem, string>((ScreenContentContainerItem)child, null));
                }
                else if (child.IsLayout)
                {
                    layouts.Add(child);
                }
                else if (child.IsContent)
                {
                    blocks.Add((BlockRegion)child);
                }
                else if (child.Type == ScreenItemType.SplitContainer)
                {
                    var splitContainer = (SplitContainer)child;

                    contents.Add(new Tuple<ScreenContentContainerItem, string>(splitContainer.Panel1, child.Name + @"_Panel1"));
                    contents.Add(new Tuple<ScreenContentContainerItem, string>(splitContainer.Panel2, child.Name + @"_Panel2"));
                }

                if (isLayout && item.Children.Count > 1)
                {
                    this.Write("        #region ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(child.Name));
                    this.Write("\r\n        {\r\n");
                }
                
                #region item

                this.Write("            var item = ");
                PrintScreenItem(child, action);
                this.Write(";\r\n                       \r\n            if (");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetScreenItemValidationCondition(child)));
                this.Write(")\r\n            {\r\n                ");
                this.Write(this.ToStringHelper.ToStringWithCulture(GetScreenItemAddToCollection(item, isLayout, "item")));
                this.Write(";\r\n            }\r\n");

                #endregion

                #region Special condition for SplitContainer

                if (child.Type == ScreenItemType.SplitContainer)
                {
                    this.Write("            else if (item.Panel1 != null)\r\n            {\r\n                ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetScreenItemAddToCollection(item, isLayout, "item.Panel1")));
                    this.Write(";\r\n            }\r\n            else if (item.Panel2 != null)\r\n            {\r\n    " +
                               "            ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(GetScreenItemAddToCollection(item, isLayout, "item.Panel2")));
                    this.Write(";\r\n            }\r\n");
                }

                #endregion

                if (isLayout && item.Children.Count > 1)
                {
                    this.Write("        }\r\n        #endregion\r\n");
                }
            }

            if (isLayout && item.Children.Count > 1)
            {
                this.Write("        return items.Count == 0 ? null : items.ToArray();\r\n");
            }
            else
            {
                this.Write("        return null;\r\n");
            }
            
            this.Write("        \r\n    }\r\n");

            foreach (var content in contents)
            {
                PrintGetChildrenMethod(content.Item1, content.Item2);
            }

            foreach (var layout in layouts)
            {
                PrintGetChildrenMethod(layout, true);
            }

            foreach (var block in blocks)
            {
                PrintGetDataBlockMethod(block);
            }
        }

        private void PrintGridApperarance(GridAppearance gridApp)
        {
            this.Write("                GridAppearance = new GridAppearance \r\n                { \r\n               " +
                       "     Column = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(gridApp.Column));
            this.Write(", \r\n                    Row = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(gridApp.Row));
            this.Write(", \r\n");

            if (gridApp.ColumnSpan > 1)
            {
                this.Write("                    ColumnSpan = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(gridApp.ColumnSpan));
                this.Write(",\r\n");
            }

            if (gridApp.RowSpan > 1)
            {
                this.Write("                    RowSpan = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(gridApp.RowSpan));
                this.Write(",\r\n");
            }

            this.Write("                },\r\n");
        }

        private void GetDimensions(List<Dimension> dimensions)
        {
            if (dimensions == null || dimensions.Count < 2)
            {
                this.Write(" null;\r\n");

                return;
            }
            
            this.Write("\r\n        {\r\n");
            foreach (var dimension in dimensions)
            {
                if (dimension.Value == null)
                {
                    this.Write("            new Dimension(),\r\n");
                }
                else
                {
                    this.Write("            new Dimension{Value = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(dimension.Value.Value.ToString("G", NumberFormatInfo.InvariantInfo)));
                    this.Write(", Unit = DimensionUnit.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(dimension.Unit.ToString("G")));
                    this.Write("},\r\n");
                }

            }
            this.Write("        };\r\n");
        }

        private void PrintScreenItem(ScreenItem item, Action<ScreenItem> action)
        {
            this.Write("new ");
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetItemType(item.Type)));
            this.Write(" \r\n            {\r\n                Name = \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(item.CodeName));
            this.Write("\",\r\n");

            if (item.HasActions)
            {
                this.Write("                Actions = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetActionsMethods.Single(m => 
                                                                                                              m.Owner == 
                                                                                                              item).Name));
                this.Write("(),\r\n");
            }

            if (item.IsLayout)
            {
                this.Write("                Children = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetChildrenMethodName(item.Name)));
                this.Write("(context),\r\n");
            }

            if (item.IsContentContainer)
            {
                this.Write("                Content = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetChildrenMethodName(item.Name)));
                this.Write("(context),\r\n");
            }

            switch (item.Type)
            {
                case ScreenItemType.Region:
                    this.Write("                Title = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetResource(item)));
                    this.Write(",\r\n");

                    goto case ScreenItemType.Group;

                case ScreenItemType.SplitContainer:
                    var splitContainer = ((SplitContainer)item);

                    this.Write("                Orientation = SplitContainerOrientation.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(splitContainer.Orientation.ToString("G")));
                    this.Write(",\r\n                CollapsingPanel = SplitContainerPanel.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(splitContainer.CollapsingPanel.ToString("G")));
                    this.Write(",\r\n                FixedPanel = SplitContainerPanel.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(splitContainer.FixedPanel.ToString("G")));
                    this.Write(",\r\n                PanelsRatio =");
                    this.Write(this.ToStringHelper.ToStringWithCulture(splitContainer.PanelsRatio.ToString("F1", NumberFormatInfo.InvariantInfo)));
                    this.Write("d,\r\n");

                    if (splitContainer.IsCollapsed)
                    {
                        this.Write("                IsCollapsed = true,\r\n");
                    }

                    this.Write("                Panel1 = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetChildrenMethodName(item.Name + "_Panel1")));
                    this.Write("(context),\r\n                Panel2 = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetChildrenMethodName(item.Name + "_Panel2")));
                    this.Write("(context),\r\n");

                    goto case ScreenItemType.Group;

                case ScreenItemType.BlockRegion:
                    var blockRegion = (BlockRegion)item;

                    this.Write("                Controller = \"");
                    this.Write(this.ToStringHelper.ToStringWithCulture(blockRegion.ScreenBlock.DataSource.CodeName));
                    this.Write("\",\r\n                Content = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetDataBlockMethodName(item)));
                    this.Write("(context),\r\n");

                    var screenBlockRelations = ScriptObject.Screen.GetDepends(blockRegion).ToArray();

                    if (screenBlockRelations.Length > 0)
                    {
                        this.Write("                Depends =\r\n                [\r\n");
                        foreach (var relation in screenBlockRelations)
                        {
                            this.Write("                    new DataBlockDepend {Parent = \"");
                            this.Write(this.ToStringHelper.ToStringWithCulture(relation.Parent.CodeName));
                            this.Write("\", ParentFields = new[] {");
                            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", relation.Fields.Select(f => "\"" + f.ParentField.CodeName + "\""))));
                            this.Write("}, Fields = new[] {");
                            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", relation.Fields.Select(f => "\"" + f.ChildField.CodeName + "\""))));
                            this.Write("}},\r\n");
                        }
                        this.Write("                ],\r\n");
                    }

                    goto case ScreenItemType.Group;

                case ScreenItemType.Group:
                    action.Invoke(item);
                    this.Write("            }");
                    return;

                default:
                    throw new ArgumentOutOfRangeException(nameof(item), item.Type, null);
            }
        }

        private void PrintGridDataBlockMethod(BlockRegion item, GridScreenBlock block)
        {
            this.Write("        var fields = new List<GridDataBlockContentField>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(block.Properties.Count));
            this.Write(");            \r\n\r\n");

            foreach (var field in block.Properties)
            {
                if(field.EntityProperty.IsPrivate())
                    continue;

                var isEnabledField = field.EntityProperty.IsEnabled(SecurityPermission.Read);

                if (isEnabledField)
                {
                    this.Write("        if (Security.Authorize(");
                    this.Write(this.ToStringHelper.ToStringWithCulture(Context.Security.GetPermissionsSplitByComma(field.EntityProperty, SecurityPermission.Read)));
                    this.Write("))\r\n        {\r\n");
                    this.PushIndent("    ");
                }
                
                this.Write("        fields.Add(new GridDataBlockContentField\r\n        {\r\n            Field = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(GuiSettingsExtension.GenerateField(Context, field.Name, item.ScreenBlock.DataSource.Entity, field.EntityProperty)));
                this.Write(",\r\n            Title = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetResource(field)));
                this.Write(",                \r\n");

                var format = ScriptObject.GetFormatKey(field);

                if (format != null)
                {
                    this.Write("            Format = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(format));
                    this.Write(",\r\n");
                }

                PrintEnumViewer(field);
                
                if (field.Hidden)
                {
                    this.Write("            Hidden = true,\r\n");
                }

                if (field.Sortable)
                {
                    this.Write("            Sortable = true,\r\n");
                }
                
                if (field.Sorting != Sorting.None)
                {
                    this.Write("            Sorting = Sorting.");
                    this.Write(this.ToStringHelper.ToStringWithCulture(field.Sorting.ToString("G")));
                    this.Write(",\r\n");
                }

                if (!field.AutoSize)
                {
                    this.Write("            Width = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(field.Width.ToString("F1", NumberFormatInfo.InvariantInfo)));
                    this.Write(",\r\n");
                }
                
                this.Write("        });\r\n");
                

                if (isEnabledField)
                {
                    this.PopIndent();
                    this.Write("        }\r\n");
                }
            }
            
            this.Write("\r\n        return new GridDataBlockContent\r\n        {\r\n");

            if (block.WrapDataInGridCell)
            {
                this.Write("            WrapDataInGridCell = true,\r\n");
            }

            if (block.HasQuickFilter)
            {
                this.Write("            HasQuickFilter = true,\r\n");
            }

            if (block.EnabledPaging)
            {
                this.Write("            PagingEnabled = true,\r\n            ItemsOnPage = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(block.ItemsOnPage));
                this.Write(",\r\n");
            }

            this.Write("            Fields = fields.ToArray()\r\n        };\r\n");
        }

        private void PrintDetailsDataBlockMethod(BlockRegion item, DetailsScreenBlock block)
        {
            this.Write("        var fields = new List<DetailsDataBlockContentField>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(block.Properties.Count));
            this.Write(");\r\n\r\n");

            foreach (var field in block.Properties)
            {
                if(field.EntityProperty.IsPrivate())
                    continue;

                var isEnabledField = field.EntityProperty.IsEnabled(SecurityPermission.Read);

                if (isEnabledField)
                {
                    this.Write("        if (Security.Authorize(");
                    this.Write(this.ToStringHelper.ToStringWithCulture(Context.Security.GetPermissionsSplitByComma(field.EntityProperty, SecurityPermission.Read)));
                    this.Write("))\r\n        {\r\n");
                    this.PushIndent("    ");
                }

                this.Write("        fields.Add(new DetailsDataBlockContentField\r\n        {\r\n            Field = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(GuiSettingsExtension.GenerateField(Context, field.Name, item.ScreenBlock.DataSource.Entity, field.EntityProperty)));
                this.Write(",\r\n            Title = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(Context.Resources.GetResource(field)));
                this.Write(",\r\n            LineCount = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(field.LineCount == 0 ? 1 : field.LineCount));
                this.Write(",    \r\n            IsEndLine = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(field.IsEndLine.ToString().ToLower()));
                this.Write(",       \r\n");

                var format = ScriptObject.GetFormatKey(field);

                if (format != null)
                {
                    this.Write("            Format = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(format));
                    this.Write(",\r\n");
                }

                PrintEnumViewer(field);

                if (field.LabelOnTop)
                {
                    this.Write("            LabelOnTop = true,\r\n");
                }
                
                this.Write("        });\r\n");

                if (isEnabledField)
                {
                    this.PopIndent();
                    this.Write("        }\r\n");
                }
            }

            this.Write("        return new DetailsDataBlockContent\r\n        {\r\n");

            if (!string.IsNullOrEmpty(block.CustomKey))
            {
                this.Write("            CustomKey = \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(block.CustomKey));
                this.Write("\",\r\n");
            }

            this.Write("\r\n            Fields = fields.ToArray()\r\n        };\r\n");
        }

        private void PrintChartDataBlockMethod(BlockRegion item, IChartLikeScreenBlock block)
        {
            var category = block.CategorySeries;

            this.Write("        var categories = new ChartDataBlockContentSeries\r\n        {\r\n            Field = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(GuiSettingsExtension.GenerateField(Context, category.Name, item.ScreenBlock.DataSource.Entity, category.EntityProperty)));
            this.Write(",\r\n            Title = \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(category.DisplayName));
            this.Write("\",\r\n");

            var catFormat = ScriptObject.GetFormatKey(category);

            if (catFormat != null)
            {
                this.Write("            Format = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(catFormat));
                this.Write(",\r\n");
            }

            if(category.DateGrouping != ChartDateGrouping.None)
            {
                this.Write($"            DateGrouping = \"{category.DateGrouping}\",\r\n");
            }

            this.Write("        };\r\n\r\n        var series = new List<ChartDataBlockContentSeries>(");
            this.Write(this.ToStringHelper.ToStringWithCulture(block.Series.Count));
            this.Write(");\r\n\r\n");

            foreach (var series in block.Series)
            {
                this.Write("        series.Add(new ChartDataBlockContentSeries\r\n        {\r\n            Field = ");
                this.Write(this.ToStringHelper.ToStringWithCulture(GuiSettingsExtension.GenerateField(Context, series.Name, item.ScreenBlock.DataSource.Entity, series.EntityProperty)));
                this.Write(",\r\n            Title = \"");
                this.Write(this.ToStringHelper.ToStringWithCulture(series.DisplayName));
                this.Write("\",\r\n");

                var ser_format = ScriptObject.GetFormatKey(series);

                if (ser_format != null)
                {
                    this.Write("            Format = ");
                    this.Write(this.ToStringHelper.ToStringWithCulture(ser_format));
                    this.Write(",\r\n");
                }

                if (series.Aggregation != ChartAggregation.None)
                {
                    this.Write($"            Aggregation = \"{series.Aggregation}\",\r\n");
                }

                this.Write("        });\r\n");
            }

            this.Write("        return new ChartDataBlockContent\r\n        {\r\n            Title  = \"");
            this.Write(this.ToStringHelper.ToStringWithCulture(block.DisplayName));
            this.Write("\",\r\n            ChartType = ChartDataBlockContentType.");
            this.Write(this.ToStringHelper.ToStringWithCulture(block.ChartType.ToString()));
            this.Write(",\r\n            Category = categories,\r\n            Series = series.ToArray()");

            {
                var chartBlock = block;
                this.Write(",\r\n            ShowLegend = " + chartBlock.ShowLegend.ToString().ToLowerInvariant() + ",");
                this.Write("\r\n            ShowTable = " + chartBlock.ShowTable.ToString().ToLowerInvariant());

                if (block is DashboardScreenBlock dashboardBlock)
                {
                    this.Write(",\r\n            UseSharedPeriod = " + dashboardBlock.UseSharedPeriod.ToString().ToLowerInvariant());
                    
                    var periodDateSeries = dashboardBlock.PeriodDateSeries;

                    var periodDateEntityProperty = periodDateSeries.GetEffectiveEntityProperty(item.ScreenBlock.DataSource);

                    if(periodDateEntityProperty != null)
                    {
                        this.Write(",\r\n            PeriodDate = new ChartDataBlockContentSeries\r\n            {\r\n                Field = ");
                        this.Write(GuiSettingsExtension.GenerateField(Context, periodDateEntityProperty.Name, item.ScreenBlock.DataSource.Entity, periodDateEntityProperty));
                        this.Write(",\r\n                Title = \"" + periodDateSeries.DisplayName + "\"\r\n            }");
                    }
                }
            }

            this.Write("\r\n        };\r\n");

        }

        private static string GetScreenItemAddToCollection(ScreenItem parentItem, bool isLayout, string value)
        {
            string result;

            if (isLayout)
            {
                if (parentItem.Children.Count > 1)
                {
                    result = "items.Add(" + value + ")";
                }
                else
                {
                    result = "return new ScreenItem[]{" + value + "}";
                }
            }
            else
            {
                result = "return " + value;
            }

            return result;
        }

        private void PrintEnumViewer(ScreenBlockProperty property)
        {
            var viewer = ScriptObject.TryGenerateEnumViewer(property, TypesManager);

            if (string.IsNullOrEmpty(viewer))
            {
                return;
            }

            this.Write("            Viewer = ");
            this.Write(this.ToStringHelper.ToStringWithCulture(viewer));
            this.Write(",\r\n");
        }

        private static string GetScreenItemValidationCondition(ScreenItem child)
        {
            if (child.IsLayout)
            {
                return "item.Children != null";
            }

            if(child.IsContent || child.IsContentContainer)
            {
                return "item.Content != null";
            }

            if (child.Type == ScreenItemType.SplitContainer)
            {
                return "item.Panel1 != null && item.Panel2 != null";
            }

            return string.Empty;
        }
    }
}
