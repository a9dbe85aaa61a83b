/*
 * Engine stand-in: UnityEngine.Object, the base of every engine object. Not the engine: a plain
 * replacement written from the scripts' calls. A destroyed object compares equal to null, and
 * Instantiate copies a GameObject with its children and components (see Engine.cs for the frame).
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags { None = 0, DontSave = 52 }

    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }
        public HideFlags hideFlags { get; set; }

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            if (aNull || bNull) return aNull && bNull;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public override bool Equals(object other) { return other is Object o ? this == o : other == null && destroyed; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Instantiate((Object)original, position, rotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here: any other Object fails this cast. Unity's
            // Instantiate also clones a component together with its object and returns the cloned
            // component.
            var source = (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy(source, map);
            foreach (Object made in map.Values)
                if (made is Component component && !(made is Transform)) Remap(component, map);
            copy.name = source.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.eulerAngles = rotation.euler;
            copy.AwakeAll();
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            copy.activeSelf = source.activeSelf;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localScale = source.transform.localScale;
            copy.transform.eulerAngles = source.transform.eulerAngles;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components)
            {
                if (component is Transform) continue;
                // Every field is copied shallowly, private ones included. Remap repoints only
                // Object fields and Object arrays, so a list stays shared with the original. Unity
                // clones through serialization, copying serialized fields only and lists by value.
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                clone.OnCopied();
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (Transform child in source.transform.children.ToArray())
                Copy(child.gameObject, map).transform.SetParent(copy.transform);
            return copy;
        }

        // Points each field that referred to an object inside the copied hierarchy at its copy.
        static void Remap(Component component, Dictionary<Object, Object> map)
        {
            for (Type t = component.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object o && map.TryGetValue(o, out Object mapped))
                        field.SetValue(component, mapped);
                    else if (value is Object[] array)
                    {
                        var copied = (Object[])array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied[i] is Object e && map.TryGetValue(e, out Object m)) copied[i] = m;
                        field.SetValue(component, copied);
                    }
                }
            }
        }

        public static void Destroy(Object obj)
        {
            Engine.Destroy(obj);
        }
    }
}
