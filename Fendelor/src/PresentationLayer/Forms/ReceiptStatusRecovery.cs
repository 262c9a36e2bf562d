/*
 * An abstract serializable base that carries a window's position and size plus a test-version
 * flag, so derived state objects such as StatusReceiptMain serialize these together with their own
 * fields.
 */
using System;
using System.Windows.Forms;
using LORROLIO.Support;
using System.Drawing;


namespace StoreManApp.PresentationLayer.Forms
{
    /// <summary>
    /// Serializable is not inherited, so each derived class needs its own attribute, as
    /// StatusReceiptMain has.
    /// </summary>
    [Serializable()]
    public abstract class ReceiptStatusRecovery
    {

        #region Private Members

        protected bool testVersie;


        #endregion

        #region Protected Members

        protected Point windowLocation;
        protected Size windowSize;
        #endregion

        #region Properties

        public Point WindowLocation
        {
            get { return windowLocation; }
            set { windowLocation = value; }
        }

        public Size WindowSize
        {
            get { return windowSize; }
            set { windowSize = value; }
        }

        public bool TestVersie
        {
            get { return testVersie; }
            set { testVersie = value; }
        }
        
        #endregion
    }
}
