/*
 * Keeps one integer per extendable menu item in a Hashtable keyed by the item instance, which the
 * Windows Forms designer exposes as an extra property through the Get and Set pair.
 */
namespace LORROLIO.Support.LORROLIOSecurityExtenderInterface
{
    using System;
    using System.ComponentModel;
    using System.Collections;
    using System.Windows.Forms;

    /// <summary>
    /// The Get and Set methods are tied to this attribute by the "SecurityDescriptor" name in their
    /// names, so renaming them breaks the designer property.
    /// </summary>
    [ProvideProperty("SecurityDescriptor", typeof(System.ComponentModel.Component))]
    public class SecurityDescriptor : System.ComponentModel.Component , System.ComponentModel.IExtenderProvider
    {
        #region Public Method
        public void SetSecurityDescriptor(System.ComponentModel.Component pComponent, int secdescr)
        {
            // Keys are object references; setting an item again overwrites its value instead of
            // adding a duplicate key.
            if (!m_Dictionary.Contains(pComponent)) 
            { 
                m_Dictionary.Add(pComponent, secdescr); 
            }
            else
            {
                m_Dictionary[pComponent] = secdescr;
            }
        }
        public int GetSecurityDescriptor(System.ComponentModel.Component pComponent)
        {
            if (m_Dictionary.Contains(pComponent))
                return (int)m_Dictionary[pComponent];

            return 0;  //this is just a dummy value
        }
        public bool CanExtend(Object pComponent)
        {
            // Null and every other component type return false.
            return (pComponent is System.Windows.Forms.MenuItem || pComponent is System.Windows.Forms.ToolStripMenuItem);
        }
        private Hashtable m_Dictionary = new Hashtable();
        #endregion
        #region private methods
        private void HandleMenuPopup(Object pControl, EventArgs e)
        {
            if (m_Dictionary.Contains(pControl))
            {
                int secDesc = (int)m_Dictionary[pControl];
            }
        }
        protected override void Dispose(bool disposing)
        {
            // The table is emptied only when disposing is true, not on the finalizer path.
            if(disposing)
            {
                if ( m_Dictionary != null )
                    m_Dictionary.Clear();
            }
			base.Dispose(disposing);
		}
        #endregion
    }
}
