/*
 * Lets interpreted code call the static PlatformUtility.getIMEHeight directly through a
 * redirection, avoiding reflection-based invocation. Register binds the parameterless overload to
 * getIMEHeight_0. From then on, the interpreter invokes getIMEHeight_0 for that call and takes the
 * pushed result as the call's value.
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
    unsafe partial class MonoScript_Framework_Common_PlatformUtility_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(global::MonoScript.Framework.Common.PlatformUtility);
            // An empty argument list selects the overload that takes no parameters.
            args = new Type[]{};
            method = type.GetMethod("getIMEHeight", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, getIMEHeight_0);
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class MonoScript_Framework_Common_PlatformUtility_Binding
    {
        static StackObject* getIMEHeight_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // With zero arguments on the stack, the return slot is the current stack top.
            StackObject* __ret = ILIntepreter.Minus(__esp, 0);

            var result_of_this_method = MonoScript.Framework.Common.PlatformUtility.getIMEHeight();
            // PushObject writes the result into the return slot and returns the new stack top for
            // the interpreter to continue from.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
