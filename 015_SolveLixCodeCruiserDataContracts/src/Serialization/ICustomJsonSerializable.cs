/*
 * Hooks an object implements for custom JSON handling with a context: one before serialization,
 * one after deserialization with the options, and a cleanup step.
 */
using System.Text.Json;
using SolveLix.Common.Serialization;

namespace SolveLix.CodeCruiser.Data.Contracts.Serialization
{
    public interface ICustomJsonSerializable<in TContext>
    {
        void BeforeJsonSerialization(TContext context);

        void AfterJsonDeserialization(TContext context, JsonSerializerOptions options);

        void CleanUp();
    }
}
