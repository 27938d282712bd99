/*
 * Lets interpreted code read Current from a Dictionary<ulong, float>.Enumerator through a direct
 * CLR call. Register maps the getter to get_Current_0 and also registers a factory for a default
 * enumerator. get_Current_0 reads the enumerator struct from the slot at __esp - 1, takes Current,
 * and stores the local copy back through WriteBackInstance. It then frees the slot and pushes the
 * KeyValuePair into that same slot, so the call leaves the stack depth unchanged.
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
    unsafe partial class System_Collections_Generic_Dictionary_2_UInt64_Single_Binding_Enumerator_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookup to members declared on the enumerator type itself,
            // and the empty args array selects the parameterless getter.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(Dictionary<ulong, float>.Enumerator);
            args = new Type[0];
            method = type.GetMethod("get_Current", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Current_0);
            // Gives the interpreter a way to make a default-valued instance of this struct type.
            app.RegisterCLRCreateDefaultInstance(type, () => new Dictionary<ulong, float>.Enumerator());
        }

        static unsafe StackObject* get_Current_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            StackObject* result_of_this_method = __esp - 1;

            StackObject* ptr_of_this_method = __esp - 1;
            // The slot may hold a reference to where the enumerator lives rather than the value
            // itself; resolving it gives the slot that holds the boxed struct.
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            Dictionary<ulong, float>.Enumerator instance_of_this_method = (Dictionary<ulong, float>.Enumerator)typeof(Dictionary<ulong, float>.Enumerator).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            // Current is read from a local unboxed copy of the enumerator, not from the object
            // stored in the managed stack.
            KeyValuePair<ulong, float> result = instance_of_this_method.Current;

            // Goes back to the original instance slot, because the result is written over it
            // below.
            ptr_of_this_method = __esp - 1;
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Collections_Generic_Dictionary_2_UInt64_Single_Binding_Enumerator_Binding
    {
        /// <summary>
        /// A value-type instance is a copy, so it is stored back into its slot after the call.
        /// </summary>
        static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, StackObject* ptr_of_this_method, IList<object> __mStack, ref System.Collections.Generic.Dictionary<ulong, float>.Enumerator instance_of_this_method)
        {
            // The slot's Value is an index into __mStack, so the boxed entry there is replaced by
            // the local copy.
            __mStack[ptr_of_this_method->Value] = instance_of_this_method;
        }
    }
}
