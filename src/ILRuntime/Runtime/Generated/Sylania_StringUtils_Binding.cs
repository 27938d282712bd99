/*
 * Routes four static string helpers of StringUtils from interpreted code to the real
 * implementations. Register binds strParamsFormat, two Format overloads and Replace to local
 * handlers. Each handler takes two stack slots: it reads the second argument from the top slot and
 * the first from the slot below it, calls the helper, and writes the returned string into the
 * lower slot. No state is kept between calls.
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
    internal unsafe class Sylania_StringUtils_Binding
    {
        public static void Register(AppDomain app)
        {
            // Format is registered twice, with the parameter types (string, object[]) and (string,
            // object), so each overload gets its own handler; the exact type array is what tells
            // GetMethod which one to return.
            BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] parameterTypes;
            Type type = typeof(Sylania.StringUtils);

            parameterTypes = new Type[] { typeof(string), typeof(object[]) };
            method = type.GetMethod("strParamsFormat", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, strParamsFormat_0);

            parameterTypes = new Type[] { typeof(string), typeof(object[]) };
            method = type.GetMethod("Format", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, Format_1);

            parameterTypes = new Type[] { typeof(string), typeof(object) };
            method = type.GetMethod("Format", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, Format_2);

            parameterTypes = new Type[] { typeof(string), typeof(Func<string, string>) };
            method = type.GetMethod("Replace", flags, null, parameterTypes, null);
            app.RegisterCLRMethodRedirection(method, Replace_3);
        }

        /// <summary>
        /// Two-slot static call: formatArgs, the last parameter, is on top at __esp - 1, and format
        /// is at __esp - 2. That lower slot is also retPtr, so the two slots collapse into one
        /// holding the string.
        /// </summary>
        private static StackObject* strParamsFormat_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* argPtr;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 2);

            argPtr = ILIntepreter.Minus(__esp, 1);
            // The whole object[] travels as a single stack slot, so this handler works the same
            // for any number of format arguments.
            object[] formatArgs = (object[])typeof(object[]).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            argPtr = ILIntepreter.Minus(__esp, 2);
            string format = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            string result = Sylania.StringUtils.strParamsFormat(format, formatArgs);
            return ILIntepreter.PushObject(retPtr, __mStack, result, false);
        }

        /// <summary>
        /// Same stack layout as strParamsFormat_0, bound to the object[] overload of Format.
        /// </summary>
        private static StackObject* Format_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* argPtr;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 2);

            argPtr = ILIntepreter.Minus(__esp, 1);
            object[] formatArgs = (object[])typeof(object[]).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            argPtr = ILIntepreter.Minus(__esp, 2);
            string format = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            string result = Sylania.StringUtils.Format(format, formatArgs);
            return ILIntepreter.PushObject(retPtr, __mStack, result, false);
        }

        private static StackObject* Format_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* argPtr;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 2);

            argPtr = ILIntepreter.Minus(__esp, 1);
            // No cast is needed for object, but the value still passes through CheckCLRTypes like
            // every other argument before reaching Format.
            object formatArg = typeof(object).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            argPtr = ILIntepreter.Minus(__esp, 2);
            string format = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            string result = Sylania.StringUtils.Format(format, formatArg);
            return ILIntepreter.PushObject(retPtr, __mStack, result, false);
        }

        /// <summary>
        /// The delegate argument is pushed after text, so it is read first from __esp - 1. text
        /// comes from __esp - 2, whose slot then receives the replaced string.
        /// </summary>
        private static StackObject* Replace_3(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLRMethod __method, bool isNewObj)
        {
            AppDomain domain = __intp.AppDomain;
            StackObject* argPtr;
            StackObject* retPtr = ILIntepreter.Minus(__esp, 2);

            argPtr = ILIntepreter.Minus(__esp, 1);
            Func<string, string> mathEval = (Func<string, string>)typeof(Func<string, string>).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            argPtr = ILIntepreter.Minus(__esp, 2);
            string text = (string)typeof(string).CheckCLRTypes(StackObject.ToObject(argPtr, domain, __mStack));
            __intp.Free(argPtr);

            string result = Sylania.StringUtils.Replace(text, mathEval);
            return ILIntepreter.PushObject(retPtr, __mStack, result, false);
        }
    }
}
