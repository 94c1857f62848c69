/*
 * Finds the Visual Studio automation object for the current process and uses it to locate a
 * design-time file in the open solution. The file is either the DesignInformation project's built
 * DLL or a project's XML file in a "DD Files" folder. When a file is found, two GUI library
 * assemblies are loaded by full name and their controls are placed on two toolbox tabs, with
 * unwanted entries pruned by name. Each path request refreshes the cached DTE2 field. A flag
 * field, reset before the assemblies are processed, tracks whether the design tab was created in
 * that pass.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;
using System;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices.ComTypes;
using System.Runtime.InteropServices;
using EnvDTE80;
using EnvDTE;

namespace JaldeMex.DtmGuiLibrary
{
    public class VS2005Proxy : IProxyInterface
    {
        /// <summary>
        /// Reassigned on every path request and null whenever the running-object lookup fails, so
        /// the DTE2 property reflects only the latest call.
        /// </summary>
        private EnvDTE80.DTE2 dte2;

        /// <summary>
        /// Reset to false before the assemblies are processed and set to true when the design tab
        /// is created. While it is true, the design tab method adds a fresh tab even if one already
        /// exists.
        /// </summary>
        private bool makeDtmGuiLibraryDesignToolbar = false;

        /// <summary>
        /// Both imports return an HRESULT, and the callers treat 0 (S_OK) as success.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern uint GetRunningObjectTable(int reserved, out IRunningObjectTable prot);
        /// <summary>
        /// The bind context is needed only so that monikers can report their display names.
        /// </summary>
        [DllImport("ole32.dll")]
        public static extern uint CreateBindCtx(int reserved, out IBindCtx ctx);

        /// <summary>
        /// Null until a path request has run and found the IDE object.
        /// </summary>
        public EnvDTE80.DTE2 DTE2
        {
            get { return dte2; }
        }

        public string GetDesigntimeDllPath()
        {
            return GetDesigntimePath(true);
        }

        public string GetDesigntimeXmlPath()
        {
            return GetDesigntimePath(false);
        }

        /// <summary>
        /// Shared by both public getters. The flag picks the DLL search or the XML search, and both
        /// then fill the toolbox. Returns null when no IDE object or no matching file is found.
        /// </summary>
        private string GetDesigntimePath(bool returnDllPath)
        {
            string designtimeFile = null;

            // Looked up again on each call instead of reusing the cached value.
            dte2 = GetCurrentDTEObject();

            if (dte2 != null)
            {
                EnvDTE80.Solution2 solution = (EnvDTE80.Solution2)DTE2.Solution;
                string configurationString = null;
                // EnvDTE collections are 1-based, hence the loop from 1 to Count inclusive.
                for (int i = 1; i <= solution.Properties.Count; i++)
                {
                    if (solution.Properties.Item(i).Name.Equals("ActiveConfig"))
                    {
                        //configurationString contains a combination of the active platform and the active configuration, split them, leave only the configuration and store value
                        char[] delimiters = { '|' };
                        // For example, "Debug|Win32" splits into "Debug" and "Win32", and only
                        // "Debug" is kept. If no property is named ActiveConfig,
                        // configurationString stays null.
                        string[] words = ((string)solution.Properties.Item(i).Value).Split(delimiters);
                        configurationString = words[0];
                    }
                }

                if (returnDllPath)
                {
                    // Add active DesignInformation project's ouput DLL to environment
                    // which will be a reference in all other DTM instance projects
                    for (int i = 1; i <= solution.Projects.Count; i++)
                    {
                        EnvDTE.Project project = solution.Projects.Item(i);

                        if (project.Name.Equals("DesignInformation"))
                        {
                            // Example: a project file at
                            // Sln\DesignInformation\DesignInformation.csproj with configuration
                            // Debug gives Sln\DesignInformation\bin\Debug\DesignInformation.dll.
                            // The file's existence is not checked.
                            string projectRelative = Path.GetDirectoryName(project.FileName);
                            string binaryDirName = Path.Combine(projectRelative, "bin");
                            string fileName = Path.Combine(configurationString, "DesignInformation");
                            string fileNameWithPath = Path.Combine(binaryDirName, fileName);
                            designtimeFile = Path.ChangeExtension(fileNameWithPath, "dll");

                            // Only the first project whose name equals "DesignInformation" exactly
                            // (case-sensitive) is used.
                            break;
                        }

                    }
                }
                else
                {
                    // Search through active projects for a 'DD Files' folder which should contain
                    // the DesignInformation XML file to be loaded in the designer
                    for (int i = 1; i <= solution.Projects.Count; i++)
                    {
                        EnvDTE.Project project = solution.Projects.Item(i);


                        // Projects without a parent collection are skipped, but the outer loop
                        // still moves on to the next project.
                        if (project != null && project.Collection != null)
                        {
                            foreach (EnvDTE.ProjectItem item in project.ProjectItems)
                            {
                                // The folder name is compared without regard to case. The file
                                // name below must match exactly, so a project named Pump needs
                                // Pump.xml, and one named My.Pump needs My.Pump.xml.
                                if (item.Name.ToLower().Equals("dd files"))
                                {
                                    string ddFile = project.Name + ".xml";
                                    //
                                    // Search for file labeled with the project's name and XML extension

                                    foreach (EnvDTE.ProjectItem folderItem in item.ProjectItems)
                                    {
                                        // Only the first matching item in the folder is taken, and
                                        // its full path comes from get_FileNames, which is
                                        // 1-based.
                                        if (folderItem.Name.Equals(ddFile))
                                        {
                                            string filename = folderItem.get_FileNames(1);
                                            designtimeFile = filename;
                                            // This exits only the folder loop. The check after the
                                            // item loop is what stops the search over projects.
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        if (designtimeFile != null) break;
                    }
                }

                // The toolbox is populated only when a design-time file was found, on either
                // branch.
                if (designtimeFile != null)
                {
                    // Index 0 feeds only the main tab, while index 1 feeds both the main tab and
                    // the design tab.
                    string[] assemblies = new string[] { "DtmGuiLibrary, Version=1.0.61214.1, Culture=neutral, PublicKeyToken=580c2685747474f1", "DtmGuiLibraryControls, Version=1.0.61214.1, Culture=neutral, PublicKeyToken=580c2685747474f1" };

                    makeDtmGuiLibraryDesignToolbar = false;

                    for (int i = 0; i < assemblies.Length; i++)
                    {
                        string name = assemblies[i];
                        AssemblyName newName = new AssemblyName(name);
                        Assembly asm = null;

                        try
                        {
                            // A missing assembly is skipped silently. Load failures of any other
                            // type are not caught here.
                            asm = Assembly.Load(newName);
                        }
                        catch (FileNotFoundException)
                        {
                            continue;
                        }

                        if (asm != null)
                        {

                            try
                            {
                                // Add the DTM Instance Information to the toolbox
                                object toolbox = dte2.Windows.Item(EnvDTE.Constants.vsWindowKindToolbox).Object;

                                // The toolbox window can report a null Object until it has been
                                // shown, so it is opened with the View.Toolbox command and queried
                                // again.
                                if (toolbox == null)
                                {
                                    dte2.ExecuteCommand("View.Toolbox", "");
                                    toolbox = dte2.Windows.Item(EnvDTE.Constants.vsWindowKindToolbox).Object;
                                }

                                if (toolbox != null)
                                {
                                    DtmGuiLibraryToolbar(asm, toolbox);
                                    // With two assemblies, the design tab is filled only from the
                                    // second one (i == 1).
                                    if (i > 0)
                                    {
                                        DtmGuiLibraryDesignToolbar(asm, toolbox);
                                    }
                                }

                            }
                            catch (Exception e)
                            {
                                // Any toolbox error is reported in a message box, and the loop
                                // continues with the next assembly.
                                MessageBox.Show("ERROR: " + e.Message);
                            }
                        }
                    }
                }
            }

            return designtimeFile;
        }


        /// <summary>
        /// Looks up the "DTM GUI Library Design" tab by exact name. If the tab already exists and
        /// the flag is false, nothing is changed. Otherwise it creates the tab and adds the
        /// assembly's components. It then deletes every item whose name is on a removal list built
        /// from the assembly's types. As a result, types named with a "dsc" prefix plus more
        /// characters, and the type "dci", stay on the tab.
        /// </summary>
        private void DtmGuiLibraryDesignToolbar(Assembly assem, object toolbox)
        {
            EnvDTE.ToolBox tb = (EnvDTE.ToolBox)toolbox;
            string toolBoxName = "DTM GUI Library Design";

            EnvDTE.ToolBoxTabs tabs = tb.ToolBoxTabs;
            EnvDTE80.ToolBoxTab2 tab = null;

            for (int i = 1; i <= tabs.Count; i++)
            {
                if (tabs.Item(i).Name.Equals(toolBoxName))
                {
                    tab = (EnvDTE80.ToolBoxTab2)tabs.Item(i);
                    break;
                }
            }

            if (makeDtmGuiLibraryDesignToolbar || tab == null)
            {
                makeDtmGuiLibraryDesignToolbar = true;
                // Create the tab if it doesn't exist, if it exists
                // DTM already has been created
                tab = (EnvDTE80.ToolBoxTab2)tabs.Add(toolBoxName);

                // Activate toolbox tab
                tab.Activate();

                // Insert the proxy control only in the first DTM GUI Library Toolbox tab that
                // gets createdi f that tab doesn't exist. Otherwise the control would be a redundant
                // addition to our tabs.
                tab.ToolBoxItems.Add("DtmControl", assem.Location, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);

                // Make a list of all types that must be removed from the tabs
                List<string> addedControls = new List<string>();

                // Removal list: "dsc" itself, plus every type that is neither "dci" nor accepted
                // by IsDsc.
                Type[] types = assem.GetTypes();

                foreach (Type t in types)
                {
                    // Add the datasource designtime wrapper controlss
                    if (t.Name.Equals("dsc"))
                    {
                        addedControls.Add(t.Name);
                    }
                    // But not the datasource control itself
                    else if (t.Name.Equals("dci"))
                    {
                        continue;
                    }
                    else
                    {
                        if (IsDsc(t))
                        {
                            continue;
                        }

                        addedControls.Add(t.Name);
                    }
                }

                addedControls.Sort();

                List<string> found = new List<string>();

                // A name shows up once in found for each matching item, so duplicates are listed
                // repeatedly.
                for (int j = 1; j <= tab.ToolBoxItems.Count; j++)
                {
                    EnvDTE.ToolBoxItem t = tab.ToolBoxItems.Item(j);

                    if (addedControls.Contains(t.Name))
                    {
                        found.Add(t.Name);
                    }
                }

                found.Sort();

                // Check the new toolbox to see if any of the new controls have been added already

                foreach (string control in found)
                {
                    // Deleting shifts the later items down one index. Decrementing j revisits the
                    // same slot, so the next item is not skipped. A repeated name in found just
                    // rescans the tab and finds nothing more to delete.
                    for (int j = 1; j <= tab.ToolBoxItems.Count; j++)
                    {
                        EnvDTE.ToolBoxItem t = tab.ToolBoxItems.Item(j);

                        if (t.Name == control)
                        {
                            t.Delete();
                            j--;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Finds or creates the "DTM GUI Library" tab by exact name, activates it and adds the
        /// assembly's components every time. Duplicate names are then collapsed, keeping the first
        /// item of each. Finally it deletes items named after the DtmControl and "dc" types, and
        /// after every type whose base chain lacks them. Only the derived controls remain.
        /// </summary>
        private void DtmGuiLibraryToolbar(Assembly assem, object toolbox)
        {
            EnvDTE.ToolBox tb = (EnvDTE.ToolBox)toolbox;
            string toolBoxName = "DTM GUI Library";

            EnvDTE.ToolBoxTabs tabs = tb.ToolBoxTabs;
            EnvDTE80.ToolBoxTab2 tab = null;

            for (int i = 1; i <= tabs.Count; i++)
            {
                if (tabs.Item(i).Name.Equals(toolBoxName))
                {
                    tab = (EnvDTE80.ToolBoxTab2)tabs.Item(i);
                    break;
                }
            }

            if (tab == null)
            {
                // Create the tab if it doesn't exist, if it exists
                // DTM already has been created
                tab = (EnvDTE80.ToolBoxTab2)tabs.Add(toolBoxName);
            }

            // Activate toolbox tab
            tab.Activate();

            tab.ToolBoxItems.Add("DtmControl", assem.Location, EnvDTE.vsToolBoxItemFormat.vsToolBoxItemFormatDotNETComponent);

            // Check the new toolbox to see if any of the new controls have been added already
            List<string> controls = new List<string>();

            // Repeated additions across calls leave items with the same name. Here the first
            // occurrence wins and later ones are deleted, with j stepped back after each deletion.
            for (int j = 1; j <= tab.ToolBoxItems.Count; j++)
            {
                EnvDTE.ToolBoxItem t = tab.ToolBoxItems.Item(j);

                if (controls.Contains(t.Name))
                {
                    t.Delete();
                    j--;
                }
                else
                {
                    controls.Add(t.Name);
                }
            }

            // Make a list of all types that must be removed from the tabs
            List<string> addedControls = new List<string>();

            Type[] types = assem.GetTypes();

            foreach (Type t in types)
            {
                // Add the class that is at the top of the inheritance hierachy for all
                // controls created for DTMs
                if (t.Name.Equals("DtmControl"))
                {
                    addedControls.Add(t.Name);
                }
                // Add the entire class that is at the top of the data source control
                else if (t.Name.Equals("dc"))
                {
                    addedControls.Add(t.Name);
                }
                else
                {
                    // Types deriving from DtmControl or "dc" are kept on the tab. The exact names
                    // DtmControl and "dc" were already matched above, so IsDtmControl only decides
                    // for their descendants and unrelated types.
                    if (IsDtmControl(t))
                    {
                        continue;
                    }

                    addedControls.Add(t.Name);
                }
            }

            addedControls.Sort();

            List<string> found = new List<string>();

            for (int j = 1; j <= tab.ToolBoxItems.Count; j++)
            {
                EnvDTE.ToolBoxItem t = tab.ToolBoxItems.Item(j);

                if (addedControls.Contains(t.Name))
                {
                    found.Add(t.Name);
                }
            }

            found.Sort();

            // Check the new toolbox to see if any of the new controls have been added already
            foreach (string control in found)
            {
                for (int j = 1; j <= tab.ToolBoxItems.Count; j++)
                {
                    EnvDTE.ToolBoxItem t = tab.ToolBoxItems.Item(j);

                    if (t.Name == control)
                    {
                        t.Delete();
                        j--;
                    }
                }
            }
        }

        /// <summary>
        /// Walks from t itself up through BaseType until it reaches null. Matching is by simple
        /// name only, so a type named "DtmControl" or "dc" in any namespace counts.
        /// </summary>
        private bool IsDtmControl(Type t)
        {
            bool isDtmControl = false;
            Type tnext = t;
            while (tnext != null)
            {
                if (tnext.Name.Equals("DtmControl"))
                {
                    isDtmControl = true;
                    break;
                }

                if (tnext.Name.Equals("dc"))
                {
                    isDtmControl = true;
                    break;
                }

                tnext = tnext.BaseType;
            }

            return isDtmControl;
        }

        private bool IsDsc(Type t)
        {
            // Case-sensitive prefix test: "dscPump" gives true, while "dsc" (length 3) and
            // "DscPump" give false.
            if (t.Name.StartsWith("dsc") && t.Name.Length > 3)
                return true;

            return false;
        }

        /// <summary>
        /// Scans the COM Running Object Table for an IDE entry registered for this process id. It
        /// returns null when nothing matches or when any step throws, because the empty catch
        /// swallows every exception.
        /// </summary>
        private static DTE2 GetCurrentDTEObject()
        {
            DTE2 dte = null;

            try
            {
                IRunningObjectTable rot;

                if (GetRunningObjectTable(0, out rot) == 0 && rot != null)
                {
                    IEnumMoniker e;
                    rot.EnumRunning(out e);
                    IMoniker[] moniker = new IMoniker[1];
                    // A zero pointer is passed as the fetched-count argument, so the count of
                    // returned monikers is not read.
                    IntPtr noVal = new IntPtr(0);

                    if (e != null)
                    {
                        IBindCtx bindCtx;
                        uint ret = CreateBindCtx(0, out bindCtx);

                        if (ret == 0)
                        {
                            System.Diagnostics.Process currentProcess = System.Diagnostics.Process.GetCurrentProcess();
                            // For process id 4242, targetName is "VisualStudio.DTE.8.0:4242".
                            // EndsWith accepts any prefix on the display name but still requires
                            // this exact process id, so only the IDE hosting this code is found.
                            string suffix = ":" + currentProcess.Id.ToString();
                            string targetName = "VisualStudio.DTE.8.0" + suffix;


                            e.Reset();
                            // Next returns 0 (S_OK) while it fetches a moniker, and any other
                            // value ends the scan.
                            while (e.Next(1, moniker, noVal) == 0)
                            {
                                IMoniker curMoniker = moniker[0];

                                string name = null;

                                curMoniker.GetDisplayName(bindCtx, null, out name);

                                if (name.EndsWith(targetName))
                                {
                                    object tempObject;
                                    rot.GetObject(curMoniker, out tempObject);
                                    // The registered object is cast straight to DTE2. A failed
                                    // cast falls into the outer catch and yields null.
                                    dte = (DTE2)tempObject;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
            }

            return dte;
        }
    }
}
