/*
 * Writes the C# source of an abstract screen view model base class into the generation buffer and
 * returns that text. The output has, in order: usings, a protected constructor that stores each
 * used service and creates each data block and command, protected properties for those objects,
 * name-based GetDataBlock and GetCommand lookups, and overridable hooks for each block and action.
 * All input comes from ScriptObject (UsedServices, DataBlocks, Actions) and Context (namespace,
 * class name, types manager). Each of the three collections is walked more than once, and the
 * generated code only compiles if the property names written in the constructor match those in the
 * declarations and lookups.
 */
namespace SolveLix.CodeCruiser.Export.Templates.Transformation.WindowsClient.Common.Screens
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using SolveLix.CodeCruiser.Data.Contracts.Export;
    using SolveLix.CodeCruiser.Data.Screens;
    using SolveLix.CodeCruiser.Export.Data.ActionImplementations.Methods;
    using SolveLix.CodeCruiser.Export.Data.Actions.Service;
    using SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete;
    using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
    using SolveLix.CodeCruiser.Export.Data.Contracts.Templates;
    using SolveLix.CodeCruiser.Export.Data.Screens.ViewModels;
    using SolveLix.CodeCruiser.Export.Templates.Transformation.ActionServices;
    
    /// <summary>
    /// Class to produce the template output
    /// </summary>
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.TextTemplating", "16.0.0.0")]
    public class CodeBehindScreenViewModelTemplate : BaseTransformation<CodeBehindScreenViewModelExport>
    {

/// <summary>
/// Builds the whole class in one pass, and the order of the Write calls is the order of the
/// generated source. Every loop below must close its own braces in the emitted text, or the output
/// stops compiling.
/// </summary>
public override string TransformText()
{
    // Namespaces of the used services are passed together with a fixed list and the namespaces
    // from Usings. The generated body uses types such as ScreenViewModel, ScreenCommandFactory,
    // IRowStyle and PropertyChangedEventArgs, so dropping an entry can break the output.
    this.PrintUsings(this.ScriptObject.UsedServices.Select(s => s.GetNamespace(this.Usings)),
        "System",
        "System.ComponentModel",
        "System.Collections.Generic",
        "System.Linq",
        "System.Runtime.Remoting.Messaging",
        "BusinessFramework.Client.Common.Screens",
        "BusinessFramework.Client.Common.Screens.DataBlocks",
        "BusinessFramework.Client.Contracts.Actions",
        "BusinessFramework.Client.Contracts.Screens",
        "BusinessFramework.Client.Contracts.Screens.DataBlocks",
        "BusinessFramework.Client.Contracts.Wizards",
        "BusinessFramework.Contracts",
        "BusinessFramework.Contracts.Actions",
        "BusinessFramework.Contracts.Reporting",
        "{0}.Client.Contracts.BusinessObjects",
        "{0}.Client.Services.Contracts.DomainModel",
        "{0}.Common.Properties",
        "{0}.Common.Wizards",
        this.Usings.ServerActionServiceInterfaces,
        this.Usings.ClientActionServiceInterfaces,
        this.Usings.Entities,
        this.Usings.EntityKeys,
        this.Usings.FileLink,
        this.Usings.FileData,
        this.Usings.EnumTypes,
        this.Usings.CustomTypes
        );

            this.Write("\r\nnamespace ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.Namespace));
            
            // The emitted class is abstract and derives from ScreenViewModel, so only a subclass
            // can be instantiated.
            this.Write("\r\n{\r\n    public abstract class ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            
            // The protected constructor matches the abstract class, since only subclasses call it.
            this.Write(" : ScreenViewModel\r\n    {\r\n        protected ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(this.Context.ClassName));
            
            this.Write("(");
            
            // The same GetDependenciesParams call appears in the screen template: with true it
            // builds that subclass's parameter list, and with false it builds the base call's
            // arguments. Both must line up with this list.
            this.Write(this.ToStringHelper.ToStringWithCulture(this.ScriptObject.GetDependenciesParams(true)));
            
            this.Write(")\r\n        {\r\n");
            
// Each used service becomes an assignment of the constructor variable to its property, and that
// property is declared in the Dependencies section further down.
foreach(UsedService serv in this.ScriptObject.UsedServices){
            
            this.Write("            ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(serv.PropertyName));
            
            this.Write(" = ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(serv.VariableName));
            
            this.Write(";\r\n");
            
}
            
            this.Write("\r\n            //DataBlocks\r\n");
            
  // Each block is created with new before its handler is attached. The subscription needs the
  // instance, so these two statements must stay in this order.
  foreach(ScreenDataBlockViewModelExport dataBlock in this.ScriptObject.DataBlocks){
            
            this.Write("            ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(dataBlock.PropertyName));
            
            this.Write(" = new ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(dataBlock.GetDataBlockClassName(this.Context.TypesManager)));
            
            this.Write("(");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(dataBlock.GetConstructorParameters()));
            
            this.Write(");\r\n");
            
                // The same HasPropertyChangedHandler flag controls whether the handler method is
                // written in the Data Blocks region. A subscription therefore never points at a
                // method that was not emitted.
                if(dataBlock.HasPropertyChangedHandler){
            
            this.Write("            ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(dataBlock.PropertyName));
            
            this.Write(".PropertyChanged += ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(dataBlock.PropertyChangedHandlerName));
            
            this.Write(";\r\n");
            
                }
            
            }
            
            this.Write("            //Actions\r\n");
            
 // Commands are built through ScreenCommandFactory, with the action name as the first argument.
 // For example, an action "Save" that has a return type, with DoMethodName DoSave, emits
 // ScreenCommandFactory.CreateFunc("Save", DoSave, <CanExecuteMethodName>), and without a return
 // type it emits Create.
 foreach(var act in this.ScriptObject.Actions){
            
            this.Write("            ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.PropertyName));
            
            this.Write(" = ScreenCommandFactory.Create");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.Action.HasReturnType(this.TypesManager) ? "Func" : string.Empty));
            
            this.Write("(\"");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.Action.Name));
            
            this.Write("\", ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.DoMethodName));
            
            this.Write(", ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.CanExecuteMethodName));
            
            this.Write(");\r\n");
            
}
            
            // Closes the constructor, and then the property declarations begin.
            this.Write("        }\r\n\r\n        //Dependencies\r\n");
            
  // The properties have private setters, so in the emitted class only the constructor above
  // assigns them.
  foreach(UsedService serv in this.ScriptObject.UsedServices){
            
            this.Write("        protected ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(serv.Type));
            
            this.Write(" ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(serv.PropertyName));
            
            this.Write(" { get; private set; }\r\n\r\n");
            
}
            
            this.Write("\r\n        //DataBlocks\r\n");
            
  // The type comes from the same GetDataBlockClassName call used in the constructor, so the
  // declared type matches the object created there.
  foreach(ScreenDataBlockViewModelExport dataBlock in this.ScriptObject.DataBlocks){
            
            this.Write("        protected ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(dataBlock.GetDataBlockClassName(this.Context.TypesManager)));
            
            this.Write(" ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(dataBlock.PropertyName));
            
            this.Write(" { get; private set; }\r\n");
            
            }
            
            this.Write("        //Actions\r\n");
            
  // Every command property is typed ScreenCommand, whether it was built with Create or CreateFunc.
  foreach(var act in this.ScriptObject.Actions){
            
            this.Write("        protected ScreenCommand ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.PropertyName));
            
            this.Write(" { get; private set; }\r\n");
            
            }
            
            // The emitted GetDataBlock switches on the block name, and an unknown name throws
            // ArgumentOutOfRangeException. On a sealed view model only a block that is already
            // enabled is returned, and any other block throws. Otherwise the block is enabled on
            // request and then returned. GetCommand, written at the end of this string, follows
            // the same pattern for actions.
            this.Write("\r\n        public sealed override IScreenBlockViewModel GetDataBlock(string dataBlo" +
                    "ckName)\r\n        {\r\n            ScreenBlockViewModel result;\r\n            swi" +
                    "tch (dataBlockName)\r\n            {\r\n");
            
 // There is one case per block, keyed by Name, and it returns the block's PropertyName. Two blocks
 // with the same Name would produce duplicate case labels, and the generated code would fail to
 // compile.
 foreach (var db in this.ScriptObject.DataBlocks){
            
            this.Write("                case \"");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.Name));
            
            this.Write("\":\r\n                    result = ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.PropertyName));
            
            this.Write(";\r\n                    break;\r\n");
            
            }
            
            this.Write("                default:\r\n                    throw new ArgumentOutOfRange" +
                    "Exception(\"dataBlockName\", \"Unknown data block settings\");\r\n            " +
                    "}\r\n\r\n            if (IsSealed)    \r\n            {\r\n                if (r" +
                    "esult.IsEnabled)\r\n                {\r\n                    return result;\r\n " +
                    "               }\r\n                throw new ArgumentOutOfRangeException(\"act" +
                    "ionName\", \"Try get disabled data block from sealed screenviewmodel\");\r\n     " +
                    "       }\r\n            result.Enable();\r\n            return result;\r\n        " +
                    "}\r\n\r\n        public sealed override IScreenCommand GetCommand(string actionName)\r\n" +
                    "        {\r\n            ScreenCommand result;\r\n            switch (actionName" +
                    ")\r\n            {\r\n");
            
 // Commands are keyed by Action.Name, which is the same string passed to ScreenCommandFactory in
 // the constructor.
 foreach (var db in this.ScriptObject.Actions){
            
            this.Write("                case \"");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.Action.Name));
            
            this.Write("\":\r\n                    result = ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.PropertyName));
            
            this.Write(";\r\n                    break;\r\n");
            
            }
            
            this.Write("                default:\r\n                    throw new ArgumentOutOfRange" +
                    "Exception(\"actionName\", \"Unknown screen action\");\r\n            }\r\n\r\n       " +
                    "     if (IsSealed)    \r\n            {\r\n                if (result.IsEnabled" +
                    ")\r\n                {\r\n                    return result;\r\n                }" +
                    "\r\n                throw new ArgumentOutOfRangeException(\"actionName\", \"Try" +
                    " get disabled action from sealed screenviewmodel\");\r\n            }\r\n       " +
                    "     result.Enable();\r\n            return result;\r\n        }\r\n\r\n        #reg" +
                    "ion    Data Blocks\r\n");
            
 // Every block gets a row style hook, and blocks with HasDataFunc also get a data query method.
 foreach(ScreenDataBlockViewModelExport db in this.ScriptObject.DataBlocks){
            
     // The query method returns IQueryable of the block's data class and receives the QuickFilter
     // from the caller.
     if(db.HasDataFunc){
            
            this.Write("        protected virtual IQueryable<");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.DataClassName));
            
            this.Write("> ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.GetDataFuncName));
            
            this.Write("(QuickFilter filter)\r\n        {\r\n");
            
                // Dependent blocks read values from the ActiveItem of other blocks. Each tuple
                // holds a local name, a block property and a member of ActiveItem. For example,
                // ("customerId", "Customers", "Id") emits if(Customers.ActiveItem == null) return
                // null; and then var customerId = Customers.ActiveItem.Id;.
                if(db.HasDepends){
            
            this.Write("            if(");
            
            // The null checks are joined with " || ", so the method returns null if any one master
            // block has no active item. Blocks A and B give A.ActiveItem == null || B.ActiveItem
            // == null.
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(" || ", db.GetDependsVariables().Select(v => string.Format("{0}.ActiveItem == null", v.Item2)))));
            
            this.Write(")\r\n            {\r\n                return null;\r\n            }\r\n");
            
                // The locals are written after the null check, so the ActiveItem dereferences only
                // run once every master has an item.
                foreach(Tuple<string, string, string> i in db.GetDependsVariables()){
            
            this.Write("            var ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(i.Item1));
            
            this.Write(" = ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(i.Item2));
            
            this.Write(".ActiveItem.");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(i.Item3));
            
            this.Write(";\r\n");
            
                }
            
                }
                
                  // GetWhereCondition is called with a null second argument. When it returns null
                  // or an empty string, the query is returned unfiltered; otherwise the text is
                  // wrapped in .Where(...) after GetObjects(filter).
                  var where = db.GetWhereCondition(this.Context, null); 
            
            this.Write("\r\n            return ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.CollectionManager.PropertyName));
            
            this.Write(".GetObjects(filter)");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(!string.IsNullOrEmpty(where) ? string.Format(".Where({0})", where) : string.Empty));
            
            this.Write(";\r\n        }\r\n\r\n");
            
    }
            
            // This hook is written for every block, unlike the data method. By default it returns
            // null, and a subclass can override it.
            this.Write("        protected virtual IRowStyle ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.GetRowStyleFuncName));
            
            this.Write("(");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.DataClassName));
            
            this.Write(" ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.DataParameterName));
            
            this.Write(")\r\n        {\r\n            return null;\r\n        }\r\n\r\n");
            
    // The emitted handler only reacts to a change of the "ActiveItem" property, and inside that
    // check it updates the child blocks.
    if(db.HasPropertyChangedHandler){
            
            this.Write("        protected virtual void ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.PropertyChangedHandlerName));
            
            this.Write("(object sender, PropertyChangedEventArgs e)\r\n        {\r\n            if (e.Pr" +
                    "opertyName == \"ActiveItem\")\r\n            {            \r\n");
            
                // Each Subjects relation looks up the child block by BlockRegion. A relation whose
                // child is not among DataBlocks gives null and is skipped, so no code is emitted
                // for it.
                foreach(ScreenBlockRelation relationship in db.Subjects){
                    var blockToRaise = this.ScriptObject.DataBlocks.FirstOrDefault(d => d.BlockRegion == relationship.Child);
                    
                    if(blockToRaise != null){
            
            this.Write("\r\n                if(");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(blockToRaise.PropertyName));
            
            this.Write(".IsEnabled)\r\n                {\r\n");
            
                        // A MultiItems child is told to Select the parent's new ActiveItem. Any
                        // other kind of child only gets RaiseDataChanged. At runtime both are
                        // guarded by the child's IsEnabled.
                        if(blockToRaise.Type == ScreenDataBlockViewModelType.MultiItems){
            
            this.Write("                    ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(blockToRaise.PropertyName));
            
            this.Write(".Select(");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(db.PropertyName));
            
            this.Write(".ActiveItem);\r\n");
            
                        }
                        else{
            
            this.Write("                    ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(blockToRaise.PropertyName));
            
            this.Write(".RaiseDataChanged();\r\n");
            
                        }
            
            this.Write("                }\r\n");
            
                    }
                }
            
            // Closes the ActiveItem check. The command refreshes below are written after it, so
            // they run on every property change of the block, not only on ActiveItem changes.
            this.Write("            }\r\n");
            
                // For each subject action that is enabled, the handler raises
                // RaiseCanExecuteChanged so the command re-checks whether it can run.
                foreach(IScreenViewModelActionExport act in db.SubjectActions){
            
            this.Write("\r\n            if(");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.PropertyName));
            
            this.Write(".IsEnabled)\r\n            {\r\n                ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.PropertyName));
            
            this.Write(".RaiseCanExecuteChanged();\r\n            }\r\n");
            
            }
            
            this.Write("        }\r\n");
            
    }
 }
            
            this.Write("        #endregion\r\n        #region    Actions\r\n");
            
 // Each action gets a Do method, whose body comes from Context.Transform for the current platform,
 // and a CanExecute method.
 foreach(var act in this.ScriptObject.Actions){
            
            this.Write("        protected virtual ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.GetDoMethodClrReturnType(this.TypesManager)));
            
            this.Write(" ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.DoMethodName));
            
            this.Write("(ScreenActionCommand command)\r\n        {\r\n");
            
   // PushIndent adds eight spaces to every line written by the transformed body. PopIndent must
   // follow, or all later output would stay indented.
   this.PushIndent("        "); 
            
            this.WriteLine(this.Context.Transform(act, this.Platform)); 
            
   this.PopIndent(); 
            
            this.Write("\r\n        protected virtual bool ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(act.CanExecuteMethodName));
            
            this.Write("()\r\n        {         \r\n");
            
           // Conditions come only from inputs with HasCondition. They are joined with " && " and
           // negated, so CanExecute returns false unless all of them hold. For example, "a !=
           // null" and "b > 0" emit if(!(a != null && b > 0)) return false.
           var conditions = act.Action.Inputs.Where(i => i.HasCondition).Select(i => i.Condition).ToArray(); 
            
           if(conditions.Length > 0){
            
            this.Write("           if(!(");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(string.Join(" && ", conditions)));
            
            this.Write("))\r\n           {\r\n               return false;\r\n           }\r\n");
            
           }
            
         // For CustomServer and CustomClient actions, the final answer comes from the custom
         // service's CanExecute clause method. The cast to ICustomActionExport relies on actions
         // of these two types implementing it, and any other type would throw InvalidCastException
         // during generation.
         if(act.Action.ActionType == SolveLix.CodeCruiser.Data.Contracts.Actions.ActionType.CustomServer || act.Action.ActionType == SolveLix.CodeCruiser.Data.Contracts.Actions.ActionType.CustomClient){
                var ap = (ICustomActionExport)act.Action;
                var parameters = ap.GetParameters(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Clause);

                // Only inputs whose Usage has the Clause flag are copied into locals, and the same
                // flag selects the arguments in parameters. The locals therefore exist before the
                // call that uses them.
                this.PrintInputsToLocalVariables(ap.Inputs.Where(i => i.Usage.HasFlag(SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations.ActionParameterUsingType.Clause)), "           ");
            
            this.Write("           \r\n           return ");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(ap.CustomService.PropertyName));
            
            this.Write(".");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(ap.Implementation.GetCanExecuteClauseMethodName()));
            
            this.Write("(");
            
            this.Write(this.ToStringHelper.ToStringWithCulture(parameters));
            
            this.Write(");\r\n");
            
            }
            else{
            
            // Actions that are not custom return true once the input conditions above have passed.
            this.Write("           return true;\r\n");
            
            }
            
            this.Write("        }\r\n\r\n");
            
}
            
            // Closes the Actions region, the class and the namespace. The next line returns the
            // accumulated buffer.
            this.Write("        #endregion\r\n    }\r\n}");
            return this.GenerationEnvironment.ToString();
        }
    }
}
