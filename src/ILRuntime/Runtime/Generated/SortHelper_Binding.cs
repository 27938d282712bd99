/*
 * Redirects three static SortHelper methods so that interpreted code calls them through native
 * delegates. Register resolves each overload by its exact parameter types, a collection plus
 * SortHelper.Comparer, and registers one redirection per method. At call time, each delegate reads
 * its two arguments from the interpreter stack, top first, and frees their slots. It then calls
 * the real method and writes the result into the slot that held the first argument.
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
    unsafe class SortHelper_Binding
    {
        static private ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate sortListRedirection;
        static private ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate sortArrayListRedirection;
        static private ILRuntime.Runtime.Enviorment.CLRRedirectionDelegate sortArrayRedirection;


        public static void Register(ILRuntime.Runtime.Enviorment.AppDomain app)
        {
            // Both Static and Instance are set, but the args arrays below pick one overload by
            // exact parameter types. If the signature changes, GetMethod returns null.
            BindingFlags flag = System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly;
            MethodBase method;
            Type[] args;
            Type type = typeof(SortHelper);
            // Only a parameter declared as List<object> matches this signature, not any other
            // generic List.
            args = new Type[]{typeof(System.Collections.Generic.List<System.Object>), typeof(SortHelper.Comparer)};
            method = type.GetMethod("SortList", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SortList_0);
            args = new Type[]{typeof(System.Collections.ArrayList), typeof(SortHelper.Comparer)};
            method = type.GetMethod("SortArrayList", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SortArrayList_1);
            args = new Type[]{typeof(System.Array), typeof(SortHelper.Comparer)};
            method = type.GetMethod("SortArray", flag, null, args, null);
            app.RegisterCLRMethodRedirection(method, SortArray_2);

        }


        static unsafe StackObject* SortList_0(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            // The two arguments sit at __esp-2 and __esp-1, and the result goes into the lower
            // slot. For example, with __esp pointing at slot 10, the arguments are in slots 8 and
            // 9 and the result lands in slot 8.
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            // The comparer was pushed last, so it is on top and is read first.
            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            SortHelper.Comparer comp = (SortHelper.Comparer)typeof(SortHelper.Comparer).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            // The slot is freed once its value is held in comp, which releases the stack slot
            // before the call.
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Collections.Generic.List<System.Object> list = (System.Collections.Generic.List<System.Object>)typeof(System.Collections.Generic.List<System.Object>).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = SortHelper.SortList(list, comp);

            // The result is pushed into the first argument's slot, so the call leaves one value
            // where there were two.
            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same stack layout as SortList_0, with the collection converted to a non-generic
        /// ArrayList.
        /// </summary>
        static unsafe StackObject* SortArrayList_1(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            SortHelper.Comparer comp = (SortHelper.Comparer)typeof(SortHelper.Comparer).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Collections.ArrayList list = (System.Collections.ArrayList)typeof(System.Collections.ArrayList).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = SortHelper.SortArrayList(list, comp);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }

        /// <summary>
        /// Same stack layout again. The variable named list holds a System.Array here, and it is
        /// passed on as such to SortHelper.SortArray.
        /// </summary>
        static unsafe StackObject* SortArray_2(ILIntepreter __intp, StackObject* __esp, IList<object> __mStack, CLR.Method.CLRMethod __method, bool isNewObj)
        {
            ILRuntime.Runtime.Enviorment.AppDomain __domain = __intp.AppDomain;
            StackObject* ptr_of_this_method;
            StackObject* __ret = ILIntepreter.Minus(__esp, 2);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 1);
            SortHelper.Comparer comp = (SortHelper.Comparer)typeof(SortHelper.Comparer).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            ptr_of_this_method = ILIntepreter.Minus(__esp, 2);
            System.Array list = (System.Array)typeof(System.Array).CheckCLRTypes(StackObject.ToObject(ptr_of_this_method, __domain, __mStack));
            __intp.Free(ptr_of_this_method);

            var result_of_this_method = SortHelper.SortArray(list, comp);

            return ILIntepreter.PushObject(__ret, __mStack, result_of_this_method);
        }


    }
}
