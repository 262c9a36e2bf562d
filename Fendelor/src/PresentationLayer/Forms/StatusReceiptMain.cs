/*
 * A serializable state object that adds a selected id, a BlReceiptCrit criteria object and a
 * return-form string to the inherited window geometry and test flag.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using LORROLIO.Support;
using StoreManApp.BusinessLayer;
using StoreManApp;

namespace StoreManApp.PresentationLayer.Forms
{
    [Serializable()]
    public class StatusReceiptMain : ReceiptStatusRecovery
    {

        #region Private Members

        private int selectedId;
        /// <summary>
        /// Serializing this object also serializes this field, so BlReceiptCrit must itself be
        /// serializable whenever the field is not null.
        /// </summary>
        BlReceiptCrit screenCrits;
        string returnForm;

        #endregion

        #region Properties

        public BlReceiptCrit ScreenCrits
        {
            get { return screenCrits; }
            set { screenCrits = value; }
        }

        public int SelectedId
        {
            get { return selectedId; }
            set { selectedId = value; }
        }
        public string ReturnForm
        {
            get { return returnForm; }
            set { returnForm = value; }
        }
        #endregion

        /// <summary>
        /// Geometry starts at zero, and the references and the test flag are cleared; selectedId
        /// keeps its default of 0.
        /// </summary>
        public StatusReceiptMain()
        {
            windowLocation = new Point(0, 0);
            windowSize = new Size(0, 0);
            screenCrits = null;
            testVersie = false;
            returnForm = null;
        }
    }
}
