/*
 * Redirects the static HttpLogHelper.reqHttpLog(string, string, ELogType, int, string) so
 * interpreted code calls it directly. Register binds that exact overload to reqHttpLog_0. The
 * handler reads all five arguments from the interpreter stack and frees each slot. It then makes
 * the call and returns a stack top with the arguments removed.
 */
using System.Collections.Generic;
using System;
using System.Reflection;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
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
            // The types must match the target's parameter list in order, or GetMethod finds no
            // overload to redirect.
            args = new Type[]{typeof(System.String), typeof(System.String), typeof(global::MonoScript.Framework.Helper.ELogType), typeof(System.Int32), typeof(System.String)};
            method = type.GetMethod("reqHttpLog", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, reqHttpLog_0);
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class MonoScript_Framework_Helper_HttpLogHelper_Binding
    {
        static StackObject* reqHttpLog_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Five arguments were pushed, so after the void call the stack top drops back by five
            // slots, discarding them.
            StackObject* __ret = ILIntepreter.Minus(__esp, 5);

            // Arguments sit in push order, so the last parameter is nearest the top: for
            // reqHttpLog(api, content, type, code, extra), extra is at __esp-1 and api at __esp-5.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String @extra = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Each slot is freed after it is read.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Int32 @code = (System.Int32)typeof(System.Int32).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            // Like the other arguments, the enum goes through CheckCLRTypes before the cast so it
            // arrives as an ELogType.
            MonoScript.Framework.Helper.ELogType @type = (MonoScript.Framework.Helper.ELogType)typeof(MonoScript.Framework.Helper.ELogType).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            System.String @content = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // This deepest slot holds the first parameter and is the same address as __ret.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 5);
            System.String @api = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            MonoScript.Framework.Helper.HttpLogHelper.reqHttpLog(@api, @content, @type, @code, @extra);
            // Nothing is pushed because the target returns void.
            return __ret;
        }
    }
}
