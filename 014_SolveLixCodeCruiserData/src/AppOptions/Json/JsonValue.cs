/*
 * Base for value wrappers; exposes GetValue through the explicit IJsonValue.Value.
 */
namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{

    public abstract class JsonValue : IJsonValue
    {
        protected abstract object GetValue();

        object IJsonValue.Value => GetValue();

    }
}
