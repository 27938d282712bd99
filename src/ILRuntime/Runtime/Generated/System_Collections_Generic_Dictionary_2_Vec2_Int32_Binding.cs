/*
 * Redirects four members of Dictionary<Vec2, int> that interpreted code calls, the parameterless
 * constructor, Clear, Add and GetEnumerator, to direct CLR calls. Register looks each member up by
 * its exact parameter types and maps it to a handler; Add_1 is defined in a second part of this
 * partial class. Every handler reads its arguments from the slots just below __esp, frees them and
 * calls the real member. It then returns the new stack top: just above the consumed slots when it
 * pushes a value, or the lowest consumed slot when the member returns nothing.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using MonoScript.selneRo.Battle.XMath;

using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Collections_Generic_Dictionary_2_Vec2_Int32_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(Dictionary<Vec2, int>);
            args = new Type[0];
            // Clear, GetEnumerator and the constructor are found with an empty parameter list.
            // Only members declared on this closed dictionary type are searched.
            method = type.GetMethod("Clear", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Clear_0);

            // Add is matched by the exact (Vec2, int) parameter list, the dictionary's key and
            // value types.
            args = new Type[]{typeof(Vec2), typeof(int)};
            method = type.GetMethod("Add", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Add_1);

            args = new Type[0];
            method = type.GetMethod("GetEnumerator", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetEnumerator_2);

            args = new Type[0];
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);

        }

        /// <summary>
        /// Clear consumes only the instance slot and returns nothing, so returning __esp - 1 lowers
        /// the stack by one slot without writing a value.
        /// </summary>
        static unsafe StackObject* Clear_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            StackObject* result_of_this_method = __esp - 1;

            StackObject* ptr_of_this_method = __esp - 1;
            Dictionary<Vec2, int> instance_of_this_method = (Dictionary<Vec2, int>)typeof(Dictionary<Vec2, int>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The dictionary is already in a local, so its slot can be freed before Clear runs.
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.Clear();

            return result_of_this_method;
        }

        /// <summary>
        /// Uses the same slot as Clear, but the returned enumerator struct is boxed and written
        /// into the freed instance slot, so the stack depth stays the same.
        /// </summary>
        static unsafe StackObject* GetEnumerator_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            StackObject* result_of_this_method = __esp - 1;

            StackObject* ptr_of_this_method = __esp - 1;
            Dictionary<Vec2, int> instance_of_this_method = (Dictionary<Vec2, int>)typeof(Dictionary<Vec2, int>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            Dictionary<Vec2, int>.Enumerator result = instance_of_this_method.GetEnumerator();

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }

        static unsafe StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            var __domain = __intp.AppDomain;
            // No arguments are consumed, so the new dictionary takes the slot at __esp and the
            // stack grows by one.
            var result_of_this_method = __esp;


            Dictionary<Vec2, int> result = new Dictionary<Vec2, int>();

            return ILIntepreter.PushObject(result_of_this_method, __mStack, result);
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class System_Collections_Generic_Dictionary_2_Vec2_Int32_Binding
    {
        /// <summary>
        /// Handles Add(key, value). The three operands sit in order instance, key, value, with
        /// value on top, and the handler reads them from the top down.
        /// </summary>
        static StackObject* Add_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Add returns void, so once instance, key and value are consumed the new top is the
            // instance slot. For example, with __esp at slot 10, value is at 9, key at 8 and the
            // instance at 7, and slot 7 is returned.
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The value is read first because it is the last parameter and therefore the topmost
            // slot.
            System.Int32 @value = (System.Int32)typeof(System.Int32).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            MonoScript.selneRo.Battle.XMath.Vec2 @key = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            // The instance is the deepest of the three slots and is read last.
            System.Collections.Generic.Dictionary<MonoScript.selneRo.Battle.XMath.Vec2, System.Int32> instance_of_this_method = (System.Collections.Generic.Dictionary<MonoScript.selneRo.Battle.XMath.Vec2, System.Int32>)typeof(System.Collections.Generic.Dictionary<MonoScript.selneRo.Battle.XMath.Vec2, System.Int32>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // If the key is already present, Dictionary.Add throws ArgumentException; by then all
            // three slots have already been freed.
            instance_of_this_method.Add(@key, @value);
            return __ret;
        }
    }
}
