/*
 * Extension helpers that reach fields by reflection, find or add a component, and append to an
 * array.
 */
using System;
using System.Reflection;
using UnityEngine;
using RunicSpells;

namespace RunicSpellsUtilities
{ //Main Class
    public static class UTISttc
    {
        public static object ForceGetField<T>(this T self, string name) where T : class
        {
            // (BindingFlags)(-1) sets every flag, so public, non-public, instance and static
            // fields match. Only the compile-time type T is searched, and a missing field gives
            // null.
            FieldInfo field = typeof(T).GetField(name, (BindingFlags)(-1));

            if (field != null)
                return field.GetValue(self);
            else
                return null;
        }
        public static T ForceSetField<T>(this T self, string name, object value) where T : class
        {
            FieldInfo field = typeof(T).GetField(name, (BindingFlags)(-1));

            if (field != null)
                field.SetValue(self, value);

            return self;
        }
        //Does excalty what it says on the tin
        public static Component CatchOrAddComponent(Type typeToSeek, GameObject obj)
        {
            // Inactive children are searched too, and only when none has the type is it added to
            // obj itself.
            Component comp = obj.GetComponentInChildren(typeToSeek, true);
            if (comp == null)
                comp = obj.AddComponent(typeToSeek);
            return comp;
        }
        //Please, add-Item function, give me some array methods
        public static T[] AddItem<T>(this T[] source, T newValue) //why can't this just exist?
        {
            if (source == null) return new T[] { newValue };
            var length = source.Length;
            // Array.Resize allocates a new array, so callers must use the return value: [a, b]
            // with c gives a new [a, b, c].
            Array.Resize(ref source, length + 1);
            source[length] = newValue;
            return source;
        }
    }
}
