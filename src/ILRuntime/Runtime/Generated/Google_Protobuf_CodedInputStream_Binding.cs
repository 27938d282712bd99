/*
 * Lets interpreted scripts drive a protobuf CodedInputStream while parsing. Register binds
 * fourteen instance members of the stream to local handlers by reflection. Each handler reads the
 * stream instance, plus the target message for ReadMessage, off the interpreter stack, calls the
 * real member, and pushes any result where the instance was. The handlers keep no state of their
 * own; the stream holds its read position, so the order in which interpreted code calls them is
 * the order in which bytes are consumed, typically ReadTag followed by the matching field reader.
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
    internal unsafe partial class Google_Protobuf_CodedInputStream_Binding
    {
        public static void Register(AppDomain app)
        {
            // Only public members declared directly on CodedInputStream are considered. Every
            // entry except ReadMessage passes an empty parameter array, which selects the
            // parameterless member of that name.
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] parameterTypes;
            Type type = typeof(Google.Protobuf.CodedInputStream);

            // SkipLastField acts on the tag most recently returned by ReadTag on the same stream,
            // so interpreted code must call ReadTag first for the field it wants to skip.
            parameterTypes = new Type[0];
            method = type.GetMethod("SkipLastField", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, SkipLastField_0);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadFloat", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadFloat_1);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadTag", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadTag_2);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadString", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadString_3);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadBool", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadBool_4);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadSInt32", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadSInt32_5);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadUInt32", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadUInt32_6);

            // ReadMessage is the only registered member with a parameter; its IMessage argument is
            // the message object the stream parses into.
            parameterTypes = new Type[] { typeof(Google.Protobuf.IMessage) };
            method = type.GetMethod("ReadMessage", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadMessage_7);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadDouble", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadDouble_8);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadEnum", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadEnum_9);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadInt32", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadInt32_10);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadUInt64", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadUInt64_11);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadInt64", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadInt64_12);

            parameterTypes = new Type[0];
            method = type.GetMethod("ReadBytes", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, ReadBytes_13);
        }

        /// <summary>
        /// This is a void instance method: the instance slot is freed and retPtr, equal to __esp -
        /// 1, is returned without a push. The call removes one slot from the stack and leaves
        /// nothing behind.
        /// </summary>
        private static StackObject* SkipLastField_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* argPtr;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 1);

            argPtr = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            instance.SkipLastField();
            return retPtr;
        }

        /// <summary>
        /// Single-slot instance call. The string replaces the stream reference in the slot at __esp
        /// - 1, and a null stream throws NullReferenceException at the ReadString call.
        /// </summary>
        private static StackObject* ReadString_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* argPtr;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 1);

            argPtr = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            string result = instance.ReadString();
            return ILIntepreter.PushObject(retPtr, __mStack, result, false);
        }

        /// <summary>
        /// Two slots are used: the IMessage argument on top at __esp - 1 and the stream instance
        /// below it at __esp - 2. Because the method is void, returning retPtr (__esp - 2) drops
        /// both slots.
        /// </summary>
        private static StackObject* ReadMessage_7(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* argPtr;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 2);

            argPtr = ILIntepreter.Minus(__esp, 1);
            // The value from CheckCLRTypes must implement IMessage if it is not null; otherwise
            // this cast throws InvalidCastException.
            Google.Protobuf.IMessage builder = (Google.Protobuf.IMessage)typeof(Google.Protobuf.IMessage).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            argPtr = ILIntepreter.Minus(__esp, 2);
            Google.Protobuf.CodedInputStream instance = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            // The stream fills builder in place and nothing is pushed, so the caller reads the
            // parsed fields back from its own message object.
            instance.ReadMessage(builder);
            return retPtr;
        }

        /// <summary>
        /// Reads a length-delimited field as a ByteString, using the same single-slot pattern as
        /// ReadString_3: the result goes into the former instance slot.
        /// </summary>
        private static StackObject* ReadBytes_13(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* argPtr;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 1);

            argPtr = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            Google.Protobuf.ByteString result = instance.ReadBytes();
            return ILIntepreter.PushObject(retPtr, __mStack, result, false);
        }
    }
}

namespace ILRuntime.Runtime.Generated
{
    unsafe partial class Google_Protobuf_CodedInputStream_Binding
    {
        /// <summary>
        /// The handlers in this block share one shape. One slot holds the stream; it is read and
        /// freed, and then the primitive result is pushed at that same slot, so the stack height is
        /// unchanged. Only the read call and the result type differ.
        /// </summary>
        static StackObject* ReadFloat_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance_of_this_method = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            // result_of_this_method is inferred as float from ReadFloat, and PushObject stores it
            // in __ret, the slot the stream occupied.
            var result_of_this_method = instance_of_this_method.ReadFloat();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// ReadTag returns the next field tag as a uint, with 0 meaning end of input. Interpreted
        /// code then picks a field reader for that tag, or SkipLastField_0 for tags it does not
        /// handle.
        /// </summary>
        static StackObject* ReadTag_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance_of_this_method = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ReadTag();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// ReadBool decodes a varint as a bool, and the pushed result replaces the stream reference
        /// in its slot.
        /// </summary>
        static StackObject* ReadBool_4(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance_of_this_method = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ReadBool();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// ReadSInt32 reads a zigzag-encoded varint, unlike ReadInt32_10, which reads a plain
        /// varint. The two give different values for the same bytes, so each field must use the
        /// reader that matches its declared type.
        /// </summary>
        static StackObject* ReadSInt32_5(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance_of_this_method = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ReadSInt32();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The uint result is pushed through the same PushObject call as the signed readers.
        /// </summary>
        static StackObject* ReadUInt32_6(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance_of_this_method = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ReadUInt32();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// ReadDouble reads a fixed eight-byte little-endian value; as in ReadFloat_1, the result
        /// is pushed at __ret.
        /// </summary>
        static StackObject* ReadDouble_8(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance_of_this_method = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ReadDouble();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// ReadEnum yields an int rather than an enum type, so interpreted code converts the value
        /// to its own enum afterwards.
        /// </summary>
        static StackObject* ReadEnum_9(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance_of_this_method = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ReadEnum();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Plain varint int32 read. A negative value takes ten bytes on the wire here, which
        /// ReadSInt32_5 avoids for fields declared as sint32.
        /// </summary>
        static StackObject* ReadInt32_10(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance_of_this_method = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ReadInt32();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// This 64-bit read uses the same single-slot pattern, with result_of_this_method typed as
        /// ulong here and as long in ReadInt64_12.
        /// </summary>
        static StackObject* ReadUInt64_11(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance_of_this_method = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ReadUInt64();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static StackObject* ReadInt64_12(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 1);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            Google.Protobuf.CodedInputStream instance_of_this_method = (Google.Protobuf.CodedInputStream)typeof(Google.Protobuf.CodedInputStream).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = instance_of_this_method.ReadInt64();
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }
    }
}
