/*
 * Reads a non-public or public instance field, or invokes an instance method, by name. The search
 * walks from the object's runtime type up through each base type and takes the first match, so
 * tests can reach a form's controls and handlers directly.
 */
using System;
using System.Linq;
using System.Reflection;

namespace GunControl.Tests
{
    /// <summary>The forms' own fields and handlers, found in the owner's class or a class it derives from.</summary>
    public static class Reflect
    {
        /// <summary>
        /// DeclaredOnly limits each lookup to one type's own members; the loops supply the
        /// inheritance, and a member in a derived type hides one of the same name below it.
        /// </summary>
        private const BindingFlags Members = BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.DeclaredOnly;

        public static T Field<T>(object owner, string name)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                FieldInfo field = type.GetField(name, Members);
                if (field != null) return (T)field.GetValue(owner);
            }
            throw new MissingFieldException(owner.GetType().Name, name);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            for (Type type = owner.GetType(); type != null; type = type.BaseType)
            {
                // Overloads are told apart only by how many arguments there are; the first method
                // found with that count is invoked.
                MethodInfo method = type.GetMethods(Members).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                if (method != null) return method.Invoke(owner, args);
            }
            throw new MissingMethodException(owner.GetType().Name, name);
        }
    }
}
