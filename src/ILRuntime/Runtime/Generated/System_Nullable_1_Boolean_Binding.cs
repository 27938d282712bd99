using System;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Nullable_1_Boolean_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            System.Type t = typeof(System.Nullable<System.Boolean>);
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public;
            System.Type[] args;
            System.Reflection.MethodBase method;
            args = new Type[]{typeof(System.Boolean)};
            // Nullable<bool> declares a single public constructor taking bool, and the lookup
            // matches exactly that one.
            method = t.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
            // A boxed empty Nullable<bool> is null, so null serves as the default instance.
            app.RegisterCLRCreateDefaultInstance(t, () => { return null; });
        }
    }
}
