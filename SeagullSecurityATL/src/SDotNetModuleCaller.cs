/*
 * Loads a managed assembly from a path and calls a method in it, choosing the overload from the
 * type names carried by each ParameterPair.
 */
using System;
using System.Reflection;

/// <summary>
/// .Net module caller
/// </summary>
internal class SDotNetModuleCaller
{
    private Assembly m_moduleAssembly;

    public SDotNetModuleCaller(String modulePath)
    {
        // An empty path loads nothing, so InvokeMethod returns null until LoadModule succeeds.
        if (modulePath.Length != 0)
            m_moduleAssembly = Assembly.LoadFrom(modulePath);
    }

    public bool LoadModule(String modulePath)
    {
        Assembly newAssembly = Assembly.LoadFrom(modulePath);
        m_moduleAssembly = newAssembly;
        return newAssembly != null;
    }

    public object InvokeMethod(String typeName, String methodName, ParameterPair[] parameters)
    {
        if (m_moduleAssembly == null)
            return null;

        // Get the type to use
        Type myType = m_moduleAssembly.GetType(typeName);

        // Get the method to call 
        int paramLength = (parameters != null) ? parameters.Length : 0;
        Type[] paramTypes = new Type[paramLength];
        Object []paramObjects = new Object[paramLength];

        for (int i=0; i<paramLength; i++ )
        {
            // Type.GetType resolves each name by itself, so the argument values never affect which
            // overload is chosen.
            paramTypes[i] = Type.GetType(parameters[i].TypeName);
            paramObjects[i] = parameters[i].Value;
        }
        // A static method is invoked with no instance; otherwise a new instance is built through
        // the parameterless constructor on every call.
        MethodInfo myMethod = myType.GetMethod(methodName, paramTypes);

        // Call method
        if (myMethod != null)
            return myMethod.Invoke(myMethod.IsStatic ? null : Activator.CreateInstance(myType), paramObjects);
        else
            return null;
    }
}
