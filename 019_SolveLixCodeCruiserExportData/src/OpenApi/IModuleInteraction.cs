/*
 * Gives the OpenAPI export what it needs about a module. That covers its names, description and
 * domain version, and API URLs built from a path. It also looks up data types by key or from a
 * typed item, expands a handle recursively into further handles, and finds the server action
 * service for an action. Finally, it lists the public actions and entities.
 */
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
	public interface IModuleInteraction
	{
		string Name { get; }
		string ApplicationName { get; }
		string Description { get; }
		Version DomainVersion { get; }

		Uri GetApiUrl(string path);

		IDataType GetDataType(Guid dataTypeKey);
		DataTypeHandle GetDataTypeHandle(ITyped typed);
		IEnumerable<DataTypeHandle> GetDataTypeHandlesRecursive(DataTypeHandle dataTypeHandle);
		ServerActionImplementationService GetServerActionService(IActionImplementation action);

		IEnumerable<IActionImplementation> GetPublicActions();
		IEnumerable<IEntity> GetPublicEntities();
	}
}
