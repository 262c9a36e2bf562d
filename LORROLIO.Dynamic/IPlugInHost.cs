/*
 * Contract for the host application: it exposes a version and accepts plug-in registrations.
 */
using System;

namespace LORROLIO.Dynamic
{
    public interface IPlugInHost
    {
        string Version
        {
            get;
        }

        bool Register(IPlugIn ipi);
    }
}
