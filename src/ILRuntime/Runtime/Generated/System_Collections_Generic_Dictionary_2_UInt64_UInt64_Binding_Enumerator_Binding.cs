/*
 * Lets interpreted code read Current from a Dictionary<ulong, ulong>.Enumerator through the real
 * getter. Register maps get_Current to get_Current_0 and registers a factory for a default
 * instance of the struct. The handler resolves the instance slot, reads Current from an unboxed
 * local copy, and stores that copy back into __mStack. It then frees the slot and puts the
 * KeyValuePair result in it, so the stack depth stays the same.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Collections_Generic_Dictionary_2_UInt64_UInt64_Binding_Enumerator_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Restricts the lookup to members declared on the enumerator type. The empty args
            // array matches the parameterless get_Current.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(Dictionary<ulong, ulong>.Enumerator);
            args = new Type[0];
            method = type.GetMethod("get_Current", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Current_0);
            // Gives the interpreter a factory for a default-valued enumerator of this type.
            app.RegisterCLRCreateDefaultInstance(type, () => new Dictionary<ulong, ulong>.Enumerator());
        }

        static unsafe StackObject* get_Current_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            StackObject* result_of_this_method = __esp - 1;

            StackObject* ptr_of_this_method = __esp - 1;
            // The caller's slot can hold a reference rather than the struct; resolving it leads to
            // the slot with the boxed enumerator.
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            Dictionary<ulong, ulong>.Enumerator instance_of_this_method = (Dictionary<ulong, ulong>.Enumerator)typeof(Dictionary<ulong, ulong>.Enumerator).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            KeyValuePair<ulong, ulong> result = instance_of_this_method.Current;

            // Goes back to the unresolved slot, which the pushed result overwrites.
            ptr_of_this_method = __esp - 1;
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Collections_Generic_Dictionary_2_UInt64_UInt64_Binding_Enumerator_Binding
    {
        /// <summary>
        /// A value-type instance is a copy, so it is stored back into its slot after the call.
        /// </summary>
        static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, StackObject* ptr_of_this_method, IList<object> __mStack, ref System.Collections.Generic.Dictionary<ulong, ulong>.Enumerator instance_of_this_method)
        {
            // Writes the local enumerator into __mStack at the index stored in the slot's Value.
            __mStack[ptr_of_this_method->Value] = instance_of_this_method;
        }
    }
}
