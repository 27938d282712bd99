/*
 * Exposes the static field MonoScript.Env.GameConfig.s_globalCfg to the ILRuntime interpreter so
 * interpreted code can read and write it. Register looks the field up once and gives the AppDomain
 * two ways to reach it: a boxed object getter and setter, and a pair that moves the value straight
 * between the field and the interpreter's evaluation stack. Every accessor ignores its instance
 * argument because the field is static.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Enviorment;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.TypeSystem;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated
{
    unsafe class MonoScript_Env_GameConfig_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly restricts the lookup to members declared on GameConfig itself, so a
            // field inherited from a base type would not be found.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            Type type = typeof(global::MonoScript.Env.GameConfig);

            field = type.GetField("s_globalCfg", flag);
            app.RegisterCLRFieldGetter(field, get_s_globalCfg_0);
            app.RegisterCLRFieldSetter(field, set_s_globalCfg_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_s_globalCfg_0, AssignFromStack_s_globalCfg_0);
        }


        static object get_s_globalCfg_0(ref object o)
        {
            return global::MonoScript.Env.GameConfig.s_globalCfg;
        }
        /// <summary>
        /// Pushes the current field value into the slot at __ret and returns the pointer
        /// ILIntepreter.PushObject gives back.
        /// </summary>
        static StackObject* CopyToStack_s_globalCfg_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            global::MonoScript.Common.DynamicData __tmp = global::MonoScript.Env.GameConfig.s_globalCfg;
            return ILIntepreter.PushObject(__ret, __mStack, __tmp);
        }
        static void set_s_globalCfg_0(ref object o, object v)
        {
            global::MonoScript.Env.GameConfig.s_globalCfg = (global::MonoScript.Common.DynamicData)v;
        }
        static StackObject* AssignFromStack_s_globalCfg_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // The stack slot is read as an object and run through CheckCLRTypes before the cast,
            // so the stored value has the field's declared type.
            global::MonoScript.Common.DynamicData @s_globalCfg = (global::MonoScript.Common.DynamicData)typeof(global::MonoScript.Common.DynamicData).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            global::MonoScript.Env.GameConfig.s_globalCfg = @s_globalCfg;
            // Returns the same pointer because no slot is consumed or pushed here.
            return ptr_of_this_method;
        }
    }
}
