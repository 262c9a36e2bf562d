/*
 * Scans a directory for DLL files, loads each one by reflection and creates an instance of every
 * type marked with PlugInAttribute. Each instance must implement IPlugIn. If it also provides
 * menus, its items are added to the shared MenuStrip and its merge menu is merged into it. If it
 * takes global settings, it receives the current ones. Loaded plug-ins get RealHost as their Host
 * and are kept in a list, which the GlobalSettings setter walks to push new settings and notify
 * each plug-in. Set SharedMenu, GlobalSettings, RealHost and PlugInDir before loading, because
 * loading reads them at that moment.
 */
using LORROLIO.Dynamic;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace LORROLIO.Support
{
    public class PlugInAppHelper
    {
        /// <summary>
        /// Assigned to the Host of each loaded plug-in; it stays null if never set.
        /// </summary>
        private IPlugInHost realHost;
        private string plugInDir;
        /// <summary>
        /// Every IPlugIn loaded so far across all load calls. Loading twice creates new instances,
        /// so duplicates accumulate here.
        /// </summary>
        private System.Collections.ArrayList ipi;
        ToolStripMenuItem sharedMenuItem;
        /// <summary>
        /// Receives plug-in menu items and merges; when null, each menu-providing plug-in only
        /// triggers a message box.
        /// </summary>
        MenuStrip sharedMenu;
        IGlobalSettings globalSettings;

        /// <summary>
        /// Merge menus collected during loading, null ones included, for MenuReMerge to merge again
        /// later.
        /// </summary>
        private System.Collections.ArrayList loadedMenus;

        public IGlobalSettings GlobalSettings {
            get
            {
                return globalSettings;
            }
            set
            {
                globalSettings = value;
                // Only plug-ins already loaded are notified; ones loaded later get the value
                // current at their load time.
                OnGlobalSettingsChange();
            }
        }

        public MenuStrip SharedMenu
        {
            get
            {
                return sharedMenu;
            }

            set
            {
                sharedMenu = value;                
            }
            
        }

        public ToolStripMenuItem SharedMenuItem
        {
            get
            {
                return sharedMenuItem;
            }

            set
            {
                sharedMenuItem = value;
            }
        }

        public IPlugInHost RealHost
        {
            get
            {
                return realHost;
            }

            set
            {
                realHost = value;
            }
        }

        /// <summary>
        /// A null or empty value makes the public LoadPlugIns return false without scanning.
        /// </summary>
        public string PlugInDir
        {
            get
            {
                return plugInDir;
            }

            set
            {
                plugInDir = value;
            }
        }
        public PlugInAppHelper()
        {
            sharedMenuItem = null;
            sharedMenu = null;
            ipi = new ArrayList();
            loadedMenus = new ArrayList();
        }

        /// <summary>
        /// Case-insensitive substring test, so "MyPlugIn.dll" gives true; a null name throws
        /// NullReferenceException from ToUpper.
        /// </summary>
        public bool Contains(string name)
            {
            if (name.ToUpper().Contains("PLUGIN"))
            {
                return true;
            }
            return false;
            }

        /// <summary>
        /// Returns true when at least one menu was merged or when there is no shared menu at all.
        /// It returns false when a shared menu exists but no collected menu qualifies.
        /// </summary>
        public bool MenuReMerge ()
        {
            bool Reponse = false;

            if (sharedMenu != null)
            {
                foreach(MenuStrip oMenu in loadedMenus)
                {
                    // Null entries come from providers whose GetMergeMenu returned null; empty
                    // strips have nothing to merge.
                    if (oMenu != null && oMenu.Items.Count > 0)
                    {
                        Reponse = true;
                        ToolStripManager.Merge(oMenu, sharedMenu);
                    }
                }
                return Reponse;
            }
            return true;
        }

    /// <summary>
    /// Returns the file's plug-ins, or null if none are marked. Throws ArgumentException when the
    /// assembly cannot load or a marked type lacks IPlugIn. Menu changes made for earlier types in
    /// the same file remain after such a throw.
    /// </summary>
    private IPlugIn[] LoadPlugIns(string file)
        {
            Assembly    Assemblage;
            Type[]        Types;
            object[]        Attributes;
            ArrayList       IPIList = new System.Collections.ArrayList();

            try
            {
                // Any load failure is replaced by an ArgumentException naming the file, and the
                // original exception is dropped.
                Assemblage = Assembly.LoadFrom(file);
            }
            catch
            {
                throw new ArgumentException(string.Format("Could not load {0}. Should the file be pressent in the PlugIn directory?", file));
            }

            // Exceptions from GetTypes propagate unchanged to the caller, which reports them.
            Types = Assemblage.GetTypes();

            foreach (Type ClassType in Types)
            {
                // Passing true includes inherited attributes, so subclasses of a marked class also
                // count, given the attribute's default inheritance.
                Attributes = ClassType.GetCustomAttributes(true);

                foreach (object Att in Attributes)
                {
                    if (Att is PlugInAttribute)
                    {
                        // Needs a public parameterless constructor; a failure here propagates and
                        // ends the scan of this file.
                        object Instance = Activator.CreateInstance(ClassType);

                        if (Instance is IPlugIn)
                        {
                            IPIList.Add(Instance);
                        }
                        else
                            throw new ArgumentException(string.Format("{0} has the PlugInAttribute but does not implement IPlugIn.", ClassType.ToString()));
                    
                        if (Instance is IMenuProvider)
                        {
                            if (sharedMenu != null)
                            {
                                ToolStripMenuItem[] Items = ((IMenuProvider)Instance).GetMenuItems();

                                    if (Items != null)
                                {
                                    sharedMenu.Items.AddRange(((IMenuProvider)Instance).GetMenuItems());
                                }

                                MenuStrip MergeMenu = ((IMenuProvider)Instance).GetMergeMenu();

                                loadedMenus.Add(MergeMenu);  // on ajoute le "Menu à merger" à la liste qui permettra de réaliser la fusion des menus une fois que tout sera bien chargé.

                                if (MergeMenu != null)
                                {
                                    // AllowMerge is set just before the check, so every non-null
                                    // merge menu is merged.
                                    sharedMenu.AllowMerge = true;
                                    if (sharedMenu.AllowMerge)
                                    {
                                        ToolStripManager.Merge(MergeMenu, sharedMenu);
                                    }
                                }
                            }
                            else
                            {
                                // The plug-in is still loaded and returned; only its menu is
                                // skipped.
                                MessageBox.Show(string.Format("PlugIn {0} wants to register a menu, but the app does not share it. Menu not available.", file));
                            }
                        }

                        // Settings are assigned at creation without calling
                        // OnGlobalSettingsChange.
                        if (Instance is IPlugInGlobalSettings)
                        {
                            ((IPlugInGlobalSettings)Instance).GlobalSettings = globalSettings;
                        }
                    }
                }
            }
            // An empty result is returned as null, not as an empty array.
            if (IPIList.Count > 0)
            {
                IPlugIn[] RetVal = new IPlugIn[IPIList.Count];

                for (int i = 0; i < RetVal.Length; ++i)
                {
                    RetVal[i] = (IPlugIn)IPIList[i];
                }

                return RetVal;
            }
            else
                return null;
        }


        /// <summary>
        /// Returns true whenever PlugInDir is set, even if every file failed. A missing directory
        /// makes GetFiles throw out of this method.
        /// </summary>
        public bool LoadPlugIns(object sender, EventArgs e)
        {
            string plugInPath;
            plugInPath = plugInDir;
            
            if(string.IsNullOrEmpty(plugInPath))
            {
                return false;
            }

            // Only the top directory is searched, and the .DLL suffix is matched
            // case-insensitively.
            string[]        Files = Array.FindAll(Directory.GetFiles(plugInPath), f => f.ToUpper().EndsWith(".DLL"));
            
            for (int i = 0; i < Files.Length; ++i)
            {
                // For "C:\Plug\Menu.dll": firstlength is 8, ".DLL" sits at 12, 12 - 7 - 1 gives 4,
                // and Substring(8,4) yields "Menu".
                int firstlength = Files[i].LastIndexOf("\\") + 1;
                int secondlength;
                string file = Files[i].ToUpper();
                secondlength = file.IndexOf(".DLL");
                secondlength = secondlength - Files[i].LastIndexOf("\\");
                secondlength--;
                string filename = Files[i].Substring(firstlength,secondlength);
                string f = Files[i];
                IPlugIn[] ipis;
                try
                {
                    // A failing file is shown in a message box and the loop moves to the next
                    // file.
                    ipis = LoadPlugIns(f);
                }
                catch (Exception ex)
                {
                    // A file that is no plug-in is reported; the other files still load.
                    MessageBox.Show(ex.Message);
                    continue;
                }

                if (ipis != null)
                {
                    for (int j = 0; j < ipis.Length; ++j)
                    {
                        // Host is assigned only after menus and settings were handled during
                        // creation.
                        ipis[j].Host = RealHost;
                        ipi.Add(ipis[j]);
                    }
                }
            }

            return true;
        }


        /// <summary>
        /// The settings are assigned before notification, so each plug-in's handler sees the new
        /// value.
        /// </summary>
        private void OnGlobalSettingsChange()
        {
            foreach(object O in ipi)
            {
                if (O is IPlugInGlobalSettings)
                {
                    ((IPlugInGlobalSettings)O).GlobalSettings = globalSettings;
                    ((IPlugInGlobalSettings)O).OnGlobalSettingsChange();
                }
            }
        }
    }
}
