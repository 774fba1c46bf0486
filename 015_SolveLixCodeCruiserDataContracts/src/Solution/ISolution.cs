using SolveLix.Data.Contracts;
using SolveLix.CodeCruiser.Data.Contracts.Resources;
using System;

namespace SolveLix.CodeCruiser.Data.Contracts.Solution
{
    /// <summary>
    /// Root of a designer project; disposable, so release it when closed.
    /// </summary>
    public interface ISolution : ITreeItemModel, IDisposable, IDataObjectContainer
    {
        SolutionSettings Settings { get; }

        IModule Module { get; }

        IResourceManager ResourceManager { get; }
        
        /// <summary>
        /// True until the solution has been saved to a path.
        /// </summary>
        bool IsNew { get; }
        
        string SolutionPath { get; }
        
        SerializationType SerializationType { get; }
        
        /// <summary>
        /// Null path and None type keep the current values where supported.
        /// </summary>
        void Save(string? solutionPath = null, SerializationType type = SerializationType.None, string? migrationPath = null);
    }

    /// <summary>
    /// Storage format of the project; None means not chosen.
    /// </summary>
    public enum SerializationType
    {
        None,
        
        YamlProject,
        
        BinaryProject,

        /// <summary>
        /// The YAML project folder under the name its loaders and savers use.
        /// </summary>
        Json = YamlProject,

        /// <summary>
        /// The binary project package (.ccsx) under the name its loaders and savers use.
        /// </summary>
        Binary = BinaryProject
    }
}
