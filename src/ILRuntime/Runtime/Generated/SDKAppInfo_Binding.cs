/*
 * Exposes the seven public instance string fields of SDKAppInfo to scripts run by the ILRuntime
 * interpreter. Register looks each field up by name and gives the AppDomain four delegates per
 * field. Two are object-based: a getter that returns the value and a setter that takes a boxed
 * value. The other two work directly on interpreter stack slots: one copies the field onto the
 * stack and one assigns it from a slot. Every delegate casts its `o` argument to SDKAppInfo, so it
 * must hold one. Register has to run on the AppDomain before interpreted code touches these
 * fields.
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
    unsafe class SDKAppInfo_Binding
    {
        static private ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate        branchGetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate        branchSetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       branchCopyToStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       branchAssignFromStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate        channelGetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate        channelSetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       channelCopyToStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       channelAssignFromStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate        platformGetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate        platformSetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       platformCopyToStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       platformAssignFromStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate        appIdGetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate        appIdSetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       appIdCopyToStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       appIdAssignFromStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate        appKeyGetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate        appKeySetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       appKeyCopyToStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       appKeyAssignFromStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate        versionCodeGetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate        versionCodeSetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       versionCodeCopyToStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       versionCodeAssignFromStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldGetterDelegate        versionNameGetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldSetterDelegate        versionNameSetter;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       versionNameCopyToStack;
        static private ILRuntime.Runtime.Enviorment.CLRFieldBindingDelegate       versionNameAssignFromStack;
        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // DeclaredOnly excludes fields inherited from a base class, and Instance excludes
            // statics, so only public instance fields declared on SDKAppInfo itself are found; for
            // anything else GetField returns null.
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
            FieldInfo field;
            Type[] args;
            Type type = typeof(SDKAppInfo);

            // The lookup is by exact, case-sensitive name. If a field on SDKAppInfo is renamed
            // without changing this string, GetField returns null for it.
            field = type.GetField("branch", flag);
            // The getter and setter registered here are the object-based pair; each takes the
            // target as object and boxes or unboxes the value.
            app.RegisterCLRFieldGetter(field, get_branch_0);
            app.RegisterCLRFieldSetter(field, set_branch_0);
            // The stack pair lets the interpreter read and write the field straight from its own
            // stack slots instead of going through the object-based getter and setter.
            app.RegisterCLRFieldBinding(field, CopyToStack_branch_0, AssignFromStack_branch_0);
            field = type.GetField("channel", flag);
            app.RegisterCLRFieldGetter(field, get_channel_1);
            app.RegisterCLRFieldSetter(field, set_channel_1);
            app.RegisterCLRFieldBinding(field, CopyToStack_channel_1, AssignFromStack_channel_1);
            field = type.GetField("platform", flag);
            app.RegisterCLRFieldGetter(field, get_platform_2);
            app.RegisterCLRFieldSetter(field, set_platform_2);
            app.RegisterCLRFieldBinding(field, CopyToStack_platform_2, AssignFromStack_platform_2);
            field = type.GetField("appId", flag);
            app.RegisterCLRFieldGetter(field, get_appId_3);
            app.RegisterCLRFieldSetter(field, set_appId_3);
            app.RegisterCLRFieldBinding(field, CopyToStack_appId_3, AssignFromStack_appId_3);
            field = type.GetField("appKey", flag);
            app.RegisterCLRFieldGetter(field, get_appKey_4);
            app.RegisterCLRFieldSetter(field, set_appKey_4);
            app.RegisterCLRFieldBinding(field, CopyToStack_appKey_4, AssignFromStack_appKey_4);
            // Despite its name, versionCode is a string field, as the casts in set_versionCode_5
            // and AssignFromStack_versionCode_5 show.
            field = type.GetField("versionCode", flag);
            app.RegisterCLRFieldGetter(field, get_versionCode_5);
            app.RegisterCLRFieldSetter(field, set_versionCode_5);
            app.RegisterCLRFieldBinding(field, CopyToStack_versionCode_5, AssignFromStack_versionCode_5);
            field = type.GetField("versionName", flag);
            app.RegisterCLRFieldGetter(field, get_versionName_6);
            app.RegisterCLRFieldSetter(field, set_versionName_6);
            app.RegisterCLRFieldBinding(field, CopyToStack_versionName_6, AssignFromStack_versionName_6);


        }



        /// <summary>
        /// Returns the field as object. `o` is passed by ref only to fit the delegate shape; it is
        /// read, never reassigned.
        /// </summary>
        static object get_branch_0(ref object o)
        {
            return ((SDKAppInfo)o).branch;
        }
        /// <summary>
        /// Reads the field and writes it into the slot at __ret. It returns whatever PushObject
        /// returns, and the interpreter continues from that pointer.
        /// </summary>
        static unsafe StackObject* CopyToStack_branch_0(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((SDKAppInfo)o).branch;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// The direct cast throws InvalidCastException when v is not a string. A null v passes the
        /// cast and sets the field to null.
        /// </summary>
        static void set_branch_0(ref object o, object v)
        {
            ((SDKAppInfo)o).branch = (System.String)v;
        }
        /// <summary>
        /// ToObject needs the domain and __mStack to turn the slot at ptr_of_this_method back into
        /// an object. CheckCLRTypes then adapts it to String before the cast and the store. The
        /// slot is not freed here, and the same pointer is returned unchanged.
        /// </summary>
        static unsafe StackObject* AssignFromStack_branch_0(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @branch = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((SDKAppInfo)o).branch = @branch;
            return ptr_of_this_method;
        }
        /// <summary>
        /// channel uses the same four-delegate pattern as branch: a getter, a stack copy, a setter
        /// and a stack assignment.
        /// </summary>
        static object get_channel_1(ref object o)
        {
            return ((SDKAppInfo)o).channel;
        }
        static unsafe StackObject* CopyToStack_channel_1(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((SDKAppInfo)o).channel;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_channel_1(ref object o, object v)
        {
            ((SDKAppInfo)o).channel = (System.String)v;
        }
        /// <summary>
        /// Works like AssignFromStack_branch_0, but stores the converted string into channel.
        /// </summary>
        static unsafe StackObject* AssignFromStack_channel_1(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @channel = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((SDKAppInfo)o).channel = @channel;
            return ptr_of_this_method;
        }
        /// <summary>
        /// platform repeats the same pattern; the target must be an SDKAppInfo, or the cast throws.
        /// </summary>
        static object get_platform_2(ref object o)
        {
            return ((SDKAppInfo)o).platform;
        }
        static unsafe StackObject* CopyToStack_platform_2(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((SDKAppInfo)o).platform;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_platform_2(ref object o, object v)
        {
            ((SDKAppInfo)o).platform = (System.String)v;
        }
        static unsafe StackObject* AssignFromStack_platform_2(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @platform = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((SDKAppInfo)o).platform = @platform;
            return ptr_of_this_method;
        }
        /// <summary>
        /// appId follows the same pattern, and its value is returned as object without conversion.
        /// </summary>
        static object get_appId_3(ref object o)
        {
            return ((SDKAppInfo)o).appId;
        }
        static unsafe StackObject* CopyToStack_appId_3(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((SDKAppInfo)o).appId;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_appId_3(ref object o, object v)
        {
            ((SDKAppInfo)o).appId = (System.String)v;
        }
        static unsafe StackObject* AssignFromStack_appId_3(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @appId = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((SDKAppInfo)o).appId = @appId;
            return ptr_of_this_method;
        }
        /// <summary>
        /// appKey is handled exactly like the other string fields; no processing is applied to its
        /// value in either direction.
        /// </summary>
        static object get_appKey_4(ref object o)
        {
            return ((SDKAppInfo)o).appKey;
        }
        static unsafe StackObject* CopyToStack_appKey_4(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((SDKAppInfo)o).appKey;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_appKey_4(ref object o, object v)
        {
            ((SDKAppInfo)o).appKey = (System.String)v;
        }
        static unsafe StackObject* AssignFromStack_appKey_4(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @appKey = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((SDKAppInfo)o).appKey = @appKey;
            return ptr_of_this_method;
        }
        /// <summary>
        /// versionCode is returned as its stored string; no numeric parsing happens here.
        /// </summary>
        static object get_versionCode_5(ref object o)
        {
            return ((SDKAppInfo)o).versionCode;
        }
        static unsafe StackObject* CopyToStack_versionCode_5(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((SDKAppInfo)o).versionCode;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Although the name suggests a number, only a string or null can be assigned here; a boxed
        /// integer throws InvalidCastException.
        /// </summary>
        static void set_versionCode_5(ref object o, object v)
        {
            ((SDKAppInfo)o).versionCode = (System.String)v;
        }
        /// <summary>
        /// The slot value is adapted to String, not to a numeric type, so a number pushed by script
        /// is converted through CheckCLRTypes as a string target.
        /// </summary>
        static unsafe StackObject* AssignFromStack_versionCode_5(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @versionCode = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((SDKAppInfo)o).versionCode = @versionCode;
            return ptr_of_this_method;
        }
        /// <summary>
        /// versionName completes the set of seven fields registered in Register.
        /// </summary>
        static object get_versionName_6(ref object o)
        {
            return ((SDKAppInfo)o).versionName;
        }
        static unsafe StackObject* CopyToStack_versionName_6(ref object o, ILIntepreter __intp, StackObject* __ret, IList<object> __mStack)
        {
            var result_of_this_method = ((SDKAppInfo)o).versionName;
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        static void set_versionName_6(ref object o, object v)
        {
            ((SDKAppInfo)o).versionName = (System.String)v;
        }
        /// <summary>
        /// The last field handled by the same stack-assignment pattern; the returned pointer is the
        /// input pointer.
        /// </summary>
        static unsafe StackObject* AssignFromStack_versionName_6(ref object o, ILIntepreter __intp, StackObject* ptr_of_this_method, IList<object> __mStack)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            System.String @versionName = (System.String)typeof(System.String).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            ((SDKAppInfo)o).versionName = @versionName;
            return ptr_of_this_method;
        }
    }
}
