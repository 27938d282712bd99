/*
 * Exposes seven ByteString members to scripts run by the ILRuntime interpreter. Register looks
 * each member up by reflection and maps it to a static handler, which the interpreter then calls
 * instead of the real member. Every handler follows the same path: read its arguments from the
 * interpreter's evaluation stack, top slot first, free each slot, call the real ByteString member,
 * then write any result into the lowest slot it consumed. The class is split into two partial
 * blocks in this file, and Register wires handlers from both.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ILRuntime.CLR.Method;
using ILRuntime.CLR.Utils;
using ILRuntime.Runtime.Intepreter;
using ILRuntime.Runtime.Stack;
using AppDomain = ILRuntime.Runtime.Enviorment.AppDomain;

namespace ILRuntime.Runtime.Generated
{
    internal unsafe partial class Google_Protobuf_ByteString_Binding
    {
        public static void Register(AppDomain app)
        {
            // DeclaredOnly limits the lookup to public instance or static members declared on
            // ByteString itself. The exact parameterTypes array picks a single overload, which is
            // what lets the two CopyFrom registrations below bind to different handlers.
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] parameterTypes;
            Type type = typeof(Google.Protobuf.ByteString);

            // Properties are looked up through their compiled getter names, such as get_Length,
            // with an empty parameter list.
            parameterTypes = new Type[0];
            method = type.GetMethod("get_Length", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, get_Length_0);

            parameterTypes = new Type[0];
            method = type.GetMethod("get_Empty", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, get_Empty_1);

            // op_Equality is the compiled name of ByteString's == operator, so a == b on two
            // ByteStrings in interpreted code runs op_Equality_2.
            parameterTypes = new Type[] { typeof(Google.Protobuf.ByteString), typeof(Google.Protobuf.ByteString) };
            method = type.GetMethod("op_Equality", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, op_Equality_2);

            parameterTypes = new Type[0];
            method = type.GetMethod("get_IsEmpty", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, get_IsEmpty_3);

            parameterTypes = new Type[] { typeof(byte[]), typeof(int), typeof(int) };
            method = type.GetMethod("CopyFrom", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, CopyFrom_4);

            parameterTypes = new Type[0];
            method = type.GetMethod("ToByteArray", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ToByteArray_5);

            parameterTypes = new Type[] { typeof(byte[]) };
            method = type.GetMethod("CopyFrom", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, CopyFrom_6);
        }

        /// <summary>
        /// A static getter has no arguments and no instance, so Minus(__esp, 0) leaves retPtr at
        /// the current top. The result is pushed as a new slot, and the stack grows by one.
        /// </summary>
        private static StackObject* get_Empty_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 0);

            Google.Protobuf.ByteString result = Google.Protobuf.ByteString.Empty;
            return ILIntepreter.PushObject(retPtr, __mStack, result, false);
        }

        /// <summary>
        /// For an instance method with no parameters, the only slot is the instance itself at __esp
        /// - 1. That slot is also retPtr, so the byte array overwrites the instance once it has
        /// been read and freed.
        /// </summary>
        private static StackObject* ToByteArray_5(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* argPtr;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 1);

            argPtr = ILIntepreter.Minus(__esp, 1);
            // CheckCLRTypes adapts the raw stack value to ByteString before the cast. A null
            // instance stays null, and the ToByteArray call below then throws
            // NullReferenceException.
            Google.Protobuf.ByteString instance = (Google.Protobuf.ByteString)typeof(Google.Protobuf.ByteString).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            byte[] result = instance.ToByteArray();
            return ILIntepreter.PushObject(retPtr, __mStack, result, false);
        }

        /// <summary>
        /// This is the static CopyFrom(byte[]) overload: its one argument slot is both the input
        /// and the slot that receives the new ByteString.
        /// </summary>
        private static StackObject* CopyFrom_6(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* argPtr;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 1);

            argPtr = ILIntepreter.Minus(__esp, 1);
            byte[] bytes = (byte[])typeof(byte[]).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            Google.Protobuf.ByteString result = Google.Protobuf.ByteString.CopyFrom(bytes);
            return ILIntepreter.PushObject(retPtr, __mStack, result, false);
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Google_Protobuf_ByteString_Binding
    {
        /// <summary>
        /// Reads the instance, frees its slot, then pushes the int length into that same slot, so
        /// the stack is the same height on return as on entry.
        /// </summary>
        static StackObject* get_Length_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.ByteString instance_of_this_method = (Google.Protobuf.ByteString)typeof(Google.Protobuf.ByteString).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.Length;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The right operand was pushed last and sits on top at __esp - 1; the left one is at __esp
        /// - 2. Reading them in the other order would swap lhs and rhs. The bool result lands in
        /// the left operand's slot, so two slots become one.
        /// </summary>
        static StackObject* op_Equality_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.ByteString @rhs = (Google.Protobuf.ByteString)typeof(Google.Protobuf.ByteString).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            Google.Protobuf.ByteString @lhs = (Google.Protobuf.ByteString)typeof(Google.Protobuf.ByteString).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = lhs == rhs;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* get_IsEmpty_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.ByteString instance_of_this_method = (Google.Protobuf.ByteString)typeof(Google.Protobuf.ByteString).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.IsEmpty;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Arguments are popped in reverse of call order. Example: if bytes, offset and count
        /// occupy slots s, s+1 and s+2 and __esp is s+3, then count is read from s+2, offset from
        /// s+1 and bytes from s. The result is written at s, so three slots collapse into one.
        /// </summary>
        static StackObject* CopyFrom_4(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 3);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            int @count = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            int @offset = (int)typeof(int).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 3);
            byte[] @bytes = (byte[])typeof(byte[]).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // Every slot is read and freed before the call, because the result is written over the
            // lowest of them.
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = Google.Protobuf.ByteString.CopyFrom(@bytes, @offset, @count);
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
