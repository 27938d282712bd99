/*
 * Base MonoBehaviour for log sinks: subclasses implement the two Write methods, and this class
 * funnels many convenience calls into them. Each of the five levels has seven overload shapes. A
 * shape names the module and category either by integer id or by string, takes an optional Unity
 * object as context, and carries either a text or a format string plus values. Integer ids are
 * indexes into two name lists filled by AddModule and AddCategory, so names only appear after
 * registration, and unknown ids become empty strings. Most string-taking shapes replace null with
 * an empty string through SS before calling Write.
 */
using System.Collections.Generic;
using UnityEngine;
using System;


namespace Sylania.Diagnostics
{
	/// <summary>
	/// Base type of log service.
	/// </summary>
	public abstract class Logger : MonoBehaviour
	{
		/// <summary>
		/// Write a log.
		/// </summary>
		protected abstract void Write(ELogLevel level, UnityEngine.Object ctx, string mod, string cat, object text);

		/// <summary>
		/// Write a log.
		/// </summary>
		protected abstract void Write(ELogLevel level, UnityEngine.Object ctx, string mod, string cat, string fmt, params object[] values);

		//= Fields
		private List<string> _modlist = new List<string>();

		/// <summary>
		/// Module and category names are kept in registration order; an id is a list index, and no
		/// entry is ever removed or renumbered.
		/// </summary>
		private List<string> _catlist = new List<string>();

		//= Constructor

		protected Logger()
		{ }

		//= Public methods

		/// <summary>
		/// Add module.
		/// </summary>
		public int AddModule(string name)
		{
			// The id is the count before the add, so the first module gets 0 and the third gets 2;
			// registering the same name twice yields two different ids.
			var id = _modlist.Count;
			_modlist.Add(name);
			return id;
		}

		/// <summary>
		/// Add category.
		/// </summary>
		public int AddCategory(string name)
		{
			// Category ids are counted separately from module ids, so module 0 and category 0 are
			// unrelated entries.
			var id = _catlist.Count;
			_catlist.Add(name);
			return id;
		}

		//= Private methods

		/// <summary>
		/// Get module by key.
		/// </summary>
		private string GetModule(int key)
		{
			// Out-of-range keys, including negatives, give an empty string instead of throwing;
			// with two modules registered, keys 0 and 1 map to names while 2 or -1 map to empty.
			return (key >= 0 && key < _modlist.Count ? _modlist[key] : string.Empty);
		}

		/// <summary>
		/// Get category by key.
		/// </summary>
		private string GetCategory(int key)
		{
			// Same bounds rule as GetModule, applied to the category list.
			return (key >= 0 && key < _catlist.Count ? _catlist[key] : string.Empty);
		}

		//= Public methods

		[global::IFix.Core.IDTagAttribute(0)]
        public void Debug(int mod, int cat, string text)
		{
			// The int-id shapes pass null as context and hand text to Write unchanged, so a null
			// text is not replaced here.
			this.Write(ELogLevel.DEBUG, null, GetModule(mod), GetCategory(cat), text);
		}

		/// <summary>
		/// Tags group one signature shape: all five levels of a shape carry the same tag value, and
		/// the value changes from shape to shape, 0 through 7.
		/// </summary>
		[global::IFix.Core.IDTagAttribute(0)]
        public void Info(int mod, int cat, string text)
		{
			this.Write(ELogLevel.INFO, null, GetModule(mod), GetCategory(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(0)]
        public void Warn(int mod, int cat, string text)
		{
			this.Write(ELogLevel.WARN, null, GetModule(mod), GetCategory(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(0)]
        public void Error(int mod, int cat, string text)
		{
			this.Write(ELogLevel.ERROR, null, GetModule(mod), GetCategory(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(0)]
        public void Fatal(int mod, int cat, string text)
		{
			this.Write(ELogLevel.FATAL, null, GetModule(mod), GetCategory(cat), text);
		}

		/// <summary>
		/// Same as the int-id shape without context, except that ctx is forwarded to Write, where
		/// the subclass decides how it is used.
		/// </summary>
		[global::IFix.Core.IDTagAttribute(1)]
        public void Debug(UnityEngine.Object ctx, int mod, int cat, string text)
		{
			this.Write(ELogLevel.DEBUG, ctx, GetModule(mod), GetCategory(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(1)]
        public void Info(UnityEngine.Object ctx, int mod, int cat, string text)
		{
			this.Write(ELogLevel.INFO, ctx, GetModule(mod), GetCategory(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(1)]
        public void Warn(UnityEngine.Object ctx, int mod, int cat, string text)
		{
			this.Write(ELogLevel.WARN, ctx, GetModule(mod), GetCategory(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(1)]
        public void Error(UnityEngine.Object ctx, int mod, int cat, string text)
		{
			this.Write(ELogLevel.ERROR, ctx, GetModule(mod), GetCategory(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(1)]
        public void Fatal(UnityEngine.Object ctx, int mod, int cat, string text)
		{
			this.Write(ELogLevel.FATAL, ctx, GetModule(mod), GetCategory(cat), text);
		}

		/// <summary>
		/// A non-string text argument binds to this shape, which passes the object to the
		/// single-text Write without SS, so a null object stays null; a string argument binds to
		/// the shape tagged 3 instead.
		/// </summary>
		[global::IFix.Core.IDTagAttribute(2)]
        public void Debug(string mod, string cat, object text)
		{
			this.Write(ELogLevel.DEBUG, null, SS(mod), SS(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(2)]
        public void Info(string mod, string cat, object text)
		{
			this.Write(ELogLevel.INFO, null, SS(mod), SS(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(2)]
        public void Warn(string mod, string cat, object text)
		{
			this.Write(ELogLevel.WARN, null, SS(mod), SS(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(2)]
        public void Error(string mod, string cat, object text)
		{
			this.Write(ELogLevel.ERROR, null, SS(mod), SS(cat), text);
		}

		[global::IFix.Core.IDTagAttribute(2)]
        public void Fatal(string mod, string cat, object text)
		{
			this.Write(ELogLevel.FATAL, null, SS(mod), SS(cat), text);
		}

		/// <summary>
		/// All three strings are normalised, so a null text reaches Write as an empty string.
		/// </summary>
		[global::IFix.Core.IDTagAttribute(3)]
        public void Debug(string mod, string cat, string text)
		{
			this.Write(ELogLevel.DEBUG, null, SS(mod), SS(cat), SS(text));
		}

		[global::IFix.Core.IDTagAttribute(3)]
        public void Info(string mod, string cat, string text)
		{
			this.Write(ELogLevel.INFO, null, SS(mod), SS(cat), SS(text));
		}

		[global::IFix.Core.IDTagAttribute(3)]
        public void Warn(string mod, string cat, string text)
		{
			this.Write(ELogLevel.WARN, null, SS(mod), SS(cat), SS(text));
		}

		[global::IFix.Core.IDTagAttribute(3)]
        public void Error(string mod, string cat, string text)
		{
			this.Write(ELogLevel.ERROR, null, SS(mod), SS(cat), SS(text));
		}

		[global::IFix.Core.IDTagAttribute(3)]
        public void Fatal(string mod, string cat, string text)
		{
			this.Write(ELogLevel.FATAL, null, SS(mod), SS(cat), SS(text));
		}

		/// <summary>
		/// A call with extra arguments after the third string, such as Info("Net", "Io", "sent {0}
		/// bytes", 12), binds here and reaches the format-taking Write; values is passed on as
		/// received, and any formatting is left to the subclass.
		/// </summary>
		[global::IFix.Core.IDTagAttribute(4)]
        public void Debug(string mod, string cat, string fmt, params object[] values)
		{
			this.Write(ELogLevel.DEBUG, null, SS(mod), SS(cat), SS(fmt), values);
		}

		[global::IFix.Core.IDTagAttribute(4)]
        public void Info(string mod, string cat, string fmt, params object[] values)
		{
			this.Write(ELogLevel.INFO, null, SS(mod), SS(cat), SS(fmt), values);
		}

		[global::IFix.Core.IDTagAttribute(4)]
        public void Warn(string mod, string cat, string fmt, params object[] values)
		{
			this.Write(ELogLevel.WARN, null, SS(mod), SS(cat), SS(fmt), values);
		}

		[global::IFix.Core.IDTagAttribute(4)]
        public void Error(string mod, string cat, string fmt, params object[] values)
		{
			this.Write(ELogLevel.ERROR, null, SS(mod), SS(cat), SS(fmt), values);
		}

		[global::IFix.Core.IDTagAttribute(4)]
        public void Fatal(string mod, string cat, string fmt, params object[] values)
		{
			this.Write(ELogLevel.FATAL, null, SS(mod), SS(cat), SS(fmt), values);
		}

		/// <summary>
		/// This shape hands mod and cat to Write as given, without SS, so nulls are not replaced;
		/// text is forwarded unchanged as object.
		/// </summary>
		[global::IFix.Core.IDTagAttribute(5)]
        public void Debug(UnityEngine.Object ctx, string mod, string cat, object text)
		{
			this.Write(ELogLevel.DEBUG, ctx, mod, cat, text);
		}

		[global::IFix.Core.IDTagAttribute(5)]
        public void Info(UnityEngine.Object ctx, string mod, string cat, object text)
		{
			this.Write(ELogLevel.INFO, ctx, mod, cat, text);
		}

		[global::IFix.Core.IDTagAttribute(5)]
        public void Warn(UnityEngine.Object ctx, string mod, string cat, object text)
		{
			this.Write(ELogLevel.WARN, ctx, mod, cat, text);
		}

		[global::IFix.Core.IDTagAttribute(5)]
        public void Error(UnityEngine.Object ctx, string mod, string cat, object text)
		{
			this.Write(ELogLevel.ERROR, ctx, mod, cat, text);
		}

		[global::IFix.Core.IDTagAttribute(5)]
        public void Fatal(UnityEngine.Object ctx, string mod, string cat, object text)
		{
			this.Write(ELogLevel.FATAL, ctx, mod, cat, text);
		}

		/// <summary>
		/// The context shapes tagged 6 and 7 normalise their strings the same way as the
		/// context-free shapes tagged 3 and 4.
		/// </summary>
		[global::IFix.Core.IDTagAttribute(6)]
        public void Debug(UnityEngine.Object ctx, string mod, string cat, string text)
		{
			this.Write(ELogLevel.DEBUG, ctx, SS(mod), SS(cat), SS(text));
		}

		[global::IFix.Core.IDTagAttribute(6)]
        public void Info(UnityEngine.Object ctx, string mod, string cat, string text)
		{
			this.Write(ELogLevel.INFO, ctx, SS(mod), SS(cat), SS(text));
		}

		[global::IFix.Core.IDTagAttribute(6)]
        public void Warn(UnityEngine.Object ctx, string mod, string cat, string text)
		{
			this.Write(ELogLevel.WARN, ctx, SS(mod), SS(cat), SS(text));
		}

		[global::IFix.Core.IDTagAttribute(6)]
        public void Error(UnityEngine.Object ctx, string mod, string cat, string text)
		{
			this.Write(ELogLevel.ERROR, ctx, SS(mod), SS(cat), SS(text));
		}

		[global::IFix.Core.IDTagAttribute(6)]
        public void Fatal(UnityEngine.Object ctx, string mod, string cat, string text)
		{
			this.Write(ELogLevel.FATAL, ctx, SS(mod), SS(cat), SS(text));
		}

		/// <summary>
		/// Only fmt goes through SS; the values array and its elements reach Write untouched.
		/// </summary>
		[global::IFix.Core.IDTagAttribute(7)]
        public void Debug(UnityEngine.Object ctx, string mod, string cat, string fmt, params object[] values)
		{
			this.Write(ELogLevel.DEBUG, ctx, SS(mod), SS(cat), SS(fmt), values);
		}

		[global::IFix.Core.IDTagAttribute(7)]
        public void Info(UnityEngine.Object ctx, string mod, string cat, string fmt, params object[] values)
		{
			this.Write(ELogLevel.INFO, ctx, SS(mod), SS(cat), SS(fmt), values);
		}

		[global::IFix.Core.IDTagAttribute(7)]
        public void Warn(UnityEngine.Object ctx, string mod, string cat, string fmt, params object[] values)
		{
			this.Write(ELogLevel.WARN, ctx, SS(mod), SS(cat), SS(fmt), values);
		}

		[global::IFix.Core.IDTagAttribute(7)]
        public void Error(UnityEngine.Object ctx, string mod, string cat, string fmt, params object[] values)
		{
			this.Write(ELogLevel.ERROR, ctx, SS(mod), SS(cat), SS(fmt), values);
		}

		[global::IFix.Core.IDTagAttribute(7)]
        public void Fatal(UnityEngine.Object ctx, string mod, string cat, string fmt, params object[] values)
		{
			this.Write(ELogLevel.FATAL, ctx, SS(mod), SS(cat), SS(fmt), values);
		}

		/// <summary>
		/// Null-to-empty helper shared by the string overloads; it reads no logger state, so it is
		/// static.
		/// </summary>
		private static string SS(string str)
		{
			return (str != null ? str : string.Empty);
		}

	}//class Logger

}//namespace Sylania.Diagnostics
