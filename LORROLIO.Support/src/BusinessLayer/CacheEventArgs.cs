/*
 * Carries a CacheEventType through an EventArgs subclass, set once by the constructor and readable
 * only through Request.
 */
using System;

namespace LORROLIO.Support.BusinessLayer
{
    public class CacheEventArgs : EventArgs
    {
        private CacheEventType request;

        public CacheEventArgs(CacheEventType request)
        {
            this.request = request;
        }

        public CacheEventType Request
        {
            get
            {
                return this.request;
            }
        }
    }
}
