/*
 * Provides a fixed remark string through a read-only property; the class holds no state.
 */
using LORROLIO.Dynamic;

namespace LORROLIO.Dynamic
{
    public class Credentials
    {
        public Credentials()
        {

        }

        public string Remark
        {
            get { return "PlugIn architecture created by Sam Doe in his own spare time."; }
        }
    }
}
