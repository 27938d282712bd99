/*
 * Gives interpreted code direct access to the Items and Count fields of
 * Spine.ExposedList<Spine.Skin>. For each field, Register installs four delegates: a getter and a
 * setter that work on the boxed list object, and a pair that copy the field onto the interpreter
 * stack or assign it from a stack slot. Each handler casts the list and reads or writes a single
 * field.
 */
using ILRuntime.CLR.Method;
using System;
using System.Collections.Generic;
using System.Reflection;

using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Spine_ExposedList_1_Skin_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Spine.ExposedList<Spine.Skin>);
            // The flags include non-public, instance and static members, so the lookup finds the
            // field whatever its visibility.
            field = type.GetField("Items", flag);
            app.RegisterCLRFieldGetter(field, get_Items_0);
            app.RegisterCLRFieldSetter(field, set_Items_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_Items_0, AssignFromStack_Items_0);
            field = type.GetField("Count", flag);
            app.RegisterCLRFieldGetter(field, get_Count_1);
            app.RegisterCLRFieldSetter(field, set_Count_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_Count_1, AssignFromStack_Count_1);


        }



        static object get_Items_0(ref object o)
        {
            // The cast throws InvalidCastException if o is not a Spine.ExposedList<Spine.Skin>.
            return ((Spine.ExposedList<Spine.Skin>)o).Items;
        }

        static StackObject* CopyToStack_Items_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((Spine.ExposedList<Spine.Skin>)o).Items;
            // Pushes the array reference at __ret and returns the pointer that PushObject gives
            // back.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_Items_0(ref object o, object v)
        {
            ((Spine.ExposedList<Spine.Skin>)o).Items = (Spine.Skin[])v;
        }

        static StackObject* AssignFromStack_Items_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack value passes through CheckCLRTypes for Spine.Skin[] before the cast, so it
            // is converted for the CLR side first.
            Spine.Skin[] @Items = (Spine.Skin[])typeof(Spine.Skin[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Spine.ExposedList<Spine.Skin>)o).Items = @Items;
            // Returns the incoming slot pointer unchanged.
            return ptr_of_this_method;
        }

        static object get_Count_1(ref object o)
        {
            return ((Spine.ExposedList<Spine.Skin>)o).Count;
        }

        /// <summary>
        /// The unbox only succeeds when v is a boxed Int32; a boxed long or short throws
        /// InvalidCastException.
        /// </summary>
        static void set_Count_1(ref object o, object v)
        {
            ((Spine.ExposedList<Spine.Skin>)o).Count = (System.Int32)v;
        }

    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Spine_ExposedList_1_Skin_Binding
    {
        static StackObject* CopyToStack_Count_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((Spine.ExposedList<Spine.Skin>)o).Count;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* AssignFromStack_Count_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Unlike set_Count_1, this value comes from a stack slot and passes through
            // CheckCLRTypes before it is unboxed.
            System.Int32 @Count = (System.Int32)typeof(System.Int32).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Spine.ExposedList<Spine.Skin>)o).Count = @Count;
            return ptr_of_this_method;
        }
    }
}
