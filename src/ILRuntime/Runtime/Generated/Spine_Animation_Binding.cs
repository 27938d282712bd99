/*
 * Redirects the Name and Duration property getters of Spine.Animation for interpreted code. The
 * class is split into two partial parts, each holding one getter delegate, and Register in the
 * first part resolves both accessors. Each delegate reads the instance from the only stack slot,
 * frees it, reads the property and pushes the value back into that same slot.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;
namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Spine_Animation_Binding
    {
        static private ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate getNameRedirection;
        static private ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate getDurationRedirection;


        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Instance without Static, because both targets are instance property accessors.
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(Spine.Animation);
            // An empty args array selects the parameterless compiler-named accessor get_Name.
            args = new Type[]{};
            method = type.GetMethod("get_Name", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Name_0);
            args = new Type[]{};
            method = type.GetMethod("get_Duration", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Duration_1);

        }


        static unsafe StackObject* get_Name_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // An instance call with no arguments has just one slot, `this`, at __esp-1. The result
            // overwrites it, so __ret and the instance pointer are the same address.
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Spine.Animation instance_of_this_method = (Spine.Animation)typeof(Spine.Animation).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is freed before the property is read; the instance is already held in a
            // local.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.Name;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Spine_Animation_Binding
    {
        /// <summary>
        /// Same shape as get_Name_0. The class-level unsafe modifier allows the pointer parameters
        /// even though this method is not itself marked unsafe.
        /// </summary>
        static StackObject* get_Duration_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Spine.Animation instance_of_this_method = (Spine.Animation)typeof(Spine.Animation).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Duration goes through PushObject into the slot that held the instance, just as Name
            // does.
            var result_of_this_method = instance_of_this_method.Duration;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
