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
            // Matches the one public constructor Nullable<double>(double), so interpreted calls to
            // it are routed to Ctor_0.
            method = t.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
            // Returning null matches the CLR, where an empty Nullable<double> boxes to null.
            app.RegisterCLRCreateDefaultInstance(t, () => { return null; });
        }
    }
}
