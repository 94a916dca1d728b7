// Stand-in for Outlook's inspector window (MailItem.Display): the add-in's composer region for an unsent IPM.SMS
// item, its reading region for a sent or received one, the compose ribbon; activating it makes it the active inspector.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;

namespace OutlookHost
{
	sealed class InspectorForm : Form
	{
		static readonly List<InspectorForm> sOpen = new List<InspectorForm>();

		readonly Inspector fInspector;
		readonly Panel fBody = new Panel { Dock = DockStyle.Fill };
		FormRegionBase fRegion;
		RibbonStrip fRibbon;
		bool fClosed;

		InspectorForm(Inspector aInspector)
		{
			fInspector = aInspector;
			object vItem = aInspector.CurrentItem;
			bool vCompose = vItem is MailItem && !((MailItem)vItem).Sent;
			string vSubject = ((OfficeStub.OutlookItem)vItem).Subject;
			Text = (string.IsNullOrEmpty(vSubject) ? "Untitled" : vSubject) + (vCompose ? " - Message" : "");
			Size = new Size(900, 680);
			StartPosition = FormStartPosition.Manual;
			Location = new Point(120 + 30 * (sOpen.Count % 5), 80 + 30 * (sOpen.Count % 5));
			Controls.Add(fBody);
			Activated += delegate
			{
				fInspector.Activate();
				if (fRibbon != null && fRibbon.Dirty) fRibbon.RefreshAll();
			};
			KeyPreview = true;
			KeyDown += (s, e) => { if (e.KeyCode == Keys.Escape) Close(); };   // Esc closes an inspector, as in Outlook
			FormClosed += delegate { InspectorClosed(); };
		}

		internal static void Open(Inspector aInspector)
		{
			InspectorForm vForm = sOpen.FirstOrDefault(f => f.fInspector == aInspector);
			if (vForm != null)
			{
				vForm.Activate();
				return;
			}
			vForm = new InspectorForm(aInspector);
			sOpen.Add(vForm);
			vForm.Show();
			object vItem = aInspector.CurrentItem;
			bool vCompose = vItem is MailItem && !((MailItem)vItem).Sent;
			vForm.fRegion = Program.ShowRegion(vItem, vCompose ? OlFormRegionMode.olFormRegionCompose : OlFormRegionMode.olFormRegionRead, aInspector, vForm.fBody);
			// the ribbon last, as Outlook asks its callbacks once the window's regions are there
			RibbonUI vRibbon = RibbonUI.For(Program.AddIn.HostRibbon, vCompose ? "Microsoft.Outlook.Mail.Compose" : "Microsoft.Outlook.Mail.Read");
			if (vRibbon != null)
			{
				vForm.fRibbon = vRibbon.CreateStrip(aInspector);
				vForm.Controls.Add(vForm.fRibbon);
			}
			MailItem vMail = vItem as MailItem;
			if (vForm.fRegion == null && vMail != null)
				vForm.fBody.Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both,
					Text = "To: " + vMail.To + Environment.NewLine + "Subject: " + vMail.Subject + Environment.NewLine + Environment.NewLine + vMail.Body });
		}

		// MailItem.Close / Inspector.Close
		internal static void CloseFor(Inspector aInspector)
		{
			InspectorForm vForm = sOpen.FirstOrDefault(f => f.fInspector == aInspector);
			if (vForm != null) vForm.Close();
		}

		internal static void CloseAll()
		{
			foreach (InspectorForm vForm in sOpen.ToArray()) vForm.Close();
		}

		// FormRegionClosed, and the inspector gone from the session (when the window itself was closed)
		void InspectorClosed()
		{
			if (fClosed) return;
			fClosed = true;
			sOpen.Remove(this);
			if (fRegion != null) fRegion.HostClose();
			fInspector.Close(OlInspectorClose.olDiscard);
		}
	}
}
