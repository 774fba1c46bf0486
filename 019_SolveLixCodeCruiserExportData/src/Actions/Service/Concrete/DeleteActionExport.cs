/*
 * Describes a delete-entity action for export. It carries the target entity, the domain management
 * service it calls, the blocks it depends on and its inputs. The key inputs are the ones linked as
 * entity keys. The result type is always the Bool type, and the domain management service is
 * reported as an extra used service next to those of the base class.
 */
using System.Collections.Generic;
using System.Linq;
using SolveLix.CodeCruiser.Data.Contracts.Actions;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Export;
using SolveLix.CodeCruiser.Data.Contracts.Link;
using SolveLix.CodeCruiser.Export.Data.Actions.Service.Inputs;
using SolveLix.CodeCruiser.Export.Data.Contracts.Stubs;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.Actions.Service.Concrete
{
    public sealed class DeleteActionExport : ActionExport, IActionWithEntityKey
    {
        public DeleteActionExport(string name,
            UsedService domainManagementService,
            InputDeclarations inputs,
            List<string> dependsOnBlocks,
            IEntity entity)
            : base(name, inputs, false)
        {
            DomainManagementService = domainManagementService;
            Entity = entity;
            // A null list is replaced with an empty one, so callers can enumerate DependsOnBlocks
            // without a null check.
            DependsOnBlocks = dependsOnBlocks ?? new List<string>();
        }

        public IEntity Entity { get; private set; }

        public List<string> DependsOnBlocks { get; private set; }

        public bool HasKey
        {
            get { return Keys.Any(); }
        }

        public bool IsMultiKey
        {
            get { return Keys.Count > 1; }
        }

        /// <summary>
        /// Key inputs are the inputs linked with LinkType.EntityKey; HasKey and IsMultiKey both read from
        /// this set, so one input gives HasKey true and IsMultiKey false.
        /// </summary>
        public IReadOnlyCollection<InputDeclaration> Keys
        {
            get { return Inputs.Get(LinkType.EntityKey); }
        }

        public UsedService DomainManagementService { get; set; }

        public string EntityClassName
        {
            // Read through Entity.OrStub(), as is the key type below.
            get { return Entity.OrStub().CodeName; }
        }

        /// <summary>
        /// Adds the domain management service to the services the base class already collects.
        /// </summary>
        protected override IEnumerable<UsedService> GetExtraUsedServices()
        {
            yield return DomainManagementService;
        }

        public override ActionType ActionType
        {
            get { return ActionType.DeleteEntity; }
        }

        public override string GetClrReturnTypeName(IExportDataTypeManager typesManager)
        {
            // Both flags false, as in every GetTypeCodeName call in these action exports.
            return typesManager.GetTypeCodeName(DataTypeGuids.Bool, false, false);
        }

        /// <summary>
        /// Maps the entity's key data type to its code name for the key parameter.
        /// </summary>
        public string GetEntityKeyManagedTypeName(IExportDataTypeManager manager)
        {
            return manager.GetTypeCodeName(Entity.OrStub().KeyDataTypeKey, false, false);
        }
    }
}
