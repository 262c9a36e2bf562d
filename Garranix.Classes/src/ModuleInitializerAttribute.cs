namespace System.Runtime.CompilerServices
{
    /// <summary>
    /// .NET Framework 4.8 lacks this attribute; the C# compiler only needs a type of this name to
    /// make the marked ModuleInitializer.Run() the module initializer. Each Garranix assembly
    /// compiles this file in.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, Inherited = false)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}
