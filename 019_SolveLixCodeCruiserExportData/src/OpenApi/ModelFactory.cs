/*
 * Chooses which OpenAPI generator handles a given model object or data type, and exposes the three
 * sub-factories those generators share. Operation factories are chosen by the kind of system
 * object. Schema factories are chosen by the kind of data type, which is looked up through the
 * module interaction service. Every created generator except the CLR schema one receives this
 * factory, which gives it access to the sub-factories and to further schema factories. Kinds that
 * match no check end in NotSupportedException.
 */
using System;
using SolveLix.CodeCruiser.Data.Contracts.Actions.Implementations;
using SolveLix.CodeCruiser.Data.Contracts.Common;
using SolveLix.CodeCruiser.Data.Contracts.Objects;
using SolveLix.CodeCruiser.Data.Contracts.Types;
using SolveLix.DatatypeSystem.Contracts;

namespace SolveLix.CodeCruiser.Export.Data.OpenApi
{
    internal sealed class ModelFactory : IModelFactory
    {
        /// <summary>
        /// Resolves data types by Guid in CreateSchemaFactory and is passed on to the action
        /// operation factory and to the non-CLR schema factories.
        /// </summary>
        private readonly IModuleInteraction _moduleInteraction;

        public ModelFactory(
            IModuleInteraction moduleInteraction,
            IOpenApiModelFactory openApiModelFactory,
            IODataModelFactory oDataModelFactory,
            IFrameworkModelFactory frameworkModelFactory)
        {
            _moduleInteraction = moduleInteraction;
            OpenApi = openApiModelFactory;
            OData = oDataModelFactory;
            Framework = frameworkModelFactory;
        }

        #region IModelFactory Members

        public IOpenApiModelFactory OpenApi { get; }

        public IODataModelFactory OData { get; }

        public IFrameworkModelFactory Framework { get; }

        public IOpenApiOperationFactory CreateOperationFactory(ISysObject sysObject)
        {
            if (sysObject == null)
            {
                throw new ArgumentNullException(nameof(sysObject));
            }

            // The entity check runs before the action check, so an object that implements both
            // interfaces gets the entity operation factory.
            if (sysObject is IEntity entity)
            {
                return new OpenApiEntityOperationFactory(entity, this);
            }

            if (sysObject is IActionImplementation actionImplementation)
            {
                return new OpenApiActionOperationFactory(actionImplementation, _moduleInteraction, this);
            }

            throw new NotSupportedException(
                $"{sysObject.GetType()} type not supported");
        }

        public IOpenApiSchemaFactory CreateSchemaFactory(DataTypeHandle dataTypeHandle)
        {
            IDataType dataType = _moduleInteraction.GetDataType(dataTypeHandle.Guid);
            // A handle whose Guid resolves to no data type yields null rather than an exception,
            // so callers must handle a missing schema factory.
            if (dataType == null)
            {
                return null;
            }

            // The checks run in this order and the first match wins. The CLR factory needs only
            // the type and the handle, while every later branch also passes the module interaction
            // service and this factory.
            if (dataType is ClrDataType clrDataType)
            {
                return new OpenApiClrSchemaFactory(
                    clrDataType,
                    dataTypeHandle
                );
            }

            if (dataType is CustomDataType customDataType)
            {
                return new OpenApiCustomSchemaFactory(
                    customDataType,
                    dataTypeHandle,
                    _moduleInteraction,
                    this
                );
            }

            if (dataType is IEntityDataType entityType)
            {
                return new OpenApiEntitySchemaFactory(
                    entityType,
                    dataTypeHandle,
                    _moduleInteraction,
                    this
                );
            }

            if (dataType is EnumDataType enumDataType)
            {
                return new OpenApiEnumSchemaFactory(
                    enumDataType,
                    dataTypeHandle,
                    _moduleInteraction,
                    this
                );
            }

            if (dataType is FileDataType file)
            {
                return new OpenApiFileSchemaFactory(
                    file,
                    dataTypeHandle,
                    _moduleInteraction,
                    this
                );
            }

            if (dataType is ReportType report)
            {
                return new OpenApiReportSchemaFactory(
                    report,
                    dataTypeHandle,
                    _moduleInteraction,
                    this
                );
            }

            throw new NotSupportedException(
                $"{dataType.GetType()} type not supported");
        }

        #endregion
    }
}
