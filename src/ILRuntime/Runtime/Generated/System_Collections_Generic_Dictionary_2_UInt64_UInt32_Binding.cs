/*
 * Redirects the parameterless constructor and GetEnumerator of Dictionary<ulong, uint> so that
 * interpreted code calls them directly on the CLR type. Register finds each member by its exact
 * empty signature and links it to a handler. Each handler pulls its operands from the slots below
 * __esp and pushes the outcome with PushObject. The enumerator struct is boxed into the managed
 * stack list.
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
    unsafe class System_Collections_Generic_Dictionary_2_UInt64_UInt32_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(Dictionary<ulong, uint>);
            args = new Type[0];
            method = type.GetMethod("GetEnumerator", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetEnumerator_0);
            args = new Type[0];
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }

        /// <summary>
        /// Takes the dictionary from the top slot and reuses that slot for the returned enumerator.
        /// </summary>
        static unsafe StackObject* GetEnumerator_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            StackObject* result_of_this_method = __esp - 1;

            StackObject* ptr_of_this_method = __esp - 1;
            Dictionary<ulong, uint> instance_of_this_method = (Dictionary<ulong, uint>)typeof(Dictionary<ulong, uint>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is released after the dictionary has been copied to a local, so the call
            // below does not depend on it.
            __intp.Free(ptr_of_this_method);

            Dictionary<ulong, uint>.Enumerator result = instance_of_this_method.GetEnumerator();

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }

        static unsafe StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            // Nothing is popped for a parameterless constructor, so the result goes into the free
            // slot at __esp.
            var result_of_this_method = __esp;


            Dictionary<ulong, uint> result = new Dictionary<ulong, uint>();

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }
    }
}
