namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WebAngular.Actions
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	/// <summary>
	/// Class to produce the template output
	/// </summary>
	
	#line 1 "web/ChangeStatusScreenActionTemplate.tt"
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
	public class ChangeStatusScreenActionTemplate : SolveLix.CodeCruiser.Export.Data.Contracts.Templates.BaseTransformation<SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete.ChangeStatusActionExport>
	{
/// <summary>
/// Create the template output
/// </summary>
public override string TransformText()
{
            
            #line 6 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write("    //ChangeStatus\r\n    ");
            
            #line default
            #line hidden
            
            #line 7 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Name));
            
            #line default
            #line hidden
            this.Write(" (declaration, contextState) {\r\n\r\n");
            
            #line 9 "web/ChangeStatusScreenActionTemplate.tt"
            if (ScriptObject.Keys.Count == 1) {
            
            #line default
            #line hidden
            this.Write("       var key = ");
            
            #line 10 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Keys.First().GetValue()));
            
            #line default
            #line hidden
            this.Write(";\r\n");
            
            #line 11 "web/ChangeStatusScreenActionTemplate.tt"
            }
            else {
            
            #line default
            #line hidden
            this.Write("       var key = { ");
            
            #line 12 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", ScriptObject.Keys.Select(c => $"{c.Name}: {c.GetValue()}"))));
            
            #line default
            #line hidden
            this.Write(" };\r\n");
            
            #line 13 "web/ChangeStatusScreenActionTemplate.tt"
            }
            
            #line default
            #line hidden
            
            #line 14 "web/ChangeStatusScreenActionTemplate.tt"
    List<string> DependsOnItems = ScriptObject.DependsOnBlocks.OrderBy(v=>v).ToList();
    var domainManagement = ScriptObject.DomainManagementService.VariableName;

            
            #line default
            #line hidden
            this.Write("       \r\n       var statusOptions = ");
            
            #line 17 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.GetStatusOptionsLiteralForJs()));
            
            #line default
            #line hidden
            this.Write(";\r\n       var __dms = this.");
            
            #line 18 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(domainManagement));
            
            #line default
            #line hidden
            this.Write(";\r\n       if (typeof __dms.changeStatusWithPicker !== 'function') {\r\n           " +
                    "__dms.changeStatusWithPicker = function(entityControllerName, key, statusFieldNa" +
                    "me, options) {\r\n               var self = this;\r\n               var modal = s" +
                    "elf.messageBoxService.modalWindowService;\r\n               var list = Array.isArra" +
                    "y(options) ? options.slice() : [];\r\n               if (!list.length) {\r\n            " +
                    "       return self.$q.reject('no_status_options');\r\n               }\r\n            " +
                    "   var caption = self.$translate.instant('change_status_form_caption');\r\n          " +
                    "     var okButton = self.$translate.instant('change_status_form_ok_button');\r\n    " +
                    "           var cancelButton = self.$translate.instant('change_status_form_cancel_bu" +
                    "tton');\r\n               if (caption === 'change_status_form_caption') { caption =" +
                    " 'Change status'; }\r\n               if (okButton === 'change_status_form_ok_butto" +
                    "n') { okButton = 'OK'; }\r\n               if (cancelButton === 'change_status_form_" +
                    "cancel_button') { cancelButton = 'Cancel'; }\r\n               return modal.show({\r\n" +
                    "                   title: caption,\r\n                   width: \'420px\',\r\n           " +
                    "        template: \'<div class=\"confirmation-dialog-content\"><div class=\"confirmati" +
                    "on-dialog-message\"><select class=\"form-control\" ng-model=\"selectedValue\" ng-option" +
                    "s=\"option.value as option.name for option in statusOptions\"></select></div><div c" +
                    "lass=\"confirmation-dialog-buttons-panel\"><button type=\"button\" class=\"btn btn-prim" +
                    "ary\" ng-click=\"ok()\" ng-disabled=\"selectedValue === undefined || selectedValue ===" +
                    " null\">{{okText}}</button><button type=\"button\" class=\"btn btn-default\" ng-click=" +
                    "\"cancel()\">{{cancelText}}</button></div></div>\',\r\n                   controller:" +
                    " [\'$scope\', function ($scope) {\r\n                       $scope.statusOptions = li" +
                    "st;\r\n                       $scope.selectedValue = list[0].value;\r\n                   " +
                    "    $scope.okText = okButton;\r\n                       $scope.cancelText = cancelButt" +
                    "on;\r\n                       $scope.ok = function () { modal.confirm($scope.$id, $sco" +
                    "pe.selectedValue); };\r\n                       $scope.cancel = function () { modal.h" +
                    "ide($scope.$id); };\r\n                   }]\r\n               }).promise.then(func" +
                    "tion (statusValue) {\r\n                   return self.changeStatus(entityController" +
                    "Name, key, statusFieldName, statusValue);\r\n               });\r\n           };\r\n    " +
                    "   }\r\n       return __dms.changeStatusWithPicker(\'");
            
            #line 41 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.EntityClassName));
            
            #line default
            #line hidden
            this.Write("Api\', key, \'");
            
            #line 41 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.StatusFieldCodeName));
            
            #line default
            #line hidden
            this.Write("\', statusOptions);\r\n    }\r\n    ");
            
            #line 42 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Name));
            
            #line default
            #line hidden
            this.Write("PostExecute (result, declaration, contextState) {    \r\n        return contextSta" +
                    "te.refresh([\"");
            
            #line 43 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.OwnerName));
            
            #line default
            #line hidden
            this.Write("\"]);\r\n    }\r\n\r\n    ");
            
            #line 46 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Name));
            
            #line default
            #line hidden
            this.Write("CanExecute (contextState) {    \r\n       return ");
            
            #line 47 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(" && ", DependsOnItems.Select(b => $"contextState.{b} && contextState.{b}.activeItem"))));
            
            #line default
            #line hidden
            this.Write(";\r\n    }\r\n    \t\r\n\tget ");
            
            #line 50 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(ScriptObject.Name));
            
            #line default
            #line hidden
            this.Write("CanExecuteDependsOn () {\r\n\t return [");
            
            #line 51 "web/ChangeStatusScreenActionTemplate.tt"
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(", ", DependsOnItems.Select(b => $"'{b}'"))));
            
            #line default
            #line hidden
            this.Write("];\r\n\t}\r\n");
            return this.GenerationEnvironment.ToString();
}
	}
	#line default
}
