/*
 * A named holder of data types and data objects that also resolves value formats and hands out its
 * type manager and global expression links manager. It lists wizards, client and server global
 * contexts, and file storages. It also exposes a default database connection and default file
 * storage. Its editable metadata covers the author, created date, description, application name,
 * solution file name and namespace prefix.
 */
using SolveLix.DatatypeSystem.Contracts;
using System;
using System.Collections.Generic;
using SolveLix.CodeCruiser.Data.Contracts.Connections;
using SolveLix.CodeCruiser.Data.Contracts.Contexts;
using SolveLix.CodeCruiser.Data.Contracts.FileStorages;
using SolveLix.CodeCruiser.Data.Contracts.Formatting;
using SolveLix.CodeCruiser.Data.Contracts.Wizards;

namespace SolveLix.CodeCruiser.Data.Contracts.Solution
{
    public interface IModule : INamedObject, IDataTypeHolder, IDataObjectContainer, IValueFormattingManager
    {
        IDataTypeManager GetTypesManager();

        IGlobalExpressionLinksManager GetLinksManager();

        void EnsureScreenItemNames();

        IEnumerable<IWizard> Wizards { get; }

        IEnumerable<IGlobalContext> ClientGlobalContexts { get; }

        IEnumerable<IGlobalContext> ServerGlobalContexts { get; }
        
        IEnumerable<IFileStorage> FileStorages { get; }

        string? Author { get; set; }

        DateTime CreatedDate { get; set; }

        string? Description { get; set; }

        string? ApplicationName { get; set; }
        
        IDatabaseConnection DefaultConnection { get; }
        
        IFileStorage DefaultFileStorage { get; }

        string? SolutionFileName { get; set; }

        string NamespacePrefix { get; set; }

    }
}
