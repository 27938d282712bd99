using System.Reflection;
using ILRuntime.Runtime.Generated;
using Model;

/// <summary>
/// Runs the hotfix assembly's code in a script domain.
/// </summary>
public class ILScriptSystem
{
    private static ILScriptSystem s_instance;

    private ILRuntime.Runtime.Enviorment.AppDomain _domain;
    private Assembly _hotfixAssembly;

    public bool enableProfile;

    public static ILScriptSystem Instance()
    {
        if (s_instance == null)
        {
            s_instance = new ILScriptSystem();
        }
        return s_instance;
    }

    /// <summary>
    /// Setting an assembly sets up a domain for it, with the bindings registered once; null
    /// unloads the scripts.
    /// </summary>
    public Assembly HotfixAssembly
    {
        get { return _hotfixAssembly; }
        set
        {
            _hotfixAssembly = value;
            _domain = null;
            if (value != null)
            {
                _domain = new ILRuntime.Runtime.Enviorment.AppDomain();
                CLRBindings.Initialize(_domain);
                _domain.LoadAssembly(value);
            }
        }
    }

    public IStaticMethod getStaticMethod(string typeName, string methodName)
    {
        return getStaticMethod(typeName, methodName, 0);
    }

    /// <summary>
    /// Null when no hotfix is loaded or it has no such type or method.
    /// </summary>
    public IStaticMethod getStaticMethod(string typeName, string methodName, int paramCount)
    {
        var type = _domain == null ? null : _domain.GetType(typeName);
        if (type == null || type.GetMethod(methodName, paramCount) == null)
        {
            return null;
        }
        return new ILStaticMethod(_domain, typeName, methodName, paramCount);
    }
}
