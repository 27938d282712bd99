/*
 * Lets script code run by the ILRuntime interpreter use the host Vec2 type through direct handlers
 * instead of reflection calls. Register looks up Vec2's operators, static methods, properties,
 * fields and two-double constructor, and gives each one a handler on the app domain. Each method
 * handler reads its arguments from the top of the interpreter stack down, so the last argument
 * comes first. It frees each slot, calls the real Vec2 member and pushes the result where the
 * first argument was. Property handlers work on a copy of the receiver and store it back through
 * WriteBackInstance. Register must run on the app domain before interpreted code touches Vec2, or
 * none of these handlers apply.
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
    unsafe partial class MonoScript_selneRo_Battle_XMath_Vec2_Binding
    {
        /// <summary>
        /// Lookups pass exact parameter type arrays, so an overload is matched only when every
        /// parameter type is equal; a Vec2 member with a different signature is not covered by
        /// these handlers.
        /// </summary>
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly limits the lookups to members that Vec2 declares itself, and Static
            // plus Instance lets one flag set serve both the static operators and the instance
            // properties.
            BindingFlags flag = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            FieldInfo field;
            Type[] args;
            Type type = typeof(MonoScript.selneRo.Battle.XMath.Vec2);
            // The four doubles match SignedAngle_ taking two points as separate components (ax,
            // ay, bx, by) rather than as Vec2 values; the same signature is used for Angle_ below.
            args = new Type[]{typeof(System.Double), typeof(System.Double), typeof(System.Double), typeof(System.Double)};
            method = type.GetMethod("SignedAngle_", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SignedAngle__0);
            args = new Type[]{typeof(System.Double), typeof(System.Double), typeof(System.Double), typeof(System.Double)};
            method = type.GetMethod("Angle_", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Angle__1);
            args = new Type[]{typeof(MonoScript.selneRo.Battle.XMath.Vec2), typeof(MonoScript.selneRo.Battle.XMath.Vec2)};
            method = type.GetMethod("op_Subtraction", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, op_Subtraction_2);
            // An empty type array selects the property getter with no parameters; get_magnitude
            // and get_normalized are the compiler names of the magnitude and normalized property
            // getters.
            args = new Type[]{};
            method = type.GetMethod("get_magnitude", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_magnitude_3);
            args = new Type[]{typeof(MonoScript.selneRo.Battle.XMath.Vec2), typeof(MonoScript.selneRo.Battle.XMath.Vec2)};
            method = type.GetMethod("Dot", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Dot_4);
            args = new Type[]{typeof(MonoScript.selneRo.Battle.XMath.Vec2), typeof(MonoScript.selneRo.Battle.XMath.Vec2)};
            method = type.GetMethod("Distance", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Distance_5);
            args = new Type[]{typeof(MonoScript.selneRo.Battle.XMath.Vec2), typeof(MonoScript.selneRo.Battle.XMath.Vec2)};
            method = type.GetMethod("Angle", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Angle_6);
            args = new Type[]{};
            method = type.GetMethod("get_normalized", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_normalized_7);
            // Multiply and divide are registered only for Vec2 on the left and a double on the
            // right, so scalar-first forms such as 2.0 * v are not matched here.
            args = new Type[]{typeof(MonoScript.selneRo.Battle.XMath.Vec2), typeof(System.Double)};
            method = type.GetMethod("op_Multiply", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, op_Multiply_8);
            args = new Type[]{typeof(MonoScript.selneRo.Battle.XMath.Vec2), typeof(MonoScript.selneRo.Battle.XMath.Vec2)};
            method = type.GetMethod("op_Addition", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, op_Addition_9);
            args = new Type[]{typeof(MonoScript.selneRo.Battle.XMath.Vec2), typeof(System.Double)};
            method = type.GetMethod("op_Division", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, op_Division_10);

            // right, left and zero get a getter and a copy-to-stack handler but a null assign
            // handler and no setter, so interpreted code can read them but has no assignment path
            // through this binding.
            field = type.GetField("right", flag);
            app.RegisterCLRFieldGetter(field, get_right_0);
            app.RegisterCLRFieldBinding(field, CopyToStack_right_0, null);
            field = type.GetField("left", flag);
            app.RegisterCLRFieldGetter(field, get_left_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_left_1, null);
            // x and y are the only fields given setters and assign-from-stack handlers, so they
            // are the ones interpreted code can write through this binding.
            field = type.GetField("x", flag);
            app.RegisterCLRFieldGetter(field, get_x_2);
            app.RegisterCLRFieldSetter(field, set_x_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_x_2, AssignFromStack_x_2);
            field = type.GetField("y", flag);
            app.RegisterCLRFieldGetter(field, get_y_3);
            app.RegisterCLRFieldSetter(field, set_y_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_y_3, AssignFromStack_y_3);
            field = type.GetField("zero", flag);
            app.RegisterCLRFieldGetter(field, get_zero_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_zero_4, null);

            // A memberwise clone of a boxed Vec2 is served by PerformMemberwiseClone, which relies
            // on unboxing to make the copy.
            app.RegisterCLRMemberwiseClone(type, PerformMemberwiseClone);

            // These factories let the interpreter create a default Vec2 and Vec2 arrays of a given
            // length without reflection; the array factory receives the element count s.
            app.RegisterCLRCreateDefaultInstance(type, () => new MonoScript.selneRo.Battle.XMath.Vec2());
            app.RegisterCLRCreateArrayInstance(type, s => new MonoScript.selneRo.Battle.XMath.Vec2[s]);
            // Only the constructor taking (double, double) is redirected; it is handled by Ctor_0.
            args = new Type[]{typeof(System.Double), typeof(System.Double)};
            method = type.GetConstructor(flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, Ctor_0);
        }


        /// <summary>
        /// Handles lhs - rhs for two Vec2 operands; the same read, free, compute and push pattern
        /// repeats in every binary handler below.
        /// </summary>
        static StackObject* op_Subtraction_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            //MonoScript.selneRo.Battle.XMath.Vec2 rhs
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            // With two arguments on the stack, esp-2 is the slot of the first argument (lhs). The
            // result overwrites it, so the stack shrinks by one after the call.
            ILRuntime.Runtime.Stack.StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            // esp-1 holds the last pushed argument, so rhs is read before lhs. Reading lhs first
            // would swap the operands and flip the sign of the difference.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            MonoScript.selneRo.Battle.XMath.Vec2 @rhs = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Each slot is freed once its value has been copied into a local, so any managed-stack
            // entry it held is released before the result is pushed.
            __intp.Free(ptr_of_this_method);

            //MonoScript.selneRo.Battle.XMath.Vec2 lhs
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            MonoScript.selneRo.Battle.XMath.Vec2 @lhs = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            // The subtraction runs on the host Vec2 operator with local copies, so the
            // interpreter's stored values are not changed.
            var result_of_this_method = lhs - rhs;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Getter for the normalized property. The receiver can arrive as a reference to a Vec2, so
        /// it is resolved before it is read.
        /// </summary>
        static StackObject* get_normalized_7(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            //MonoScript.selneRo.Battle.XMath.Vec2 this
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            // A property getter has only the receiver on the stack, so the result goes into that
            // same slot at esp-1.
            ILRuntime.Runtime.Stack.StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Follows a by-reference receiver to the slot that actually holds the Vec2, so the
            // value read is the one the reference points at.
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            MonoScript.selneRo.Battle.XMath.Vec2 @this = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            var result_of_this_method = @this.normalized;

            // The pointer is reset to the unresolved esp-1 slot because the write-back and Free
            // act on the argument slot, not on the resolved target.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref @this);
            __intp.Free(ptr_of_this_method);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Handles lhs + rhs; the stack layout and operand order are the same as in the subtraction
        /// handler.
        /// </summary>
        static StackObject* op_Addition_9(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            //MonoScript.selneRo.Battle.XMath.Vec2 rhs
            ILRuntime.Runtime.Stack.StackObject* ptr_of_this_method;
            ILRuntime.Runtime.Stack.StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            MonoScript.selneRo.Battle.XMath.Vec2 @rhs = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            //MonoScript.selneRo.Battle.XMath.Vec2 lhs
            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            MonoScript.selneRo.Battle.XMath.Vec2 @lhs = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);


            var result_of_this_method = lhs + rhs;

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// Getter for the static field right; the o argument is ignored because there is no
        /// instance.
        /// </summary>
        static object get_right_0(ref object o)
        {
            return MonoScript.selneRo.Battle.XMath.Vec2.right;
        }

        /// <summary>
        /// Pushes the value of the static field right into the __ret slot for interpreted code that
        /// reads the field from the stack.
        /// </summary>
        static unsafe StackObject* CopyToStack_right_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = MonoScript.selneRo.Battle.XMath.Vec2.right;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static object get_left_1(ref object o)
        {
            return MonoScript.selneRo.Battle.XMath.Vec2.left;
        }

        static unsafe StackObject* CopyToStack_left_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = MonoScript.selneRo.Battle.XMath.Vec2.left;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Unboxes o and returns its x; the double is boxed again on return.
        /// </summary>
        static object get_x_2(ref object o)
        {
            return ((MonoScript.selneRo.Battle.XMath.Vec2)o).x;
        }
        /// <summary>
        /// Unboxing gives a copy, so the changed copy must be assigned back to o. Without that last
        /// assignment the caller's boxed Vec2 would keep the old x.
        /// </summary>
        static void set_x_2(ref object o, object v)
        {
            MonoScript.selneRo.Battle.XMath.Vec2 instance_of_this_method = (MonoScript.selneRo.Battle.XMath.Vec2)o;
            instance_of_this_method.x = (System.Double)v;
            o = instance_of_this_method;
        }

        static object get_y_3(ref object o)
        {
            return ((MonoScript.selneRo.Battle.XMath.Vec2)o).y;
        }
        /// <summary>
        /// Same copy, change and re-box steps as set_x_2, applied to y.
        /// </summary>
        static void set_y_3(ref object o, object v)
        {
            MonoScript.selneRo.Battle.XMath.Vec2 instance_of_this_method = (MonoScript.selneRo.Battle.XMath.Vec2)o;
            instance_of_this_method.y = (System.Double)v;
            o = instance_of_this_method;
        }

        /// <summary>
        /// Getter for the static zero value, read fresh from Vec2 on each call.
        /// </summary>
        static object get_zero_4(ref object o)
        {
            return MonoScript.selneRo.Battle.XMath.Vec2.zero;
        }

        static unsafe StackObject* CopyToStack_zero_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = MonoScript.selneRo.Battle.XMath.Vec2.zero;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


        /// <summary>
        /// Casting o to Vec2 unboxes it into a new copy, which is boxed again on return. The
        /// default instance made first is overwritten straight away, so the result is always a
        /// separate copy of o.
        /// </summary>
        static object PerformMemberwiseClone(ref object o)
        {
            MonoScript.selneRo.Battle.XMath.Vec2 res = new MonoScript.selneRo.Battle.XMath.Vec2();
            res = (MonoScript.selneRo.Battle.XMath.Vec2)o;
            return res;
        }

    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class MonoScript_selneRo_Battle_XMath_Vec2_Binding
    {
        /// <summary>
        /// Handles SignedAngle_ with four doubles. For a script call SignedAngle_(1, 2, 3, 4), ax =
        /// 1 sits at esp-4 and by = 4 at esp-1; the result replaces ax's slot.
        /// </summary>
        static StackObject* SignedAngle__0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The four arguments take four slots, so the return slot is esp-4, the slot of the
            // first argument ax.
            StackObject* __ret = ILIntepreter.Minus(__esp, 4);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Double @by = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Double @bx = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            System.Double @ay = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            System.Double @ax = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The four components are passed in declaration order (ax, ay, bx, by), undoing the
            // reverse order in which they were read off the stack.
            var result_of_this_method = MonoScript.selneRo.Battle.XMath.Vec2.SignedAngle_(@ax, @ay, @bx, @by);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same layout as SignedAngle__0, but it calls Angle_ with the four components.
        /// </summary>
        static StackObject* Angle__1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 4);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Double @by = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Double @bx = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            System.Double @ay = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 4);
            System.Double @ax = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = MonoScript.selneRo.Battle.XMath.Vec2.Angle_(@ax, @ay, @bx, @by);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Getter for magnitude. It reads the resolved receiver, takes the property on a local
        /// copy, stores the copy back and then puts the double result in the receiver's slot.
        /// </summary>
        static StackObject* get_magnitude_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            ptr_of_this_method = ILIntepreter.GetObjectAndResolveReference(ptr_of_this_method);
            MonoScript.selneRo.Battle.XMath.Vec2 instance_of_this_method = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            var result_of_this_method = instance_of_this_method.magnitude;

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // The write-back runs before Free and PushObject, so the stored Vec2 is updated before
            // the slot is released and reused for the result.
            WriteBackInstance(__domain, ptr_of_this_method, __mStack, ref instance_of_this_method);
            __intp.Free(ptr_of_this_method);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Handles Dot(a, b). b is read from esp-1 and a from esp-2, and the result replaces a's
        /// slot.
        /// </summary>
        static StackObject* Dot_4(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            MonoScript.selneRo.Battle.XMath.Vec2 @b = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            MonoScript.selneRo.Battle.XMath.Vec2 @a = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = MonoScript.selneRo.Battle.XMath.Vec2.Dot(@a, @b);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Handles Distance(a, b) with the same two-argument layout as Dot_4.
        /// </summary>
        static StackObject* Distance_5(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            MonoScript.selneRo.Battle.XMath.Vec2 @b = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            MonoScript.selneRo.Battle.XMath.Vec2 @a = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = MonoScript.selneRo.Battle.XMath.Vec2.Distance(@a, @b);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Handles the two-Vec2 Angle overload; it is separate from Angle__1, which takes four
        /// doubles.
        /// </summary>
        static StackObject* Angle_6(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            MonoScript.selneRo.Battle.XMath.Vec2 @b = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            MonoScript.selneRo.Battle.XMath.Vec2 @a = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = MonoScript.selneRo.Battle.XMath.Vec2.Angle(@a, @b);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Handles Vec2 * double. The double is the last argument at esp-1 and the Vec2 at esp-2.
        /// For a = (1, 2) and b = 3, the host operator receives (a, 3).
        /// </summary>
        static StackObject* op_Multiply_8(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Double @b = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            MonoScript.selneRo.Battle.XMath.Vec2 @a = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = @a * @b;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Handles Vec2 / double. A zero divisor is passed straight to the host operator with no
        /// check here.
        /// </summary>
        static StackObject* op_Division_10(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Double @b = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            MonoScript.selneRo.Battle.XMath.Vec2 @a = (MonoScript.selneRo.Battle.XMath.Vec2)typeof(MonoScript.selneRo.Battle.XMath.Vec2).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = @a / @b;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Pushes the x of the boxed Vec2 in o onto the interpreter stack at __ret.
        /// </summary>
        static StackObject* CopyToStack_x_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((MonoScript.selneRo.Battle.XMath.Vec2)o).x;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Reads the new x from the given stack slot, changes a copy of the unboxed Vec2 and boxes
        /// it back into o. It returns the same pointer, because this handler does not free or move
        /// the slot.
        /// </summary>
        static StackObject* AssignFromStack_x_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Double @x = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            MonoScript.selneRo.Battle.XMath.Vec2 ins = (MonoScript.selneRo.Battle.XMath.Vec2)o;
            ins.x = @x;
            o = ins;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Stack-based read of y; it matches CopyToStack_x_2.
        /// </summary>
        static StackObject* CopyToStack_y_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((MonoScript.selneRo.Battle.XMath.Vec2)o).y;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Stack-based write of y. It follows the same copy and re-box steps as
        /// AssignFromStack_x_2, so o holds the changed value afterwards.
        /// </summary>
        static StackObject* AssignFromStack_y_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.Double @y = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            MonoScript.selneRo.Battle.XMath.Vec2 ins = (MonoScript.selneRo.Battle.XMath.Vec2)o;
            ins.y = @y;
            o = ins;
            return ptr_of_this_method;
        }

        /// <summary>
        /// Redirects new Vec2(x, y). isNewObj is not read, so the new value is always pushed into
        /// the slot of the first argument. For new Vec2(3, 4), x = 3 comes from esp-2 and y = 4
        /// from esp-1.
        /// </summary>
        static StackObject* Ctor_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.Double @y = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Double @x = (System.Double)typeof(System.Double).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = new MonoScript.selneRo.Battle.XMath.Vec2(@x, @y);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// A value-type instance is a copy, so it is stored back into its slot after the call.
        /// </summary>
        static void WriteBackInstance(ILRuntime.Runtime.Enviorment.AppDomain __domain, StackObject* ptr_of_this_method, IList<object> __mStack, ref MonoScript.selneRo.Battle.XMath.Vec2 instance_of_this_method)
        {
            // The slot's Value is used as an index into the managed stack, replacing the entry
            // there with the updated copy.
            __mStack[ptr_of_this_method->Value] = instance_of_this_method;
        }
    }
}
