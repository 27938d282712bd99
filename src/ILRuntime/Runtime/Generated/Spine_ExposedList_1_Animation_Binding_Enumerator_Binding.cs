/*
 * Lets interpreted code iterate a Spine.ExposedList<Spine.Animation> enumerator by calling its
 * Current getter and MoveNext directly, without going through reflection. Register looks up both
 * parameterless methods and gives each to the app domain with a static handler, and it also
 * registers a factory for default instances. Each handler resolves the enumerator from the slot
 * just below the stack top and makes the call on its local copy. It then stores that copy back
 * into the managed object list, frees the slot and pushes the result where the enumerator was.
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
    unsafe partial class Spine_ExposedList_1_Animation_Binding_Enumerator_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            Type[] args;
            Type type = typeof(Spine.ExposedList<Spine.Animation>.Enumerator);
            args = new Type[]{};
            // An empty type array selects the parameterless overload, and get_Current is the
            // compiler's name for the Current property getter.
            method = type.GetMethod("get_Current", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Current_0);
            args = new Type[]{};
            method = type.GetMethod("MoveNext", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, MoveNext_1);
            // Supplies a factory that calls the constructor directly, so the interpreter can
            // create a default enumerator value without reflection.
            app.RegisterCLRCreateDefaultInstance(type, ()=>new Spine.ExposedList<Spine.Animation>.Enumerator());

        }
        static StackObject* get_Current_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The result goes into the slot that held the enumerator, so the call takes one entry
            // from the stack and leaves one entry in its place.
            StackObject* ret = __esp - 1;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The slot may hold a reference to where the enumerator is actually stored, and
            // following it lets ToObject read the real value.
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            Spine.ExposedList<Spine.Animation>.Enumerator instance_of_this_method = (Spine.ExposedList<Spine.Animation>.Enumerator)typeof(Spine.ExposedList<Spine.Animation>.Enumerator).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            var result_of_this_method = instance_of_this_method.Current;

            // ptr_of_this_method was reassigned to the resolved location above, so it is set back
            // to the stack-top slot before the write-back and Free.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);

            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(ret, __mStack, result_of_this_method);
        }

    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Spine_ExposedList_1_Animation_Binding_Enumerator_Binding
    {
        static StackObject* MoveNext_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            Spine.ExposedList<Spine.Animation>.Enumerator instance_of_this_method = (Spine.ExposedList<Spine.Animation>.Enumerator)typeof(Spine.ExposedList<Spine.Animation>.Enumerator).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            // MoveNext changes the enumerator's position in the local copy. The copy must
            // therefore be written back, or a later Current or MoveNext on this slot would start
            // from the old position.
            var result_of_this_method = instance_of_this_method.MoveNext();

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A value-type instance is a copy, so it is stored back into its slot after the call.
        /// </summary>
        static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, StackObject* ptr_of_this_method, IList<object> __mStack, ref Spine.ExposedList<Spine.Animation>.Enumerator instance_of_this_method)
        {
            // The slot's Value is used as an index into __mStack, the list that holds object-typed
            // stack values.
            __mStack[ptr_of_this_method->Value] = instance_of_this_method;
        }
    }
}
