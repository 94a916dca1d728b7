// Stand-in for Outlook's explorer window: the folders Inbox, Sent Items and Contacts, the items of the chosen folder,
// a reading pane that shows IPM.SMS items through the add-in's reading form region, and the explorer ribbon.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Office.Tools.Outlook;
using Exception = System.Exception;

namespace OutlookHost
{
	sealed class ExplorerForm : Form
	{
		readonly Microsoft.Office.Interop.Outlook.Application fApp = new Microsoft.Office.Interop.Outlook.Application();
		readonly TreeView fFolders = new TreeView { Dock = DockStyle.Left, Width = 170, HideSelection = false };
		/// <summary>
		/// With MultiSelect off, the selection holds at most one item, whereas Outlook lets several
		/// items be selected at once.
		/// </summary>
		readonly ListView fItems = new ListView { Dock = DockStyle.Left, Width = 470, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
		readonly Panel fPane = new Panel { Dock = DockStyle.Fill, BorderStyle = BorderStyle.Fixed3D, BackColor = SystemColors.Window };
		readonly Timer fRefresh = new Timer { Interval = 1000 };
		List<object> fShown = new List<object>();
		List<string> fStamps = new List<string>();
		object fPaneItem;
		string fPaneStamp;
		FormRegionBase fPaneRegion;
		bool fFilling;

		internal ExplorerForm()
		{
			Text = "Outlook (stand-in)";
			Size = new Size(1260, 860);
			StartPosition = FormStartPosition.Manual;
			Location = new Point(5, 5);
			foreach (string vColumn in new[] { "Subject", "From", "To", "Date" }) fItems.Columns.Add(vColumn, vColumn == "Subject" ? 150 : 105);
			Controls.Add(fPane);
			Controls.Add(new Splitter { Dock = DockStyle.Left });
			Controls.Add(fItems);
			Controls.Add(new Splitter { Dock = DockStyle.Left });
			Controls.Add(fFolders);
			// Only Inbox, Sent Items and Contacts are listed, whereas Outlook shows the whole
			// folder tree.
			foreach (OlDefaultFolders vId in new[] { OlDefaultFolders.olFolderInbox, OlDefaultFolders.olFolderSentMail, OlDefaultFolders.olFolderContacts })
			{
				MAPIFolder vFolder = fApp.Session.GetDefaultFolder(vId);
				fFolders.Nodes.Add(new TreeNode(vFolder.Name) { Tag = vFolder });
			}
			fFolders.AfterSelect += delegate
			{
				fShown = null;
				ShowInPane(null);
				bool vContacts = fFolders.SelectedNode.Index == 2;
				string[] vHeaders = vContacts ? new[] { "Name", "E-mail", "Mobile", "" } : new[] { "Subject", "From", "To", "Date" };
				for (int i = 0; i < vHeaders.Length; i++) fItems.Columns[i].Text = vHeaders[i];
				fApp.ActiveExplorer().CurrentFolder = (MAPIFolder)fFolders.SelectedNode.Tag;   // calls back ExplorerChanged
				RefreshFolder();
			};
			fItems.SelectedIndexChanged += delegate
			{
				object vItem = fItems.SelectedItems.Count == 1 ? fItems.SelectedItems[0].Tag : null;
				if (fFilling || vItem == fPaneItem) return;
				fApp.ActiveExplorer().ClearSelection();
				if (vItem != null) fApp.ActiveExplorer().AddToSelection(vItem);
				ShowInPane(vItem);
			};
			fItems.DoubleClick += delegate
			{
				// Only mail items open an inspector on double-click, whereas in Outlook a contact
				// opens too.
				MailItem vMail = (fItems.SelectedItems.Count == 1 ? fItems.SelectedItems[0].Tag : null) as MailItem;
				if (vMail != null) vMail.Display(false);
			};
			fRefresh.Tick += delegate { RefreshFolder(); };
			fRefresh.Start();
			FormClosing += delegate
			{
				fRefresh.Stop();
				ShowInPane(null);
				InspectorForm.CloseAll();
			};
		}

		internal void LoadRibbon(IRibbonExtensibility aRibbon)
		{
			RibbonUI vUI = RibbonUI.For(aRibbon, "Microsoft.Outlook.Explorer");
			if (vUI != null) Controls.Add(vUI.CreateStrip(fApp.ActiveExplorer()));
			fFolders.SelectedNode = fFolders.Nodes[0];
		}

		// the chosen folder's items again, when they have changed (items arrive, move, are saved)
		internal void RefreshFolder()
		{
			MAPIFolder vFolder = fFolders.SelectedNode == null ? null : (MAPIFolder)fFolders.SelectedNode.Tag;
			List<object> vNow = new List<object>();
			try
			{
				if (vFolder != null) foreach (object vItem in vFolder.Items) vNow.Add(vItem);
			}
			catch (Exception)
			{
				return;   // changed meanwhile by one of the add-in's threads: next tick
			}
			List<string> vStamps = vNow.Select(Stamp).ToList();
			if (fShown == null || !vNow.SequenceEqual(fShown) || !vStamps.SequenceEqual(fStamps))
			{
				object vSelected = fItems.SelectedItems.Count == 1 ? fItems.SelectedItems[0].Tag : null;
				fFilling = true;
				fItems.BeginUpdate();
				fItems.Items.Clear();
				foreach (object vItem in vNow)
				{
					ListViewItem vRow = fItems.Items.Add(new ListViewItem(Columns(vItem)) { Tag = vItem });
					vRow.Selected = vItem == vSelected;
				}
				fItems.EndUpdate();
				fFilling = false;
				fShown = vNow;
				fStamps = vStamps;
			}
			if (fPaneItem != null && (!vNow.Contains(fPaneItem) || Stamp(fPaneItem) != fPaneStamp))
			{
				object vItem = fPaneItem;
				ShowInPane(null);
				if (vNow.Contains(vItem)) ShowInPane(vItem);
			}
		}

		static string[] Columns(object aItem)
		{
			MailItem vMail = aItem as MailItem;
			if (vMail != null)
				return new[] { vMail.Subject, vMail.Sender == null ? "" : vMail.Sender.Name, vMail.To, vMail.Sent ? vMail.SentOn.ToString("g") : "" };
			ContactItem vContact = aItem as ContactItem;
			if (vContact != null)
				return new[] { vContact.FullName, vContact.Email1Address ?? "", vContact.MobileTelephoneNumber ?? "", "" };
			DistListItem vList = aItem as DistListItem;
			return new[] { vList != null ? vList.DLName : "", "", "", "" };
		}

		// what changes when an item is saved: its columns, text and user properties
		static string Stamp(object aItem)
		{
			MailItem vMail = aItem as MailItem;
			if (vMail == null) return string.Join("|", Columns(aItem));
			return string.Join("|", Columns(aItem)) + "|" + vMail.Body + "|"
				+ string.Join("|", vMail.UserProperties.Cast<UserProperty>().Select(p => p.Name + "=" + Convert.ToString((object)p.Value)));
		}

		// the reading pane: the add-in's reading region for an IPM.SMS item, the item's text for others
		void ShowInPane(object aItem)
		{
			if (aItem == fPaneItem) return;
			if (fPaneRegion != null)
			{
				FormRegionBase vRegion = fPaneRegion;
				fPaneRegion = null;
				vRegion.HostClose();
				vRegion.Dispose();
			}
			fPane.Controls.Clear();
			fPaneItem = aItem;
			fPaneStamp = aItem == null ? null : Stamp(aItem);
			if (aItem == null) return;
			fPaneRegion = Program.ShowRegion(aItem, OlFormRegionMode.olFormRegionPreview, null, fPane);
			// Items without the add-in's region show only their non-empty columns and, for mail,
			// the body as plain text, not Outlook's formatted reading pane.
			if (fPaneRegion == null)
			{
				string[] vColumns = Columns(aItem);
				fPane.Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both,
					Text = string.Join(Environment.NewLine, vColumns.Where(c => c.Length > 0)) + Environment.NewLine + Environment.NewLine
						+ (aItem is MailItem ? ((MailItem)aItem).Body : "") });
			}
		}
	}
}
