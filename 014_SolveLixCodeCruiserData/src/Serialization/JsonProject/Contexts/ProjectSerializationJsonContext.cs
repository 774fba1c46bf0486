/*
 * Base class for project serialization formats, with one subclass for JSON and one for YAML.
 * Create picks the subclass and sets how many workers it may use. Both formats take
 * JsonSerializerOptions for Serialize and Deserialize.
 */
using System;
using System.IO;
using System.Text.Json;
using YamlDotNet.Core;
using YamlDotNet.Core.Events;
using YamlDotNet.RepresentationModel;
using YamlDotNet.Serialization;
using YamlDotNet.Serialization.NamingConventions;

namespace SolveLix.CodeCruiser.Data.Serialization.JsonProject.Contexts
{
    public abstract class ProjectSerializationJsonContext
    {
        #region Public Variables

        /// <summary>
        /// False when the count is 1, so parallel=true on a single-core machine still reports no
        /// parallelism.
        /// </summary>
        public bool Parallel { get { return ParallelCount > 1; } }
        /// <summary>
        /// Instances built directly default to the processor count.
        /// </summary>
        public int ParallelCount { get; set; } = Environment.ProcessorCount; 

        public abstract JsonSerializationType SerializationType { get; }

        public abstract string FileExtension { get; }

        #endregion

        public static ProjectSerializationJsonContext Create(JsonSerializationType type, bool parallel)
        {
            int count = parallel ? Environment.ProcessorCount : 1;
            switch (type)
            {
                case JsonSerializationType.json: return new JsonProjectSerializationJsonContext { ParallelCount = count };
                case JsonSerializationType.yaml: return new YamlProjectSerializationJsonContext { ParallelCount = count };
                // Any other enum value throws.
                default: throw new ArgumentOutOfRangeException();
            }
        }

        public abstract void Serialize<T>(Stream stream, T obj, JsonSerializerOptions options);
        public abstract T Deserialize<T>(Stream stream, JsonSerializerOptions options);
    }
}
