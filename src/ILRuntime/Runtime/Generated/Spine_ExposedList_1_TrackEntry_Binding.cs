/*
 * Exposes Spine.ExposedList<Spine.TrackEntry> to interpreted code through one method redirection
 * and two field bindings. Register finds the parameterless ToArray and sends its calls to
 * ToArray_0. It then installs getter, setter and stack copy/assign delegates for the Items and
 * Count fields. ToArray_0 takes the list from the stack top, calls ToArray and pushes the returned
 * array into the slot the list held. Each field delegate casts the boxed list and reads or writes
 * one field.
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
    unsafe partial class Spine_ExposedList_1_TrackEntry_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(Spine.ExposedList<Spine.TrackEntry>);
            args = new Type[]{};
            // The empty type array picks the ToArray overload that takes no parameters.
            method = type.GetMethod("ToArray", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, ToArray_0);
            field = type.GetField("Items", flag);
            app.RegisterCLRFieldGetter(field, get_Items_0);
            app.RegisterCLRFieldSetter(field, set_Items_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_Items_0, AssignFromStack_Items_0);
            field = type.GetField("Count", flag);
            app.RegisterCLRFieldGetter(field, get_Count_1);
            app.RegisterCLRFieldSetter(field, set_Count_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_Count_1, AssignFromStack_Count_1);


        }

        static StackObject* ToArray_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The list is the only stack entry for this call, so the result overwrites it and the
            // call leaves exactly one entry.
            StackObject* ret = __esp - 1;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The list slot is read directly, with no reference resolution, and then freed.
            Spine.ExposedList<Spine.TrackEntry> instance_of_this_method = (Spine.ExposedList<Spine.TrackEntry>)typeof(Spine.ExposedList<Spine.TrackEntry>).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot can be freed before the call because the list is already held in a local,
            // and the slot is reused for the result.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ToArray();

            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(ret, __mStack, result_of_this_method);
        }

        static object get_Items_0(ref object o)
        {
            return ((Spine.ExposedList<Spine.TrackEntry>)o).Items;
        }

        static StackObject* CopyToStack_Items_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((Spine.ExposedList<Spine.TrackEntry>)o).Items;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The object is assigned as it is, so a value that is not a Spine.TrackEntry[] throws
        /// InvalidCastException.
        /// </summary>
        static void set_Items_0(ref object o, object v)
        {
            ((Spine.ExposedList<Spine.TrackEntry>)o).Items = (Spine.TrackEntry[])v;
        }

        static StackObject* AssignFromStack_Items_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only Items is replaced and Count keeps its value, so the two fields are set
            // independently of each other.
            Spine.TrackEntry[] @Items = (Spine.TrackEntry[])typeof(Spine.TrackEntry[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Spine.ExposedList<Spine.TrackEntry>)o).Items = @Items;
            return ptr_of_this_method;
        }

        static object get_Count_1(ref object o)
        {
            return ((Spine.ExposedList<Spine.TrackEntry>)o).Count;
        }

        /// <summary>
        /// v must be a boxed Int32; any other boxed numeric type fails the unbox.
        /// </summary>
        static void set_Count_1(ref object o, object v)
        {
            ((Spine.ExposedList<Spine.TrackEntry>)o).Count = (System.Int32)v;
        }

    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Spine_ExposedList_1_TrackEntry_Binding
    {
        static StackObject* CopyToStack_Count_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((Spine.ExposedList<Spine.TrackEntry>)o).Count;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* AssignFromStack_Count_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Int32 @Count = (System.Int32)typeof(System.Int32).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((Spine.ExposedList<Spine.TrackEntry>)o).Count = @Count;
            return ptr_of_this_method;
        }
    }
}
