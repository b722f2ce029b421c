/// <summary>
/// parameter pair
/// </summary>
internal class ParameterPair
{
    /// <summary>
    /// This name is resolved with Type.GetType when the method is looked up, so it must be
    /// resolvable from this module.
    /// </summary>
    private string m_typeName;
    /// <summary>
    /// Passed unchanged as the argument, so it should match the type named above.
    /// </summary>
    private object m_value;
    public ParameterPair(string typeName, object value)
    {
        m_typeName = typeName;
        m_value = value;
    }

    /// <summary>
    /// parameter type name
    /// </summary>
    public string TypeName
    {
        get { return m_typeName; }
        set { m_typeName = value; }
    }

    /// <summary>
    /// parameter value
    /// </summary>
    public object Value
    {
        get { return m_value; }
        set { m_value = value; }
    }
}
