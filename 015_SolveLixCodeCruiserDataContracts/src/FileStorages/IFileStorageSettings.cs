/*
 * File storage settings that report their kind and can be cloned.
 */
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.FileStorages
{
    public interface IFileStorageSettings
    {
        FileStorageType Type { get; }

        IFileStorageSettings Clone();
    }
}
