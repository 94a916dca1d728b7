// Stand-in for Outlook, the host program that loads the PrireFen add-in: loads the Outlook store (stubs/Office),
// writes the add-in's gateway and licence settings as an installer would, creates the add-in class marked
// [StartupObject], runs its start, shows the explorer window and runs its shutdown when the program closes.
// Usage: mono OutlookHost.exe --gateway http://127.0.0.1:<port> [--data <OutlookStore.json>]
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Microsoft.VisualStudio.Tools.Applications.Runtime;
using Microsoft.Win32;
using Exception = System.Exception;

namespace OutlookHost
{
	static class Program
	{
		internal static OutlookAddInBase AddIn;

		[STAThread]
		static int Main(string[] aArgs)
		{
			string vGateway = null;
			string vData = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "OutlookStore.json");
			for (int i = 0; i + 1 < aArgs.Length; i += 2)
			{
				if (aArgs[i] == "--gateway") vGateway = aArgs[i + 1].TrimEnd('/');
				else if (aArgs[i] == "--data") vData = aArgs[i + 1];
			}
			if (vGateway == null || aArgs.Length % 2 != 0)
			{
				Console.Error.WriteLine("usage: OutlookHost.exe --gateway http://127.0.0.1:<port> [--data <OutlookStore.json>]");
				return 2;
			}
			OfficeStub.Store.Load(vData);
			using (RegistryKey vKey = Registry.CurrentUser.CreateSubKey(@"Software\NorreRen\Office\Outlook\PrireFen"))
			{
				vKey.SetValue("APIHostList", vGateway);
				vKey.SetValue("LicenseURL", vGateway + "/licence");
			}

			System.Windows.Forms.Application.EnableVisualStyles();
			System.Windows.Forms.Application.ThreadException += (s, e) => Console.Error.WriteLine("unhandled: " + e.Exception);

			// as Outlook's VSTO loader: the class marked [StartupObject] in the add-in's assembly
			Assembly vAddInAssembly = Assembly.Load("PrireFen");
			Type vAddInType = vAddInAssembly.GetTypes().First(t => t.IsDefined(typeof(StartupObjectAttribute), false));
			AddIn = (OutlookAddInBase)Activator.CreateInstance(vAddInType, new Factory(), (IServiceProvider)null);

			ExplorerForm vExplorer = new ExplorerForm();
			RibbonUI.UIThread = vExplorer;
			IntPtr vHandle = vExplorer.Handle;   // the UI thread's window exists before the add-in's threads start
			OfficeStub.Host.ShowInspector = aInspector => OnUIThread(() => InspectorForm.Open(aInspector));
			OfficeStub.Host.CloseInspector = aInspector => OnUIThread(() => InspectorForm.CloseFor(aInspector));
			OfficeStub.Host.ExplorerChanged = aExplorer => RibbonUI.Post(vExplorer.RefreshFolder);

			AddIn.HostStartup();
			vExplorer.LoadRibbon(AddIn.HostRibbon);
			System.Windows.Forms.Application.Run(vExplorer);
			OfficeStub.Host.ShowInspector = null;
			OfficeStub.Host.CloseInspector = null;
			OfficeStub.Host.ExplorerChanged = null;
			try
			{
				AddIn.HostShutdown();
			}
			catch (Exception e)
			{
				Console.Error.WriteLine("shutdown: " + e);
			}
			return 0;
		}

		static void OnUIThread(System.Action aAction)
		{
			if (RibbonUI.UIThread.InvokeRequired) RibbonUI.UIThread.Invoke(aAction);
			else aAction();
		}

		// Outlook's choice of form region for an item: the add-in's factory for its message class whose manifest shows
		// it in this mode and that wants it (IsDisplayedForItem); created, put into aParent and shown (FormRegionShowing)
		internal static FormRegionBase ShowRegion(object aItem, OlFormRegionMode aMode, Inspector aInspector, Control aParent)
		{
			string vClass = ((OfficeStub.OutlookItem)aItem).MessageClass ?? "";
			foreach (IFormRegionFactory vFactory in AddIn.HostFormRegionFactories)
			{
				FormRegionManifest vManifest = vFactory.Manifest;
				bool vClassFits = vFactory.GetType().GetCustomAttributes(typeof(FormRegionMessageClassAttribute), false)
					.Cast<FormRegionMessageClassAttribute>()
					.Any(a => vManifest.ExactMessageClass ? vClass == a.MessageClass : vClass.StartsWith(a.MessageClass, StringComparison.OrdinalIgnoreCase));
				bool vModeFits = aMode == OlFormRegionMode.olFormRegionCompose ? vManifest.ShowInspectorCompose
					: aMode == OlFormRegionMode.olFormRegionRead ? vManifest.ShowInspectorRead : vManifest.ShowReadingPane;
				if (!vClassFits || !vModeFits || !vFactory.IsDisplayedForItem(aItem, aMode, OlFormRegionSize.olFormRegionTypeSeparate))
					continue;
				FormRegionBase vRegion = null;
				try
				{
					vRegion = (FormRegionBase)vFactory.CreateFormRegion(new FormRegion(aInspector, aItem));
					vRegion.Dock = DockStyle.Fill;
					aParent.Controls.Add(vRegion);
					vRegion.CreateControl();   // the region's Load before FormRegionShowing, as in Outlook
					vRegion.HostShow();
				}
				catch (Exception e)
				{
					// as Outlook's VSTO loader: a failing region is reported and not shown
					Console.Error.WriteLine("form region " + vManifest.FormRegionName + " failed: " + e);
					if (vRegion != null)
					{
						vRegion.HostClose();
						vRegion.Dispose();
					}
					return null;
				}
				return vRegion;
			}
			return null;
		}
	}
}
