// Stand-in for UnityEngine.Object and ScriptableObject: names, Destroy at the end of the frame, and
// Instantiate, which copies a whole hierarchy with its components' fields and points every reference
// into the copied hierarchy at its copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        [NonSerialized] internal bool destroyed;

        // A destroyed object counts as missing, as in Unity.
        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static void Destroy(Object o) => Engine.destroyQueue.Add(o);

        /// <summary>
        /// A clone of a child object gets the original's local position as its world position here,
        /// while Unity's clone keeps the original's world position.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object => Copy(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Copy(original, parent);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Copy(original, parent, root => { root.position = position; root.rotation = rotation; });
        }

        static T Copy<T>(T original, Transform parent, Action<Transform> place = null) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            foreach (Transform t in source.transform.Subtree())
            {
                map[t.gameObject] = RuntimeHelpers.GetUninitializedObject(typeof(GameObject));
                foreach (Component c in t.gameObject.components)
                    map[c] = Activator.CreateInstance(c.GetType(), true);
            }
            foreach (var pair in map.ToArray())
                CopyFields(pair.Key, pair.Value, map);

            var root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform.parentTransform = null;
            foreach (Transform t in root.transform.Subtree())
                Engine.objects.Add(t.gameObject);
            root.transform.SetParent(parent, false);
            place?.Invoke(root.transform);
            Engine.ActiveChanged(root, false);
            return (T)map[original];
        }

        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            // Unity copies only public fields and those marked SerializeField, but this copies
            // private fields as well and leaves out only those marked NonSerialized.
            for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized)
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<object, object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType)
                return value;
            if (map.TryGetValue(value, out object copy))
                return copy;
            if (value is Object)
                return value;
            if (value is Array array)
            {
                var items = (Array)array.Clone();
                for (int i = 0; i < items.Length; i++)
                    items.SetValue(CopyValue(array.GetValue(i), map), i);
                return items;
            }
            if (value is IList list)
            {
                var items = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                    items.Add(CopyValue(item, map));
                return items;
            }
            if (!value.GetType().IsDefined(typeof(SerializableAttribute), false))
                return value;
            copy = RuntimeHelpers.GetUninitializedObject(value.GetType());
            map[value] = copy;
            CopyFields(value, copy, map);
            return copy;
        }
    }

    public class ScriptableObject : Object
    {
    }
}
