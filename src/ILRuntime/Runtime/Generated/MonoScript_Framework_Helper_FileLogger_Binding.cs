/*
 * Redirects the static, parameterless FileLogger.sumbLogFile so interpreted code calls it without
 * reflection. Register binds it to sumbLogFile_0. The handler makes the call and leaves the stack
 * unchanged.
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
    unsafe class MonoScript_Framework_Helper_FileLogger_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::MonoScript.Framework.Helper.FileLogger);
            args = new Type[]{};
            // The empty argument array picks the overload with no parameters.
            method = type.GetMethod("sumbLogFile", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, sumbLogFile_0);
        }


        static StackObject* sumbLogFile_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            global::MonoScript.Framework.Helper.FileLogger.sumbLogFile();

            // The method returns void and took no arguments, so the original top is returned
            // without pushing anything.
            return __ret;
        }
    }
}
