/*
 * Fluent helpers for building JsonObj trees. Each method returns the object it was called on, so
 * calls can be chained. The typed SetProperty overloads turn values into wrappers through
 * ToJsonValue before passing them to JsonObj's own SetProperty.
 */
using System;

namespace SolveLix.CodeCruiser.Data.AppOptions.Json
{
    public static class JsonValueExtensions
    {

        /// <summary>
        /// Runs the callback on the same object only when the condition is true, without breaking
        /// the chain.
        /// </summary>
        public static JsonObj If(this JsonObj obj, bool condition, Action<JsonObj> initValue)
        {
            if (condition)
            {
                initValue(obj);
            }

            return obj;
        }


        public static JsonObj SetProperty(this JsonObj obj, string name, bool? value, string description = null)
        {
            return obj.SetProperty(name, value.ToJsonValue(), description);
        }


        public static JsonObj SetProperty(this JsonObj obj, string name, decimal? value, string description = null)
        {
            return obj.SetProperty(name, value.ToJsonValue(), description);
        }


        public static JsonObj SetProperty(this JsonObj obj, string name, string value, string description = null)
        {
            return obj.SetProperty(name, value.ToJsonValue(), description);
        }

        public static JsonObj SetProperty(this JsonObj obj, string name, JsonObj value, string description = null)
        {
            return obj.SetProperty(name, value.ToJsonValue(), description);
        }

        /// <summary>
        /// Builds a fresh nested object, lets the callback fill it, then sets it as the property
        /// value.
        /// </summary>
        public static JsonObj SetProperty(this JsonObj obj, string name, Action<JsonObj> initValue,
                                          string description = null)
        {
            var valueObj = new JsonObj();

            initValue(valueObj);

            return obj.SetProperty(name, valueObj.ToJsonValue(), description);
        }

        public static JsonObj SetProperty(this JsonObj obj, string name, bool condition, Action<JsonObj> initValue,
                                          string description = null)
        {
            // When the condition is false, the property is not set and the callback never runs.
            if (!condition)
                return obj;

            var valueObj = new JsonObj();

            initValue(valueObj);

            return obj.SetProperty(name, valueObj.ToJsonValue(), description);
        }

        /// <summary>
        /// Appends a plain comment item, which is written at its position in the item order.
        /// </summary>
        public static JsonObj AddComment(this JsonObj obj, string comment)
        {
            obj.Items.Add(new JsonComment(comment));

            return obj;
        }

        /// <summary>
        /// Null inputs map to a null value, which the converter writes as null under its default
        /// options. For example, SetProperty("port", (decimal?)null) yields "port": null.
        /// </summary>
        public static JsonBoolValue ToJsonValue(this bool? value)
        {
            return value == null ? null : new JsonBoolValue(value.Value);
        }

        public static JsonNumberValue ToJsonValue(this decimal? value)
        {
            return value == null ? null : new JsonNumberValue(value.Value);
        }

        public static JsonStringValue ToJsonValue(this string value)
        {
            return value == null ? null : new JsonStringValue(value);
        }

        public static JsonObjValue ToJsonValue(this JsonObj value)
        {
            return value == null ? null : new JsonObjValue(value);
        }

    }
}
