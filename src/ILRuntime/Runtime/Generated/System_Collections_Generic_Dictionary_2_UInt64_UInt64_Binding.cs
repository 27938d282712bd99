/*
 * Redirects the parameterless constructor and GetEnumerator of Dictionary<ulong, ulong> to direct
 * CLR calls made from interpreted code. Handlers read the operands from the interpreter stack,
 * call the real member and write the result back with PushObject. GetEnumerator replaces its
 * single operand slot, while the constructor adds one new slot. The returned enumerator struct is
 * held boxed in the managed object list.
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
    unsafe class System_Collections_Generic_Dictionary_2_UInt64_UInt64_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(Dictionary<ulong, ulong>);
            args = new Type[0];
            method = type.GetMethod("GetEnumerator", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetEnumerator_0);
            args = new Type[0];
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }

        /// <summary>
        /// Consumes the dictionary at __esp - 1 and writes the enumerator into that same slot.
        /// </summary>
        static unsafe StackObject* GetEnumerator_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            StackObject* result_of_this_method = __esp - 1;

            StackObject* ptr_of_this_method = __esp - 1;
            Dictionary<ulong, ulong> instance_of_this_method = (Dictionary<ulong, ulong>)typeof(Dictionary<ulong, ulong>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The dictionary is already copied into a local, so freeing its slot before the call
            // is fine.
            __intp.Free(ptr_of_this_method);

            Dictionary<ulong, ulong>.Enumerator result = instance_of_this_method.GetEnumerator();

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }

        static unsafe StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            // With no arguments to pop, the new dictionary is pushed at __esp, raising the stack
            // by one slot.
            var result_of_this_method = __esp;


            Dictionary<ulong, ulong> result = new Dictionary<ulong, ulong>();

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }
    }
}
