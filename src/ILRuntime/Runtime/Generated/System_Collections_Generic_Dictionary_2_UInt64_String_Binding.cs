/*
 * Redirects two members of Dictionary<ulong, string> that interpreted code calls, the
 * parameterless constructor and GetEnumerator, to direct CLR calls. Each handler reads its
 * operands from the interpreter stack below __esp, calls the real member and writes the result
 * with PushObject. The returned enumerator is a struct, so it is stored in the managed object list
 * as a boxed copy, which the matching Enumerator binding reads and writes back.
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
    unsafe class System_Collections_Generic_Dictionary_2_UInt64_String_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(Dictionary<ulong, string>);
            args = new Type[0];
            method = type.GetMethod("GetEnumerator", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetEnumerator_0);
            args = new Type[0];
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }

        /// <summary>
        /// Pops the dictionary from __esp - 1 and pushes the enumerator into that same slot, so the
        /// stack depth stays the same.
        /// </summary>
        static unsafe StackObject* GetEnumerator_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            StackObject* result_of_this_method = __esp - 1;

            StackObject* ptr_of_this_method = __esp - 1;
            Dictionary<ulong, string> instance_of_this_method = (Dictionary<ulong, string>)typeof(Dictionary<ulong, string>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Freeing the slot before the call is fine because the dictionary is already held in a
            // local.
            __intp.Free(ptr_of_this_method);

            Dictionary<ulong, string>.Enumerator result = instance_of_this_method.GetEnumerator();

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }

        static unsafe StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            // A parameterless constructor consumes no slots, so the new dictionary is pushed at
            // __esp itself and the stack grows by one.
            var result_of_this_method = __esp;


            Dictionary<ulong, string> result = new Dictionary<ulong, string>();

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }
    }
}
