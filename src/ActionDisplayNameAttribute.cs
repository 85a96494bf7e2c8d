/// <summary>
/// Class-only attribute that keeps the name passed to its constructor in a read-only public field.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Class)]
public class ActionDisplayNameAttribute : System.Attribute
{
    public readonly string m_Name;

    public ActionDisplayNameAttribute(string name)
    {
        m_Name = name;
    }
}
