/*
 * Base for exported action descriptions: stores the name, the input declarations and a
 * result-class flag, and merges the services the inputs use with any extra services a subclass
 * reports. Subclasses supply the action type and the return type name, and that name decides
 * HasReturnType.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service;

public abstract class ActionExport: IActionExport
{
    protected ActionExport(string name, InputDeclarations inputs, bool hasResultDataClass=false)
    {
        this.Name = name;
        this.HasResultDataClass = hasResultDataClass;
        // A null inputs argument becomes an empty InputDeclarations, so Inputs is never null and
        // GetUsedServices can call it directly.
        this.Inputs = inputs?? new InputDeclarations();
    }

    public string OwnerName { get;  internal set;}

    public string Name { get; private set; }

    public abstract ActionType ActionType { get; }

    public InputDeclarations Inputs { get; private set; }

    public IEnumerable<UsedService> GetUsedServices()
    {
        IEnumerable<UsedService> usedServices = Inputs.GetUsedServices();

        var extraUsedServices = GetExtraUsedServices();

        if (extraUsedServices != null)
        {
            // Union removes duplicates using UsedService equality. The base GetExtraUsedServices
            // returns null, which leaves the services from the inputs unchanged.
            usedServices = usedServices.Union(extraUsedServices);    
        }

        return usedServices;
    }

    protected virtual IEnumerable<UsedService> GetExtraUsedServices()
    {
        return null;
    }

    public bool HasResultDataClass { get; private set; }

    public abstract string GetClrReturnTypeName(IExportDataTypeManager typesManager);

    public bool HasReturnType(IExportDataTypeManager typesManager)
    {
        // Only the exact string "void" means there is no return type.
        return GetClrReturnTypeName(typesManager) != "void";
    }
}
