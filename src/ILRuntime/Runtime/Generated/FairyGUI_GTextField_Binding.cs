/*
 * Lets interpreted script code call a small set of FairyGUI.GTextField members through static
 * handlers. Register finds each property accessor or method by name and exact parameter types,
 * then pairs it with a handler in the app domain. When a call happens, the handler reads the
 * arguments and the target instance from the interpreter's evaluation stack and frees those slots.
 * It then invokes the real member and returns the new stack top, with any result written into the
 * slot where the instance used to sit. The handlers are split across two partial declarations of
 * the class, but all of them follow this same stack contract.
 */
using System.Collections.Generic;
using ILRuntime.CLR.Method;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using ILRuntime.CLR.Utils;

namespace ILRuntime.Runtime.Generated {
    internal partial class FairyGUI_GTextField_Binding {
        /// <summary>
        /// Each redirection is keyed by the MethodBase found here, so every lookup must match the
        /// member's exact signature. The args array is rebuilt before each lookup because GetMethod
        /// uses it to choose the overload.
        /// </summary>
        public static unsafe void Register(ILRuntime.Runtime.Enviorment.AppDomain app) {
            // Public plus Instance and Static covers every accessor looked up below. DeclaredOnly
            // limits the search to members declared on GTextField itself, so a member that
            // GTextField only inherits is not found by these lookups.
            System.Reflection.BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.DeclaredOnly;
            System.Reflection.MethodBase method;
            System.Type[] args;
            System.Type type = typeof(FairyGUI.GTextField);
            args = new System.Type[] {
            typeof(UnityEngine.Color)};
            // Property setters are looked up by their accessor name. They take the property type
            // as their single parameter, which is Color here.
            method = type.GetMethod("set_color", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_color_0);
            // An empty array rather than null selects the parameterless overload. Getters and
            // FlushVars use this form.
            args = new System.Type[0];
            method = type.GetMethod("get_textHeight", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_textHeight_1);
            args = new System.Type[] {
            typeof(string),
            typeof(string)};
            // SetVar is matched on two string parameters. The handler reads them back in reverse
            // order from the stack.
            method = type.GetMethod("SetVar", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetVar_2);
            args = new System.Type[0];
            method = type.GetMethod("FlushVars", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, FlushVars_3);
            args = new System.Type[0];
            method = type.GetMethod("get_color", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_color_4);
            args = new System.Type[] {
            typeof(FairyGUI.AlignType)};
            // The enum type itself must be given here for the exact-signature match, not its
            // underlying integer type.
            method = type.GetMethod("set_align", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_align_5);
            args = new System.Type[0];
            method = type.GetMethod("get_textWidth", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_textWidth_6);
            args = new System.Type[] {
            typeof(bool)};
            method = type.GetMethod("set_singleLine", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, set_singleLine_7);
        }

        /// <summary>
        /// Stack layout for a one-argument setter: esp-1 holds the new color and esp-2 holds the
        /// instance. __ret points at the instance slot, so returning it drops both slots, leaving
        /// nothing behind for a void setter.
        /// </summary>
        private static unsafe ILRuntime.Runtime.Stack.StackObject* set_color_0(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            ILRuntime.Runtime.Stack.StackObject* __ret = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2)));
            ptr_of_this_method = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1)));
            // Color is a struct, so ToObject yields a boxed value that CheckCLRTypes adapts to
            // Color. The cast then unboxes it into a local before the slot is freed.
            UnityEngine.Color @value = ((UnityEngine.Color)(typeof(UnityEngine.Color).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack))));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2)));
            FairyGUI.GTextField instance_of_this_method = ((FairyGUI.GTextField)(typeof(FairyGUI.GTextField).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack))));
            __intp.Free(ptr_of_this_method);
            // If the instance slot held null, this assignment throws NullReferenceException after
            // both slots have already been freed.
            instance_of_this_method.color = value;
            return __ret;
        }

        /// <summary>
        /// With two arguments the instance sits three slots down. esp-1 is val (the last
        /// parameter), esp-2 is name and esp-3 is the instance. Because __ret is esp-3, the result
        /// overwrites the instance slot and the new top becomes esp-2, leaving exactly one value on
        /// the stack.
        /// </summary>
        private static unsafe ILRuntime.Runtime.Stack.StackObject* SetVar_2(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            ILRuntime.Runtime.Stack.StackObject* __ret = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 3)));
            ptr_of_this_method = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1)));
            System.String val = ((System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack)));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2)));
            System.String name = ((System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack)));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 3)));
            FairyGUI.GTextField instance_of_this_method = ((FairyGUI.GTextField)(typeof(FairyGUI.GTextField).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack))));
            __intp.Free(ptr_of_this_method);
            // The arguments were read last to first, but they are passed back in declaration
            // order, name then val.
            var result_of_this_method = instance_of_this_method.SetVar(name, val);
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// There are no arguments, so the instance is the only slot, at esp-1. __ret points at that
        /// same slot, so returning it pops the instance and leaves nothing for this void call.
        /// </summary>
        private static unsafe ILRuntime.Runtime.Stack.StackObject* FlushVars_3(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            ILRuntime.Runtime.Stack.StackObject* __ret = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1)));
            ptr_of_this_method = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1)));
            FairyGUI.GTextField instance_of_this_method = ((FairyGUI.GTextField)(typeof(FairyGUI.GTextField).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack))));
            __intp.Free(ptr_of_this_method);
            instance_of_this_method.FlushVars();
            return __ret;
        }

        /// <summary>
        /// A getter consumes one slot and produces one: __ret and the instance share esp-1.
        /// PushObject writes the Color into that slot and returns the pointer just above it.
        /// </summary>
        private static unsafe ILRuntime.Runtime.Stack.StackObject* get_color_4(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            ILRuntime.Runtime.Stack.StackObject* __ret = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1)));
            ptr_of_this_method = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1)));
            FairyGUI.GTextField instance_of_this_method = ((FairyGUI.GTextField)(typeof(FairyGUI.GTextField).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack))));
            __intp.Free(ptr_of_this_method);
            // Color is a struct, so script code receives a copy. Changing that copy does not
            // change the field's color until set_color is called with it.
            var result_of_this_method = instance_of_this_method.color;
            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same two-slot layout as set_color_0: the value is at esp-1, the instance at esp-2, and
        /// __ret at the instance slot.
        /// </summary>
        private static unsafe ILRuntime.Runtime.Stack.StackObject* set_align_5(ILRuntime.Runtime.Intepreter.ILIntepreter __intp, ILRuntime.Runtime.Stack.StackObject* __esp, System.Collections.Generic.IList<object> __mStack, ILRuntime.CLR.Method.CLRMethod __method, bool isNewObj) {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            ILRuntime.Runtime.Stack.StackObject* __ret = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2)));
            ptr_of_this_method = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 1)));
            // CheckCLRTypes adapts the boxed stack value to AlignType so the cast can unbox it.
            FairyGUI.AlignType @value = ((FairyGUI.AlignType)(typeof(FairyGUI.AlignType).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack))));
            __intp.Free(ptr_of_this_method);
            ptr_of_this_method = ((ILRuntime.Runtime.Stack.StackObject*)(ILRuntime.Runtime.Intepreter.ILIntepreter.Minus(__esp, 2)));
            FairyGUI.GTextField instance_of_this_method = ((FairyGUI.GTextField)(typeof(FairyGUI.GTextField).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack))));
            __intp.Free(ptr_of_this_method);
            instance_of_this_method.align = value;
            return __ret;
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class FairyGUI_GTextField_Binding
    {
        /// <summary>
        /// This partial part puts the unsafe modifier on the class and uses short type names from
        /// the using directives. The stack contract is the same as above: the instance is taken
        /// from esp-1 and the result is written back into esp-1.
        /// </summary>
        static StackObject* get_textHeight_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            FairyGUI.GTextField instance_of_this_method = (FairyGUI.GTextField)typeof(FairyGUI.GTextField).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // PushObject stores this numeric result in the slot that held the instance and returns
            // the pointer one past it.
            var result_of_this_method = instance_of_this_method.textHeight;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Mirrors get_textHeight_1; the two differ only in which property is read.
        /// </summary>
        static StackObject* get_textWidth_6(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            FairyGUI.GTextField instance_of_this_method = (FairyGUI.GTextField)typeof(FairyGUI.GTextField).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.textWidth;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Two slots: the value at esp-1 and the instance at esp-2. Returning __ret, which is
        /// esp-2, pops both because the setter produces no result.
        /// </summary>
        static StackObject* set_singleLine_7(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // CheckCLRTypes coerces the boxed stack value to bool so the unboxing cast matches.
            bool @value = (bool)typeof(bool).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            FairyGUI.GTextField instance_of_this_method = (FairyGUI.GTextField)typeof(FairyGUI.GTextField).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The setter runs only after both slots are freed, so if it throws, the arguments have
            // already been consumed from the stack.
            instance_of_this_method.singleLine = value;
            return __ret;
        }
    }
}
