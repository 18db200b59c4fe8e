// Stands in for AddinExpress.MSO.ADXAddinModule (Add-in Express): the COM add-in module that Office loads.
// The host program (example/ExcelHost or a test) creates the module, then calls StartUp/ShutDown,
// which do the loader's part: hand over the host application and raise the module's events.
using System;
using System.ComponentModel;

namespace AddinExpress.MSO
{
    /// <summary>Stand-in for the Add-in Express COM add-in module.</summary>
    public class ADXAddinModule : Component
    {
        /// <summary>The module the host created last.</summary>
        public static ADXAddinModule CurrentInstance { get; private set; }

        public ADXAddinModule()
        {
            CurrentInstance = this;
            TaskPanes = new ADXTaskPanes();
        }

        /// <summary>Excel's part at COM activation: creates the module class registered under the add-in's ProgID (the class's full name) in the add-in's assembly.</summary>
        public static ADXAddinModule CreateInstance(string progId, string assemblyName)
        {
            return (ADXAddinModule)Activator.CreateInstance(Type.GetType(progId + ", " + assemblyName, true));
        }

        /// <summary>The host's application object (Excel's Application).</summary>
        public object HostApplication { get; private set; }

        /// <summary>The add-in's name as Office shows it (set from the module's resources).</summary>
        public string AddinName { get; set; }

        public bool HandleShortcuts { get; set; }

        public ADXOfficeHostApp SupportedApps { get; set; }

        public ADXTaskPanes TaskPanes { get; private set; }

        public event ADXEvents_EventHandler AddinStartupComplete;
        public event ADXEvents_EventHandler AddinBeginShutdown;
        public event ADXEvents_EventHandler AddinFinalize;

        /// <summary>Selects the ribbon tab with this id; the stand-in has no ribbon on screen to switch.</summary>
        public void ActivateRibbonTab(string id)
        {
        }

        public virtual IContainer GetContainer()
        {
            return null;
        }

        /// <summary>COM registration: nothing to register in the stand-in.</summary>
        public static void ADXRegister(Type t)
        {
        }

        /// <summary>COM unregistration: nothing to unregister in the stand-in.</summary>
        public static void ADXUnregister(Type t)
        {
        }

        /// <summary>The loader's part at start-up: connects the module to the host and raises AddinStartupComplete.</summary>
        public void StartUp(object hostApplication)
        {
            CurrentInstance = this;
            HostApplication = hostApplication;
            AddinStartupComplete?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The loader's part at shut-down: raises AddinBeginShutdown, then AddinFinalize.</summary>
        public void ShutDown()
        {
            AddinBeginShutdown?.Invoke(this, EventArgs.Empty);
            AddinFinalize?.Invoke(this, EventArgs.Empty);
        }
    }
}
