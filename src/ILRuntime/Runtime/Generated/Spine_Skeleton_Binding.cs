/*
 * Routes eight Spine.Skeleton calls made by interpreted code to direct CLR calls, without
 * reflection. Register looks up each method by name and exact parameter types. This gives the two
 * SetSkin overloads (one taking a skin name, one taking a Skin object) separate handlers, and
 * matches GetBounds by its by-ref signature. Every handler uses the same stack layout: the
 * skeleton sits below its arguments, arguments are read from the top down, each slot is freed once
 * read, and the return pointer is the skeleton's slot. Handlers with a result push it there; void
 * handlers just return that slot, which drops the skeleton and its arguments.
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
    unsafe partial class Spine_Skeleton_Binding
    {
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            BindingFlags flag = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
            MethodBase method;
            Type[] args;
            Type type = typeof(Spine.Skeleton);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("FindBone", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, FindBone_0);
            args = new Type[]{};
            // get_Data is the getter of the Data property.
            method = type.GetMethod("get_Data", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, get_Data_1);
            args = new Type[]{};
            method = type.GetMethod("SetToSetupPose", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetToSetupPose_2);
            // MakeByRefType matches both out and ref parameters, because reflection treats them as
            // the same by-ref type, and all five GetBounds parameters are passed by reference.
            args = new Type[]{typeof(System.Single).MakeByRefType(), typeof(System.Single).MakeByRefType(), typeof(System.Single).MakeByRefType(), typeof(System.Single).MakeByRefType(), typeof(System.Single[]).MakeByRefType()};
            method = type.GetMethod("GetBounds", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, GetBounds_3);
            args = new Type[]{typeof(System.String)};
            method = type.GetMethod("SetSkin", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetSkin_4);
            args = new Type[]{};
            method = type.GetMethod("UpdateCache", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, UpdateCache_5);
            args = new Type[]{typeof(Spine.Skin)};
            method = type.GetMethod("SetSkin", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetSkin_6);
            args = new Type[]{};
            method = type.GetMethod("SetSlotsToSetupPose", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SetSlotsToSetupPose_7);

        }

        static StackObject* FindBone_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // There is one argument plus the skeleton: the skeleton is at __esp - 2 and boneName
            // at __esp - 1, so the result lands in the skeleton's slot.
            StackObject* ret = __esp - 2;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // Arguments are taken from the top of the stack, so the last parameter is read first.
            System.String @boneName = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Spine.Skeleton instance_of_this_method = (Spine.Skeleton)typeof(Spine.Skeleton).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // The skeleton and the name are already held in locals, which is why both slots could
            // be freed before this call.
            var result_of_this_method = instance_of_this_method.FindBone(boneName);

            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(ret, __mStack, result_of_this_method);
        }

        static StackObject* get_Data_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Only the skeleton is on the stack, so its slot receives the returned data object.
            StackObject* ret = __esp - 1;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Spine.Skeleton instance_of_this_method = (Spine.Skeleton)typeof(Spine.Skeleton).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.Data;

            return ILRuntime.Runtime.Intepreter.ILIntepreter.PushObject(ret, __mStack, result_of_this_method);
        }

        static StackObject* SetToSetupPose_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ret = __esp - 1;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Spine.Skeleton instance_of_this_method = (Spine.Skeleton)typeof(Spine.Skeleton).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // No result is pushed, and returning ret alone removes the skeleton from the stack.
            instance_of_this_method.SetToSetupPose();

            return ret;
        }

        static StackObject* SetSkin_4(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Two entries are consumed: skinName at the top and the skeleton beneath it.
            StackObject* ret = __esp - 2;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            System.String @skinName = (System.String)typeof(System.String).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Spine.Skeleton instance_of_this_method = (Spine.Skeleton)typeof(Spine.Skeleton).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // Calls the string overload; the Spine.Skin overload is handled by SetSkin_6.
            instance_of_this_method.SetSkin(skinName);

            return ret;
        }

        static StackObject* UpdateCache_5(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ret = __esp - 1;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Spine.Skeleton instance_of_this_method = (Spine.Skeleton)typeof(Spine.Skeleton).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.UpdateCache();

            // A void call whose only entry is the receiver ends by returning the freed skeleton
            // slot, which moves the stack top back by one.
            return ret;
        }

        static StackObject* SetSkin_6(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            // Same layout as SetSkin_4, except that the top slot is converted to Spine.Skin
            // instead of a string.
            StackObject* ret = __esp - 2;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Spine.Skin @newSkin = (Spine.Skin)typeof(Spine.Skin).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Spine.Skeleton instance_of_this_method = (Spine.Skeleton)typeof(Spine.Skeleton).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            instance_of_this_method.SetSkin(newSkin);

            return ret;
        }

        static StackObject* SetSlotsToSetupPose_7(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ret = __esp - 1;
            StackObject* ptr_of_this_method;
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Spine.Skeleton instance_of_this_method = (Spine.Skeleton)typeof(Spine.Skeleton).CheckCLRTypes(ILRuntime.Runtime.Stack.StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // This is another void call with only a receiver, so ret is the skeleton's slot and
            // nothing is pushed.
            instance_of_this_method.SetSlotsToSetupPose();

            return ret;
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Spine_Skeleton_Binding
    {
        /// <summary>
        /// The four out values and the vertex buffer are references: each slot names the stack
        /// entry that receives the result, so the results are written there after the call.
        /// </summary>
        static StackObject* GetBounds_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // Six entries are involved: the skeleton at __esp - 6 and the five by-reference
            // arguments above it, from x at __esp - 5 up to vertexBuffer at __esp - 1.
            StackObject* __ret = ILIntepreter.Minus(__esp, 6);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            // vertexBuffer is read before the call because it is passed by ref, so the call
            // receives its current value; x, y, width and height are out parameters, so their
            // slots are not read.
            System.Single[] @vertexBuffer = (System.Single[])typeof(System.Single[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));

            ptr_of_this_method = ILIntepreter.Minus(__esp, 6);
            Spine.Skeleton instance_of_this_method = (Spine.Skeleton)typeof(Spine.Skeleton).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Only the skeleton slot is freed here, because the argument slots are still needed as
            // targets for the results.
            __intp.Free(ptr_of_this_method);

            System.Single @x, @y, @width, @height;
            instance_of_this_method.GetBounds(out @x, out @y, out @width, out @height, ref @vertexBuffer);

            // The writes follow parameter order upward from __esp - 5, and each boxed float
            // replaces whatever __mStack held at that index.
            __mStack[ILIntepreter.Minus(__esp, 5)->Value] = @x;
            __mStack[ILIntepreter.Minus(__esp, 4)->Value] = @y;
            __mStack[ILIntepreter.Minus(__esp, 3)->Value] = @width;
            __mStack[ILIntepreter.Minus(__esp, 2)->Value] = @height;
            // The array is stored back because the call may assign a different array to its ref
            // parameter.
            __mStack[ILIntepreter.Minus(__esp, 1)->Value] = @vertexBuffer;
            // Frees the five argument slots, __esp - 1 through __esp - 5, only after every result
            // has been written.
            for (int i = 1; i <= 5; i++)
            {
                __intp.Free(ILIntepreter.Minus(__esp, i));
            }
            // Returns the skeleton's slot with nothing pushed, since GetBounds returns void.
            return __ret;
        }
    }
}
