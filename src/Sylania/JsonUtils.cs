/*
 * Converts objects to and from JSON text or UTF-8 bytes through Unity's JsonUtility. Arrays go
 * through the private ArrayWrapper struct, which keeps them in a field named array, so array JSON
 * has the form {"array":[...]} both when written and when read. The generic readers return the
 * type's default for null input. The Type-based byte reader returns null for a null array or type,
 * and the Type-based string reader passes its input straight to JsonUtility.
 */
using UnityEngine;
using System.Text;
using System;

namespace Sylania
{
    /// <summary>
    ///   <para>使用真实的类结构定义数据格式并且使用unity自带的工具来编解码为json(jackson说要让json性能飞起来必须使用真实的类而不是hashmap)</para>
    /// </summary>
    public static class JsonUtils
    {
        public static T FromBytes<T>(byte[] json)
        {
            return (json == null || json.Length == 0) ? default : JsonUtility.FromJson<T>(Encoding.UTF8.GetString(json));
        }

        public static T FromString<T>(string json)
        {
            return string.IsNullOrEmpty(json) ? default : JsonUtility.FromJson<T>(json);
        }

        public static T[] ArrayFromBytes<T>(byte[] json)
        {
            return (json == null || json.Length == 0) ? default : JsonUtility.FromJson<ArrayWrapper<T>>(Encoding.UTF8.GetString(json)).array;
        }

        public static T[] ArrayFromString<T>(string json)
        {
            // Only null is caught here; an empty string goes on to JsonUtility.
            return (json == null) ? default : JsonUtility.FromJson<ArrayWrapper<T>>(json).array;
        }

        public static object FromBytes(byte[] json, Type type)
        {
            if (json == null || type == null)
            {
                return null;
            }
            return JsonUtility.FromJson(Encoding.UTF8.GetString(json), type);
        }

        public static object FromString(string json, Type type)
        {
            return JsonUtility.FromJson(json, type);
        }


        public static string ToString(object inst)
        {
            return JsonUtility.ToJson(inst);
        }

        public static string ToReadableString(object inst)
        {
            // The true flag asks JsonUtility for indented output.
            return JsonUtility.ToJson(inst, true);
        }

        public static byte[] ToBytes(object inst)
        {
            return Encoding.UTF8.GetBytes(JsonUtility.ToJson(inst));
        }

        /// <summary>
        /// readability set to true gives the same indented output as ToReadableString.
        /// </summary>
        public static string ArrayToString<T>(T[] inst, bool readability)
        {
            var wrapper = new ArrayWrapper<T>
            {
                array = inst
            };
            return JsonUtility.ToJson(wrapper, readability);
        }

        public static byte[] ArrayToBytes<T>(T[] inst)
        {
            var wrapper = new ArrayWrapper<T>
            {
                array = inst
            };
            return Encoding.UTF8.GetBytes(JsonUtility.ToJson(wrapper));
        }

        /// <summary>
        /// Serializable lets JsonUtility see the array field. JsonUtility cannot take a bare array
        /// as the top-level value, so arrays are always wrapped.
        /// </summary>
        [Serializable]
        private struct ArrayWrapper<T>
        {
            public T[] array;
        }
    }
}
