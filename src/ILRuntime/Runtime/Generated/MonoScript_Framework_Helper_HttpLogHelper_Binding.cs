using System;
using System.Reflection;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using ILRuntime.Reflection;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class MonoScript_Framework_Helper_HttpLogHelper_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::MonoScript.Framework.Helper.HttpLogHelper);
            // The order of the parameter types must match reqHttpLog's signature exactly, since
            // the lookup matches types by position.
            args = new Type[]{typeof(System.String), typeof(System.String), typeof(global::MonoScript.Framework.Helper.ELogType), typeof(System.Int32), typeof(System.String)};
            method = type.GetMethod("reqHttpLog", flag, null, args, null);
            // The reqHttpLog_0 handler is defined in another part of this partial class.
            app.RegisterCLRMethodRedirection(method, reqHttpLog_0);
        }
    }
}
