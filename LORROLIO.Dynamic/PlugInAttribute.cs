using System;

namespace LORROLIO.Dynamic
{
    // PlugInAttribute: marks the class in a PlugIn-DLL that the PlugIn-host creates
    // with Activator.
    //
    // A class marked [PlugIn] must implement IPlugIn, otherwise the host refuses it.

    [System.AttributeUsage(System.AttributeTargets.Class)]
    public class PlugInAttribute : System.Attribute
    {
        public PlugInAttribute()
        {
        }
    }
}
