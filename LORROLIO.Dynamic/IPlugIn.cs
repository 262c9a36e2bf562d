/*
 * Contract that every plug-in class marked with PlugInAttribute must meet: a name, version and
 * author, a settable host reference, and Init and ShutDown calls.
 */
using System;

namespace LORROLIO.Dynamic
{
    public interface IPlugIn
    {
        string Name
        {
            get;
            set;
        }

        string Version
        {
            get;
        }

        string Author
        {
            get;
        }

        IPlugInHost Host
        {
            get;
            set;
        }

        void Init();

        void ShutDown();
    }
}
