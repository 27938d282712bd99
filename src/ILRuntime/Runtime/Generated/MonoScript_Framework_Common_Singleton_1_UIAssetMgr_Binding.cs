/*
 * Redirects the Instance getter of Singleton<UIAssetMgr> so interpreted code gets the shared
 * UIAssetMgr instance through a direct static call. Register finds the compiler-named accessor
 * get_Instance and binds it to get_Instance_0. That handler reads the property and pushes it as
 * the call's result.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class MonoScript_Framework_Common_Singleton_1_UIAssetMgr_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::MonoScript.Framework.Common.Singleton<global::MonoScript.Framework.UIPackage.UIAssetMgr>);
            args = new Type[]{};
            // Properties are reached through their accessor method, so the getter is looked up by
            // the name get_Instance with no parameters.
            method = type.GetMethod("get_Instance", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Instance_0);
        }


        static StackObject* get_Instance_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;

            StackObject* ptr_of_this_method;
            // The getter is static and takes no arguments, so nothing is popped and the result
            // goes at the current top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = global::MonoScript.Framework.Common.Singleton<global::MonoScript.Framework.UIPackage.UIAssetMgr>.Instance;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
