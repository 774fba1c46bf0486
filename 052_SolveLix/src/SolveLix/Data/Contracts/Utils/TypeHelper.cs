using System;
using System.Reflection;
using System.Linq;

namespace SolveLix.Data.Contracts.Utils
{
    /// <summary>
    /// Helper class for any convertations.
    /// </summary>
    public class TypeHelper
    {
        /// <summary>
        /// Searches in order: the calling assembly, then the entry assembly, then every assembly
        /// loaded in the current domain. Returns null if none has the type.
        /// </summary>
        public static Type GetType(string sTypeName)
        {
            // GetCallingAssembly here is the assembly of the method that called GetType.
            Type type = Assembly.GetCallingAssembly().GetType(sTypeName);
            if (type != null) return type;
            Assembly assembly = Assembly.GetEntryAssembly();
            if (assembly == null)
                return GetTypeFromDomain(sTypeName, null);
            type = assembly.GetType(sTypeName);
            if (type == null)
                return GetTypeFromDomain(sTypeName, null);
            return type;
        }

        public static Type GetTypeFromDomain(string sTypeName, AppDomain appdomain)
        {
            if (appdomain == null)
                appdomain = AppDomain.CurrentDomain;
            // Takes the first loaded assembly that knows the name, so with duplicate names the
            // load order decides the result.
            return appdomain.GetAssemblies().Select(asm => asm.GetType(sTypeName)).FirstOrDefault(type => type != null);
        }

        #region Property Features
        /// <summary>
        /// Sets value for property.
        /// </summary>
        /// <param name="oObject">Current object.</param>
        /// <param name="sPropertyName">Name of property.</param>
        /// <param name="oValue">Needed property value</param>
        /// <returns>1 - object changed, -1 - property not changed, 0 - there're no property or can not execute operation for another reason.</returns>
        public static int SetPropertyIfCan(object oObject, string sPropertyName, object oValue)
        {
            // A null value is never written; it returns 0 as though the property were missing.
            if (oObject == null || oValue == null) return 0;

            PropertyInfo info = oObject.GetType().GetProperty(sPropertyName);
            if (info == null)
                return 0;

            if (!info.CanWrite)
                return -1;

            // The value is not converted, so a wrong type makes SetValue throw rather than return
            // 0.
            info.SetValue(oObject, oValue, null);
            return 1;
        }

        /// <summary>
        /// Gets value of property.
        /// </summary>
        /// <param name="oObject">Current object.</param>
        /// <param name="sPropertyName">Name of property.</param>
        /// <returns>Property value; <b>Null</b> - if there're no property or has null value.</returns>
        public static object GetPropertyIfCan(object oObject, string sPropertyName)
        {
            if (oObject == null)
                return null;

            // GetProperty by name alone throws AmbiguousMatchException when several public
            // properties share the name, such as indexers.
            PropertyInfo propInfo = oObject.GetType().GetProperty(sPropertyName);

            if (propInfo == null)
                return null;

            return propInfo.GetValue(oObject, null);
        }

        public static object GetStaticFieldIfCan(Type type, string sFieldName)
        {
            if (type == null)
                return null;

            FieldInfo fieldInfo = type.GetField(sFieldName);
            if (fieldInfo == null)
                return null;

            return fieldInfo.GetValue(null);
        }

        public static object GetStaticFieldIfCan(string sTypeName, string sFieldName)
        {
            Type type = TypeHelper.GetType(sTypeName);
            if (type == null)
                return null;

            return TypeHelper.GetStaticFieldIfCan(type, sFieldName);
        }


        /// <summary>
        /// Invokes a method of parameter object.
        /// </summary>
        /// <param name="oObject">Current object.</param>
        /// <param name="sMethodName">Name of needed method.</param>
        /// <param name="aoParameters">Parameter list of called method.</param>
        /// <returns>Value of invocation result. <b>Null</b> - if object is null; 0 - if there're no method.</returns>
        public static object InvokeMethodIfCan(object oObject, string sMethodName, object[] aoParameters)
        {
            if (oObject == null)
                return null;

            MethodInfo info;
            try
            {
                info = oObject.GetType().GetMethod(sMethodName);
            }
            catch (AmbiguousMatchException)
            {
                info = oObject.GetType().GetMethods().FirstOrDefault(m => m.Name == sMethodName && ArgumentsFit(m, aoParameters));
            }

            // A void method also returns null, so null does not mean the object was null.
            if (info != null) return info.Invoke(oObject, aoParameters);
            // Returns the boxed int 0 when no method is found, which can look like a real zero
            // result.
            return 0;
        }

        private static bool ArgumentsFit(MethodInfo method, object[] aoParameters)
        {
            ParameterInfo[] parameters = method.GetParameters();
            int count = aoParameters == null ? 0 : aoParameters.Length;
            if (parameters.Length != count) return false;
            for (int i = 0; i < count; i++)
            {
                Type t = parameters[i].ParameterType;
                if (aoParameters[i] == null
                    ? (t.IsValueType && Nullable.GetUnderlyingType(t) == null)
                    : !t.IsInstanceOfType(aoParameters[i]))
                    return false;
            }
            return true;
        }


        /// <summary>
        /// Invokes a method of parameter object.
        /// </summary>
        /// <param name="oObject">Current object.</param>
        /// <param name="sMethodName">Name of needed method.</param>
        /// <param name="aoParameters">Parameter list of called method.</param>
        /// <param name="atypeParameters">Array of parameters types.</param>
        /// <returns>Value of invocation result. <b>Null</b> - if object is null; 0 - if there're no method.</returns>
        public static object InvokeMethodIfCan(object oObject, string sMethodName, object[] aoParameters, Type[] atypeParameters)
        {
            if (oObject == null)
                return null;

            // Matching by parameter types avoids the ambiguity that overloads cause in the
            // name-only version.
            MethodInfo info = oObject.GetType().GetMethod(sMethodName, atypeParameters);

            if (info != null) return info.Invoke(oObject, aoParameters);
            return 0;
        }

        #endregion

        #region Event CanExecute operations

        public static int AddEventHandlerIfCan(object oObject, string sEventName, Delegate delegatehandler)
        {
            if (oObject == null)
                return 0;

            // Returns 1 once the handler is attached. A handler of the wrong delegate type throws
            // instead of returning 0.
            EventInfo info = oObject.GetType().GetEvent(sEventName);
            if (info == null) return 0;

            info.AddEventHandler(oObject, delegatehandler);
            return 1;
        }


        #endregion

        #region TypeHelper fields

        /// <summary>
        /// Size values of different types.
        /// </summary>
        public struct TypeSizeof
        {
            /// <summary>
            /// These are mutable static fields. Int32Size drives the byte conversions in
            /// StringHelper, so changing it changes their output.
            /// </summary>
            public static int ByteSize = 1;
            public static int SByteSize = 1;
            public static int Int16Size = 2;
            public static int UInt16Size = 2;
            public static int CharSize = 2;
            public static int Int32Size = 4;
            public static int UintSize = 4;
            public static int SingleSize = 4;
            public static int Int64Size = 8;
            public static int UInt64Size = 8;
            public static int DoubleSize = 8;
            public static int DecimalSize = 12;
        }

        /// <summary>
        /// A single shared marker object. The internal constructor keeps other assemblies from
        /// creating more.
        /// </summary>
        public static readonly object EmptyObject = new EmptyObjectClass();        

        #endregion
    }

    public class EmptyObjectClass
    {
        internal EmptyObjectClass()
        {
        }
    }
}
