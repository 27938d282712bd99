/*
 * Lets interpreted code read Current from a Dictionary<ulong, string>.Enumerator through the real
 * getter. Register maps get_Current to get_Current_0 and registers a default-instance factory for
 * the struct. The handler resolves the instance slot to the stored enumerator, unboxes it and
 * reads Current. It writes the local copy back into __mStack, then frees the slot and replaces it
 * with the KeyValuePair result. The pushed result keeps the stack the same size.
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
    unsafe partial class System_Collections_Generic_Dictionary_2_UInt64_String_Binding_Enumerator_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Only members declared on the enumerator itself are searched. With no parameter types
            // given, the lookup picks the property getter.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(Dictionary<ulong, string>.Enumerator);
            args = new Type[0];
            method = type.GetMethod("get_Current", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Current_0);
            // Registers how to create a default-valued enumerator of this type when the
            // interpreter needs one.
            app.RegisterCLRCreateDefaultInstance(type, () => new Dictionary<ulong, string>.Enumerator());
        }

        static unsafe StackObject* get_Current_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            StackObject* result_of_this_method = __esp - 1;

            StackObject* ptr_of_this_method = __esp - 1;
            // Follows a possible reference in the slot to the slot that actually holds the boxed
            // enumerator.
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            Dictionary<ulong, string>.Enumerator instance_of_this_method = (Dictionary<ulong, string>.Enumerator)typeof(Dictionary<ulong, string>.Enumerator).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            KeyValuePair<ulong, string> result = instance_of_this_method.Current;

            // Returns to the unresolved instance slot, which the pushed result will overwrite.
            ptr_of_this_method = __esp - 1;
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Collections_Generic_Dictionary_2_UInt64_String_Binding_Enumerator_Binding
    {
        /// <summary>
        /// A value-type instance is a copy, so it is stored back into its slot after the call.
        /// </summary>
        static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, StackObject* ptr_of_this_method, IList<object> __mStack, ref System.Collections.Generic.Dictionary<ulong, string>.Enumerator instance_of_this_method)
        {
            // Uses the slot's Value as the __mStack index and stores the copy there, replacing the
            // earlier boxed value.
            __mStack[ptr_of_this_method->Value] = instance_of_this_method;
        }
    }
}
