// The stand-in's plain text format for a .prefab asset: one object a line, indented two spaces a
// level under its parent, as "name [layer=N] [active=false] [position=x,y,z]"; a line starting
// with '+' adds a component to the object above it, by type name, with its fields:
// "+Namespace.Type field=value ...". '#' starts a comment line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace UnityFS
{
    internal static class PrefabFormat
    {
        public static GameObject Parse(string text)
        {
            var stack = new List<GameObject>();
            foreach (var raw in text.Replace("\r", "").Split('\n'))
            {
                string line = raw.TrimEnd();
                if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
                {
                    continue;
                }
                int depth = (line.Length - line.TrimStart().Length) / 2;
                var parts = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var fields = parts.Skip(1).Select(p => p.Split(new[] { '=' }, 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "");
                if (parts[0].StartsWith("+"))
                {
                    var owner = stack[depth - 1];
                    var type = FindType(parts[0].Substring(1)) ?? throw new FormatException("unknown component type " + parts[0].Substring(1));
                    var component = type == typeof(Transform) ? owner.transform : owner.AddComponent(type);
                    foreach (var f in fields)
                    {
                        Assign(component, f.Key, f.Value);
                    }
                    continue;
                }
                var node = new GameObject(parts[0], true);
                foreach (var f in fields)
                {
                    if (f.Key == "active")
                    {
                        node.SetActive(bool.Parse(f.Value));
                    }
                    else
                    {
                        Assign(f.Key == "position" ? (object)node.transform : node, f.Key == "position" ? "localPosition" : f.Key, f.Value);
                    }
                }
                if (depth > 0)
                {
                    node.transform.SetParent(stack[depth - 1].transform, false);
                }
                stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(node);
            }
            return stack.Count > 0 ? stack[0] : null;
        }

        private static Type FindType(string name)
        {
            var types = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a =>
            {
                try
                {
                    return a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    return e.Types.Where(t => t != null).ToArray();
                }
            });
            return types.FirstOrDefault(t => t.FullName == name) ?? types.FirstOrDefault(t => t.Name == name);
        }

        /// <summary>Sets a public or private field or property from its text form.</summary>
        private static void Assign(object target, string name, string value)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var field = t.GetField(name, flags | BindingFlags.DeclaredOnly);
                if (field != null)
                {
                    field.SetValue(target, Convert(value, field.FieldType));
                    return;
                }
                var prop = t.GetProperty(name, flags | BindingFlags.DeclaredOnly);
                if (prop != null && prop.CanWrite)
                {
                    prop.SetValue(target, Convert(value, prop.PropertyType));
                    return;
                }
            }
            throw new FormatException(target.GetType().Name + " has no field " + name);
        }

        private static object Convert(string value, Type type)
        {
            if (type == typeof(Vector3))
            {
                var v = value.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
                return new Vector3(v[0], v[1], v[2]);
            }
            if (type.IsArray)
            {
                var items = value.Split(',').Select(s => Convert(s, type.GetElementType())).ToArray();
                var array = Array.CreateInstance(type.GetElementType(), items.Length);
                Array.Copy(items, array, items.Length);
                return array;
            }
            if (type.IsEnum)
            {
                return Enum.Parse(type, value);
            }
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }
    }
}
