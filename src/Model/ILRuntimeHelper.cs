/*
 * Holds process-wide mode flags and wraps ILRuntime methods so callers can invoke them through a
 * fixed set of Run overloads that take zero to seven object arguments. ILInstanceMethod resolves a
 * method on an interpreted object, either one it creates from a type's full name or one that is
 * passed in. ILStaticMethod resolves a static method by type name, method name and parameter
 * count. Both allocate one argument array in the constructor and reuse it: each Run overwrites the
 * leading slots with its arguments, hands that same array to AppDomain.Invoke, and returns
 * whatever the call returns.
 */
using System;

namespace Model
{
    /// <summary>
    /// Plain static fields read and written from anywhere; nothing here synchronises or validates
    /// them.
    /// </summary>
    public static class Define
    {
        /// <summary>
        /// Editor GameServer模式
        /// </summary>
        public static bool IsEditorMode;
        public static bool IsDevelopmentBuild;


        /// <summary>
        /// 进入游戏前使用的加载方式
        /// </summary>
        public static bool IsILRuntime;
        /// <summary>
        /// IsAsync is the only flag that starts true; the other three start false until something
        /// assigns them.
        /// </summary>
        public static bool IsAsync = true;
    }

    /// <summary>
    /// Holders of this type pick the Run overload whose argument count matches the target method's
    /// parameter count, and get the call's result back as object.
    /// </summary>
    public abstract class IInstanceMethod
    {
        /// <summary>
        /// The overloads differ only in arity, from zero to seven arguments, so a method with more
        /// than seven parameters cannot be called through this type.
        /// </summary>
        public abstract object Run();
        public abstract object Run(object a);
        public abstract object Run(object a, object b);
        public abstract object Run(object a, object b, object c);
        public abstract object Run(object a, object b, object c, object d);
        public abstract object Run(object a, object b, object c, object d, object e);
        public abstract object Run(object a, object b, object c, object d, object e, object f);
        public abstract object Run(object a, object b, object c, object d, object e, object f, object g);
    }

    /// <summary>
    /// Same zero-to-seven-argument Run set as IInstanceMethod, implemented by wrappers that invoke
    /// without a target object.
    /// </summary>
    public abstract class IStaticMethod
    {
        public abstract object Run();
        public abstract object Run(object a);
        public abstract object Run(object a, object b);
        public abstract object Run(object a, object b, object c);
        public abstract object Run(object a, object b, object c, object d);
        public abstract object Run(object a, object b, object c, object d, object e);
        public abstract object Run(object a, object b, object c, object d, object e, object f);
        public abstract object Run(object a, object b, object c, object d, object e, object f, object g);
    }

    /// <summary>
    /// IL实例方法
    /// </summary>
    public class ILInstanceMethod : IInstanceMethod
    {
        /// <summary>
        /// Every Invoke goes through this domain, and the instance and method are resolved through
        /// it in the constructor.
        /// </summary>
        private readonly ILRuntime.Runtime.Enviorment.AppDomain appDomain;
        private readonly ILRuntime.Runtime.Intepreter.ILTypeInstance instance;
        /// <summary>
        /// Resolved once by name only, so for an overloaded name the wrapper uses whichever method
        /// GetMethod(name) returns.
        /// </summary>
        private readonly ILRuntime.CLR.Method.IMethod method;
        /// <summary>
        /// Sized to method.ParameterCount and reused by every Run; for a two-parameter method,
        /// Run(a, b) fills slots 0 and 1, while Run(a, b, c) throws IndexOutOfRangeException at
        /// param[2] before anything is invoked.
        /// </summary>
        private readonly object[] param;

        /// <summary>
        /// IL方法构造
        /// </summary>
        /// <param name="appDom">ILRuntimeApp</param>
        /// <param name="type">类型</param>
        /// <param name="methodName">方法名称</param>
        public ILInstanceMethod(ILRuntime.Runtime.Enviorment.AppDomain appDom, Type type, string methodName)
        {
            this.appDomain = appDom;
            // Builds a fresh interpreted object from the type's full name, so the Type argument
            // only supplies a name, and each wrapper built this way has its own instance.
            this.instance = appDomain.Instantiate(type.FullName);
            this.method = instance.Type.GetMethod(methodName);
            int paramsCout = this.method.ParameterCount;
            this.param = new Object[paramsCout];
        }

        /// <summary>
        /// IL方法构造
        /// </summary>
        /// <param name="appDom">ILRuntimeApp</param>
        /// <param name="methodName">方法名称</param>
        /// <param name="instObj">实例化对象</param>
        public ILInstanceMethod(ILRuntime.Runtime.Enviorment.AppDomain appDom, string methodName, ILRuntime.Runtime.Intepreter.ILTypeInstance instObj)
        {
            this.appDomain = appDom;
            // Wraps an existing object, so state changes made by the method are visible to every
            // other holder of instObj.
            this.instance = instObj;
            this.method = instance.Type.GetMethod(methodName);
            int paramsCout = this.method.ParameterCount;
            this.param = new Object[paramsCout];
        }

        /// <summary>
        /// In this class and in ILStaticMethod, each overload's tag number equals its argument
        /// count.
        /// </summary>
        [global::IFix.Core.IDTagAttribute(0)]
        public override object Run()
        {
            // No slot is written here; for a parameterless method the array is empty.
            return appDomain.Invoke(method, instance, param);
        }

        [global::IFix.Core.IDTagAttribute(1)]
        public override object Run(object a)
        {
            param[0] = a;
            return appDomain.Invoke(method, instance, param);
        }

        [global::IFix.Core.IDTagAttribute(2)]
        public override object Run(object a, object b)
        {
            param[0] = a;
            param[1] = b;
            return appDomain.Invoke(method, instance, param);
        }

        [global::IFix.Core.IDTagAttribute(3)]
        public override object Run(object a, object b, object c)
        {
            param[0] = a;
            param[1] = b;
            param[2] = c;
            return appDomain.Invoke(method, instance, param);
        }

        [global::IFix.Core.IDTagAttribute(4)]
        public override object Run(object a, object b, object c, object d)
        {
            param[0] = a;
            param[1] = b;
            param[2] = c;
            param[3] = d;
            return appDomain.Invoke(method, instance, param);
        }

        [global::IFix.Core.IDTagAttribute(5)]
        public override object Run(object a, object b, object c, object d, object e)
        {
            param[0] = a;
            param[1] = b;
            param[2] = c;
            param[3] = d;
            param[4] = e;
            return appDomain.Invoke(method, instance, param);
        }

        [global::IFix.Core.IDTagAttribute(6)]
        public override object Run(object a, object b, object c, object d, object e, object f)
        {
            param[0] = a;
            param[1] = b;
            param[2] = c;
            param[3] = d;
            param[4] = e;
            param[5] = f;
            return appDomain.Invoke(method, instance, param);
        }

        [global::IFix.Core.IDTagAttribute(7)]
        public override object Run(object a, object b, object c, object d, object e, object f, object g)
        {
            param[0] = a;
            param[1] = b;
            param[2] = c;
            param[3] = d;
            param[4] = e;
            param[5] = f;
            param[6] = g;
            // Each overload writes only its own slots, so values from an earlier call stay in the
            // array, still referenced, until a later call overwrites them.
            return appDomain.Invoke(method, instance, param);
        }
    }

    /// <summary>
    /// IL静态方法
    /// </summary>
    public class ILStaticMethod : IStaticMethod
    {
        /// <summary>
        /// Unlike the instance wrapper, no target object is stored; every call passes null as the
        /// target.
        /// </summary>
        private readonly ILRuntime.Runtime.Enviorment.AppDomain appDomain;
        private readonly ILRuntime.CLR.Method.IMethod method;
        private readonly object[] param;


        /// <summary>
        /// IL方法构造
        /// </summary>
        /// <param name="appDom">ILRuntimeApp</param>
        /// <param name="typeName">类型</param>
        /// <param name="methodName">方法名称</param>
        /// <param name="paramsCount">参数个数</param>
        public ILStaticMethod(ILRuntime.Runtime.Enviorment.AppDomain appDom, string typeName, string methodName, int paramsCount)
        {
            this.appDomain = appDom;

            // Looks up the type by name, then the overload of methodName with exactly paramsCount
            // parameters, so methods that share a name are told apart by count.
            this.method = appDomain.GetType(typeName).GetMethod(methodName, paramsCount);

            // Sized from paramsCount rather than from the resolved method; the two agree because
            // the lookup used the same count.
            this.param = new Object[paramsCount];
        }

        [global::IFix.Core.IDTagAttribute(0)]
        public override object Run()
        {
            // The null target makes this a static call on the array built in the constructor.
            return appDomain.Invoke(method, null, param);
        }

        [global::IFix.Core.IDTagAttribute(1)]
        public override object Run(object a)
        {
            param[0] = a;
            return appDomain.Invoke(method, null, param);
        }

        [global::IFix.Core.IDTagAttribute(2)]
        public override object Run(object a, object b)
        {
            param[0] = a;
            param[1] = b;
            return appDomain.Invoke(method, null, param);
        }

        [global::IFix.Core.IDTagAttribute(3)]
        public override object Run(object a, object b, object c)
        {
            param[0] = a;
            param[1] = b;
            param[2] = c;
            return appDomain.Invoke(method, null, param);
        }

        [global::IFix.Core.IDTagAttribute(4)]
        public override object Run(object a, object b, object c, object d)
        {
            param[0] = a;
            param[1] = b;
            param[2] = c;
            param[3] = d;
            return appDomain.Invoke(method, null, param);
        }

        [global::IFix.Core.IDTagAttribute(5)]
        public override object Run(object a, object b, object c, object d, object e)
        {
            param[0] = a;
            param[1] = b;
            param[2] = c;
            param[3] = d;
            param[4] = e;
            return appDomain.Invoke(method, null, param);
        }

        [global::IFix.Core.IDTagAttribute(6)]
        public override object Run(object a, object b, object c, object d, object e, object f)
        {
            param[0] = a;
            param[1] = b;
            param[2] = c;
            param[3] = d;
            param[4] = e;
            param[5] = f;
            return appDomain.Invoke(method, null, param);
        }

        [global::IFix.Core.IDTagAttribute(7)]
        public override object Run(object a, object b, object c, object d, object e, object f, object g)
        {
            param[0] = a;
            param[1] = b;
            param[2] = c;
            param[3] = d;
            param[4] = e;
            param[5] = f;
            param[6] = g;
            // Seven is the largest arity these wrappers support; the slots filled here match a
            // seven-parameter method.
            return appDomain.Invoke(method, null, param);
        }
    }
}
