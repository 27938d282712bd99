/*
 * Redirects the Nullable<double>(double) constructor for interpreted code. Register binds that
 * constructor to Ctor_0 and makes default instances null. Ctor_0 takes the double argument from
 * the top of the stack and pushes the wrapped value back into that slot.
 */
using System.Collections.Generic;
using ILRuntime.Runtime.Stack;
using System;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Nullable_1_Double_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            System.Type t = typeof(System.Nullable<System.Double>);
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public;
            System.Type[] args;
            System.Reflection.MethodBase method;
            args = new Type[]{typeof(System.Double)};
            // Passing only typeof(double) selects the one-parameter constructor.
            method = t.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
            app.RegisterCLRCreateDefaultInstance(t, () => { return null; });
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Nullable_1_Double_Binding
    {
        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The return slot equals the argument slot: the constructor turns one stack entry into
            // one result.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // CheckCLRTypes converts the stacked value to a CLR double before the cast, so the
            // argument is read before its slot is freed.
            System.Double @value = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = new System.Nullable<System.Double>(@value);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
