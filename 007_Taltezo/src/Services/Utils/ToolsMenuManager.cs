/*
 * Builds the dynamic tools menu from ToolMenu.xml in the application folder and later drives each
 * entry's enabled and visible state. BuildToolsMenu walks every Tools/Section, inserts a header
 * for each section that keeps at least one entry plus one item per kept entry, and records each
 * tool item with its ExecutableOptions in a dictionary. SetToolsMenuItemsState uses that
 * dictionary and the current system mode to enable, disable or hide items, and GetExecutableOption
 * looks up what an item should run. LocalNavEngine must be set before BuildToolsMenu because it
 * decides which entries are kept; LinuxNavEngine is only read by SetToolsMenuItemsState.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml;
using Taltezo.Services.AppFramework;
using Taltezo.UI.Controls;


namespace Taltezo.Services.Utils
{
    /// <summary>
    /// Class for handle the dynamic tools menu
    /// </summary>
    public class ToolsMenuManager
    {
        #region Private and constant fields

        /// <summary>
        /// File name looked up directly under TaltezoPathUtil.ApplicationPath; no other folder is
        /// searched.
        /// </summary>
        private const string USER_TOOL_XML = "ToolMenu.xml";
        /// <summary>
        /// Root menu that receives every inserted item; set once in the constructor and never null
        /// after it.
        /// </summary>
        private CaldeviaMenu _toolsMenu;
        /// <summary>
        /// Maps each tool item created by BuildToolsMenu to its launch options. Section headers and
        /// the missing-file placeholder are never keys, which is how SetToolsMenuItemsState and
        /// GetExecutableOption tell tools apart from other items.
        /// </summary>
        private Dictionary<CaldeviaMenuItem, ExecutableOptions> _executables;

        #endregion

        #region Public properties

        /// <summary>
        /// Indicate that the navengine is run on the local machine
        /// </summary>
        public bool LocalNavEngine { get; set; }

        /// <summary>
        /// Indicate that the linuxnavigationengine is run on the local machine
        /// </summary>
        public bool LinuxNavEngine { get; set; }

        #endregion

        #region Construtor

        /// <summary>
        /// Constructor for the class
        /// </summary>
        /// <param name="toolsMenu">The root menu</param>
        public ToolsMenuManager(CaldeviaMenu toolsMenu)
        {
            // Rejected at once because every other method inserts into or enumerates this menu.
            if (toolsMenu == null)
            {
                throw new ArgumentNullException("toolsMenu");
            }

            _toolsMenu = toolsMenu;
            _executables = new Dictionary<CaldeviaMenuItem, ExecutableOptions>();
            LocalNavEngine = false;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Reads ToolMenu.xml and inserts its tools into the root menu. menuItemEventHandler is
        /// attached to every tool item but not to section headers or the missing-file placeholder,
        /// and parameterParser turns each external or third-party entry's Parameters text into the
        /// parameter string and constructor list. Does nothing when the application path is null,
        /// and XmlDocument.Load throws on a file that is not well-formed XML. Nothing is cleared
        /// first, so a second call inserts every item again.
        /// </summary>
        public void BuildToolsMenu(CaldeviaMenuEventHandler menuItemEventHandler, ParameterParser parameterParser)
        {
            if (parameterParser == null)
            {
                throw new ArgumentNullException("parameterParser");
            }

            if (TaltezoPathUtil.ApplicationPath != null)
            {
                string path = Path.Combine(TaltezoPathUtil.ApplicationPath, USER_TOOL_XML);

                if (File.Exists(path))
                {
                    XmlDocument toolmenuDoc = new XmlDocument();
                    // A null resolver stops the loader from fetching external DTDs or entities
                    // referenced by the file.
                    toolmenuDoc.XmlResolver = null;
                    toolmenuDoc.Load(path);
                    // Running insert position: each header and tool goes in at this index and then
                    // bumps it, so items appear in file order ahead of anything the menu already
                    // held; for example, a header and then two tools land at 0, 1 and 2.
                    int numberOfItemsInRoot = 0;//keep list of items in the root of the menu tree

                    // The XPath matches Section elements directly under a Tools element anywhere
                    // in the document, in document order.
                    foreach (XmlNode sectionNode in toolmenuDoc.SelectNodes("//Tools/Section"))
                    {
                        // Reset per section so that the header is added lazily, only when the
                        // section's first entry survives the hide checks below.
                        bool isSeparatorInserted = false;
                        XmlAttribute sectionAttribute = sectionNode.Attributes["Name"];
                        string groupName = "";

                        // A section without a Name attribute is skipped entirely, together with
                        // all its entries.
                        if (sectionAttribute != null)
                        {
                            groupName = sectionAttribute.Value;

                            foreach (XmlNode childNode in sectionNode.ChildNodes)
                            {
                                // Attributes is null for non-element children such as comments and
                                // text, so only element entries are processed.
                                if (childNode.Attributes != null)
                                {
                                    XmlAttribute appTypeAttribute = childNode.Attributes["Type"];
                                    // A missing or unrecognised Type falls back to ExternalType.
                                    // Matching is case-insensitive, so "internal" counts as
                                    // Internal.
                                    ToolsAppType appType = ToolsAppType.ExternalType;

                                    if (appTypeAttribute != null)
                                    {
                                        if (String.Equals(appTypeAttribute.Value, "ThirdParty", StringComparison.OrdinalIgnoreCase))
                                        {
                                            appType = ToolsAppType.ThirdPartyType;
                                        }
                                        else if (String.Equals(appTypeAttribute.Value, "Internal", StringComparison.OrdinalIgnoreCase))
                                        {
                                            appType = ToolsAppType.InternalType;
                                        }
                                    }

                                    string title = "";
                                    string executable = "";
                                    string parameters = "";
                                    string startupDirectory = "";
                                    // Starts as an empty list; the parser may replace it with
                                    // null, which selects the ExecutableOptions overload without
                                    // constructors below. Internal entries never call the parser
                                    // and keep the empty list.
                                    IList<ExecutableOptions.ParametersConstructor> parametersConstructors = new List<ExecutableOptions.ParametersConstructor>();
                                    // Kept when there is no SystemMode element or its text is
                                    // neither Operation nor Configuration (matched
                                    // case-sensitively), so such tools are enabled only in
                                    // Engineering mode.
                                    SystemMode systemMode = SystemMode.Engineering;
                                    bool quitNavEngineBeforeStartup = false;
                                    bool linuxNavEngineOnly = false;
                                    bool isNewInstance = false;
                                    XmlNode node = null;

                                    switch (appType)
                                    {
                                        case ToolsAppType.ExternalType://for the backword compatibility
                                        case ToolsAppType.ThirdPartyType:
                                            // Executable, Parameters, StartupDirectory and Title
                                            // are read with no null check. If an entry lacks one
                                            // of them, SelectSingleNode returns null and reading
                                            // InnerText throws.
                                            executable = childNode.SelectSingleNode("Executable").InnerText;

                                            // Variables are expanded only when a percent sign is
                                            // present, e.g. "%ProgramFiles%\Tool\run.exe" gets the
                                            // real folder path; ExpandEnvironmentVariables leaves
                                            // unknown variables as written.
                                            if (executable.Contains("%"))
                                            {
                                                executable = Environment.ExpandEnvironmentVariables(executable);
                                            }

                                            string parameterDefinition = childNode.SelectSingleNode("Parameters").InnerText;
                                            
                                            // The delegate owns the Parameters syntax; this method
                                            // only stores the two outputs it returns.
                                            parameterParser(parameterDefinition, out parameters, out parametersConstructors);

                                            startupDirectory = childNode.SelectSingleNode("StartupDirectory").InnerText;
                                            
                                            if (startupDirectory.Contains("%"))
                                            {
                                                startupDirectory = Environment.ExpandEnvironmentVariables(startupDirectory);
                                            }

                                            // QuitNavEngineBeforeStartup is honoured only for a
                                            // local engine; with a remote one it stays false
                                            // whatever the file says.
                                            if (LocalNavEngine)
                                            {
                                                node = childNode.SelectSingleNode("QuitNavEngineBeforeStartup");

                                                if (node != null && !String.IsNullOrEmpty(node.InnerText))
                                                {
                                                    bool result;

                                                    // Text other than true or false (any case,
                                                    // surrounding spaces allowed) is ignored and the
                                                    // default is kept.
                                                    if (Boolean.TryParse(node.InnerText, out result))
                                                    {
                                                        quitNavEngineBeforeStartup = result;
                                                    }
                                                }
                                            }

                                            node = childNode.SelectSingleNode("HideIfRemoteNavEngine");
                                            
                                            if (node != null && !String.IsNullOrEmpty(node.InnerText))
                                            {
                                                bool result;

                                                if (Boolean.TryParse(node.InnerText, out result))
                                                {
                                                    if (result)
                                                    {
                                                        if (!LocalNavEngine)
                                                        {
                                                            // continue moves to the next entry before any header
                                                            // or item is inserted. A hidden entry therefore
                                                            // leaves no trace, and a section whose entries are
                                                            // all hidden gets no header.
                                                            continue;
                                                        }
                                                    }
                                                }
                                            }

                                            // Mirror of the check above: true hides the entry when
                                            // the engine runs locally.
                                            node = childNode.SelectSingleNode("HideIfLocalNavEngine");

                                            if (node != null && !String.IsNullOrEmpty(node.InnerText))
                                            {
                                                bool result;

                                                if (Boolean.TryParse(node.InnerText, out result))
                                                {
                                                    if (result)
                                                    {
                                                        if (LocalNavEngine)
                                                        {
                                                            continue;
                                                        }
                                                    }
                                                }
                                            }

                                            // Only stored here; SetToolsMenuItemsState hides such
                                            // items when LinuxNavEngine is false.
                                            node = childNode.SelectSingleNode("LinuxNavEngineOnly");

                                            if (node != null && !String.IsNullOrEmpty(node.InnerText))
                                            {
                                                bool result;

                                                if (Boolean.TryParse(node.InnerText, out result))
                                                {
                                                    linuxNavEngineOnly = result;
                                                }
                                            }

                                            node = childNode.SelectSingleNode("CreateNewInstance");

                                            if (node != null && !String.IsNullOrEmpty(node.InnerText))
                                            {
                                                bool result;

                                                if (Boolean.TryParse(node.InnerText, out result))
                                                {
                                                    isNewInstance = result;
                                                }
                                            }

                                            // Title is read after the hide checks, so the Title
                                            // element of a skipped entry is never read.
                                            title = childNode.SelectSingleNode("Title").InnerText;

                                            XmlNode node1 = childNode.SelectSingleNode("SystemMode");

                                            if (node1 != null)
                                            {
                                                switch (node1.InnerText)
                                                {
                                                    case "Operation":
                                                        systemMode = SystemMode.Operation;
                                                        break;
                                                    case "Configuration":
                                                        systemMode = SystemMode.Configuration;
                                                        break;
                                                }
                                            }

                                            break;
                                        // Internal entries take only Title, Executable and
                                        // SystemMode. Parameters, startup directory and flags keep
                                        // their empty or false defaults, and no hide checks apply.
                                        case ToolsAppType.InternalType:
                                            title = childNode.SelectSingleNode("Title").InnerText;
                                            executable = childNode.SelectSingleNode("Executable").InnerText;

                                            XmlNode node2 = childNode.SelectSingleNode("SystemMode");

                                            if (node2 != null)
                                            {
                                                switch (node2.InnerText)
                                                {
                                                    case "Operation":
                                                        systemMode = SystemMode.Operation;
                                                        break;
                                                    case "Configuration":
                                                        systemMode = SystemMode.Configuration;
                                                        break;
                                                }
                                            }    

                                            break;
                                    }

                                    // If the group does not have a separator yet, add a
                                    // separator with the menugroup as text
                                    if (!isSeparatorInserted)
                                    {
                                        isSeparatorInserted = true;
                                        // The header is a plain item with the section name as its
                                        // text and no handler; it is not added to _executables.
                                        _toolsMenu.InsertItem(numberOfItemsInRoot++, new CaldeviaMenuItem(groupName));
                                    }

                                    var item = new CaldeviaMenuItem(title, menuItemEventHandler);
                                    ExecutableOptions exe = null;

                                    if (parametersConstructors != null)
                                    {
                                        // Both overloads receive the same settings; this one also
                                        // carries the constructors produced by the parser.
                                        exe = new ExecutableOptions(appType, systemMode, executable, parameters, parametersConstructors, startupDirectory, quitNavEngineBeforeStartup, linuxNavEngineOnly, isNewInstance);
                                    }
                                    else
                                    {
                                        exe = new ExecutableOptions(appType, systemMode, executable, parameters, startupDirectory, quitNavEngineBeforeStartup, linuxNavEngineOnly, isNewInstance);
                                    }

                                    // Each item is a fresh instance, so Add never meets a
                                    // duplicate key.
                                    _executables.Add(item, exe);
                                    _toolsMenu.InsertItem(numberOfItemsInRoot++, item);
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Placeholder shown when the file is absent. With no handler and no dictionary
                    // entry, SetToolsMenuItemsState treats it like a section header.
                    CaldeviaMenuItem item = new CaldeviaMenuItem("Missing ToolMenu.xml");
                    _toolsMenu.InsertItem(0, item);
                }
            }
        }

        /// <summary>
        /// Sets state of the items in the tools menu
        /// </summary>
        /// <param name="currMode">The system current mode</param>
        public void SetToolsMenuItemsState(SystemMode currMode)
        {
            // Collects the modes whose tools may be enabled: the current mode plus each mode
            // listed below it. For example, Configuration allows Operation and Configuration tools
            // but not Engineering ones. A mode outside the three cases leaves the list empty,
            // which disables every tool.
            List<SystemMode> listSysModes = new List<SystemMode>();

            // In all modes more user friendly modes are included
            switch (currMode)
            {
                case SystemMode.Operation:
                    listSysModes.Add(SystemMode.Operation);
                    break;

                case SystemMode.Configuration:
                    listSysModes.Add(SystemMode.Operation);
                    listSysModes.Add(SystemMode.Configuration);
                    break;

                case SystemMode.Engineering:
                    listSysModes.Add(SystemMode.Operation);
                    listSysModes.Add(SystemMode.Configuration);
                    listSysModes.Add(SystemMode.Engineering);
                    break;
            }

            // Every root item is visited, including headers and the placeholder. This method only
            // ever sets Visible to false and never back to true.
            foreach (CaldeviaMenuItem item in _toolsMenu.Items)
            {
                if (_executables == null || !_executables.ContainsKey(item))
                {
                    if (!item.Separator)
                    {
                        // Non-tool items such as section headers are enabled when the mode's
                        // numeric value is at least Configuration's; separators are left
                        // unchanged.
                        item.Enabled = (int)currMode >= (int)SystemMode.Configuration;
                    }
                }
                else
                {
                    var exe = _executables[item];
                    // The mode check comes first because the Linux and file-existence checks below
                    // can only hide or disable an item, never re-enable it.
                    item.Enabled = listSysModes.Contains(exe.SystemMode);
                    
                    if (exe.LinuxNavEngineOnly && !LinuxNavEngine)
                    {
                        item.Visible = false;
                    }

                    if (exe.AppType == ToolsAppType.ExternalType || exe.AppType == ToolsAppType.ThirdPartyType)
                    {
                        // External and third-party tools are disabled when the file is not found.
                        // The path is the startup directory combined with the executable,
                        // e.g. "C:\Tools" and "run.exe" give "C:\Tools\run.exe". An executable
                        // given as a full path is checked as is. With an empty
                        // directory the executable name alone is checked, relative to the current
                        // directory. Internal tools are not checked.
                        if (!File.Exists(Path.Combine(exe.StartupDirectory, exe.Executable)))
                        {
                            item.Enabled = false;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets executable options for a specific menu item.
        /// </summary>
        /// <param name="menuItem">The menu item in tools menu</param>
        /// <returns>Executable options for the menuitem is found, otherwise null</returns>
        public ExecutableOptions GetExecutableOption(CaldeviaMenuItem menuItem)
        {
            // Returns null for headers, the placeholder and any item not created by
            // BuildToolsMenu.
            if (_executables.ContainsKey(menuItem))
            {
                return _executables[menuItem];
            }

            return null;
        }

        #endregion

        #region Delegates

        /// <summary>
        /// Delegate for parse parameter definition in ToolsMenu.xml
        /// </summary>
        /// <param name="parameterDefinition"></param>
        /// <param name="parameters"></param>
        /// <param name="parametersConstructors"></param>
        public delegate void ParameterParser(string parameterDefinition, out string parameters, out IList<ExecutableOptions.ParametersConstructor> parametersConstructors);

        #endregion
    }
}
