using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LogoFlickerFix
{
    /// <summary>
    /// Each helper requires the named member to be declared on the object's runtime type, or on the
    /// type given to the overload that takes one; otherwise the lookup returns null and the
    /// following call throws.
    /// </summary>
    internal class ReflectionUtil
    {
        public static void SetPrivateField(object obj, string fieldName, object value)
        {
            FieldInfo fi = obj.GetType().GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
            // For value-type fields, value must already be of the field's type, because SetValue
            // does not convert a float to a double.
            fi.SetValue(obj, value);
        }

        public static T GetPrivateField<T>(object obj, string fieldName)
        {
            FieldInfo fi = obj.GetType().GetField(fieldName,
                BindingFlags.NonPublic | BindingFlags.Instance);

            // The cast is an unboxing cast for value types, so T must exactly match the field
            // type, for example float and not double.
            return (T)fi.GetValue(obj);
        }

        public static object GetPrivateField(Type type, object obj, string fieldName)
        {
            FieldInfo fi = type.GetField(fieldName, BindingFlags.NonPublic | BindingFlags.Instance);
            return fi.GetValue(obj);
        }

        public static void InvokePrivateMethod(object obj, string methodName, object[] methodParams)
        {
            MethodInfo met = obj.GetType().GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Instance);
            met.Invoke(obj, methodParams);
        }
    }
}
