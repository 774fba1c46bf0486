/*
 * A file storage tree item that exposes its settings and its storage kind.
 */
using SolveLix.Data.Contracts;
using SolveLix.DatatypeSystem.Contracts;
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.FileStorages
{
    public interface IFileStorage : ITreeItemModel
    {
        IFileStorageSettings Settings { get; }

        FileStorageType Type { get; }
    }
}
