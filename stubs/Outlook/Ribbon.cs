// Stand-in for Office's ribbon in Outlook: draws the customUI XML the add-in gives (GetCustomUI) as a strip of
// WinForms controls and calls the add-in's callbacks by their names in the XML, as Office does. One RibbonUI per
// ribbon ID, shared by every window that shows it; its Invalidate re-reads every callback.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Outlook;

namespace OutlookHost
{
	sealed class RibbonControl : IRibbonControl
	{
		public RibbonControl(string aId, object aContext, string aTag) { Id = aId; Context = aContext; Tag = aTag; }
		public string Id { get; private set; }
		public object Context { get; private set; }
		public string Tag { get; private set; }
	}

	sealed class RibbonUI : IRibbonUI
	{
		static readonly Dictionary<string, RibbonUI> sRibbons = new Dictionary<string, RibbonUI>();
		internal static Control UIThread;   // the explorer window: Invalidate from other threads is marshalled to it

		readonly object fRibbon;
		readonly XElement fCustomUI;
		readonly List<RibbonStrip> fStrips = new List<RibbonStrip>();
		bool fLoaded;

		RibbonUI(object aRibbon, XElement aCustomUI) { fRibbon = aRibbon; fCustomUI = aCustomUI; }

		// the ribbon for aRibbonID, or null when the add-in gives none
		internal static RibbonUI For(IRibbonExtensibility aRibbon, string aRibbonID)
		{
			RibbonUI vUI;
			if (!sRibbons.TryGetValue(aRibbonID, out vUI))
			{
				string vXml = aRibbon == null ? null : aRibbon.GetCustomUI(aRibbonID);
				vUI = string.IsNullOrWhiteSpace(vXml) ? null : new RibbonUI(aRibbon, XElement.Parse(vXml));
				sRibbons[aRibbonID] = vUI;
			}
			return vUI;
		}

		internal RibbonStrip CreateStrip(object aContext)
		{
			RibbonStrip vStrip = new RibbonStrip(this, fCustomUI, aContext);
			fStrips.Add(vStrip);
			vStrip.Disposed += delegate { fStrips.Remove(vStrip); };
			if (!fLoaded)
			{
				fLoaded = true;
				string vOnLoad = (string)fCustomUI.Attribute("onLoad");
				if (vOnLoad != null) Call(vOnLoad, this);
			}
			vStrip.RefreshAll();
			return vStrip;
		}

		// runs aAction on the UI thread later; nothing once the explorer window is gone
		internal static void Post(MethodInvoker aAction)
		{
			try
			{
				if (UIThread != null && !UIThread.IsDisposed) UIThread.BeginInvoke(aAction);
			}
			catch (InvalidOperationException)
			{
				// closed meanwhile
			}
		}

		public void Invalidate()
		{
			if (UIThread != null && UIThread.InvokeRequired)
			{
				Post(Invalidate);
				return;
			}
			// as Office: read again now where shown in the active window, else when its window is next activated
			Inspector vActive = new Microsoft.Office.Interop.Outlook.Application().ActiveInspector();
			foreach (RibbonStrip vStrip in fStrips.ToArray())
			{
				if (vStrip.Context is Inspector && vStrip.Context != vActive) vStrip.Dirty = true;
				else vStrip.RefreshAll();
			}
		}

		// calls the add-in's callback aName on its ribbon object, as Office does through IDispatch
		internal object Call(string aName, params object[] aArgs)
		{
			MethodInfo vMethod = fRibbon.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(m => m.Name == aName && m.GetParameters().Length == aArgs.Length);
			if (vMethod == null)
			{
				// A missing or failing callback is written to the console here, whereas Office
				// reports such callback errors only when the option to show add-in user interface
				// errors is turned on.
				Console.Error.WriteLine("ribbon: no callback " + aName + " with " + aArgs.Length + " parameter(s)");
				return null;
			}
			try
			{
				return vMethod.Invoke(fRibbon, aArgs);
			}
			catch (TargetInvocationException e)
			{
				string vWhere = (e.InnerException.StackTrace ?? "").Split('\n')[0].Trim();
				Console.Error.WriteLine("ribbon: callback " + aName + " failed: " + e.InnerException.GetType().Name + ": " + e.InnerException.Message + " " + vWhere);
				return null;
			}
		}
	}

	// the ribbon of one window: tabs and groups as labelled boxes in one strip, their controls as tool strip items
	sealed class RibbonStrip : FlowLayoutPanel
	{
		sealed class Entry
		{
			public XElement X;
			public RibbonControl Control;
			public Control Box;            // tab panel or group box
			public ToolStrip Strip;        // a group's controls
			public ToolStripItem Item;
			public ToolStripLabel Label;   // an editBox's label
		}

		readonly RibbonUI fUI;
		readonly List<Entry> fEntries = new List<Entry>();
		internal readonly object Context;   // the window: Explorer or Inspector
		internal bool Dirty;

		internal RibbonStrip(RibbonUI aUI, XElement aCustomUI, object aContext)
		{
			fUI = aUI;
			Context = aContext;
			Dock = DockStyle.Top;
			AutoSize = true;
			WrapContents = true;
			BackColor = SystemColors.ControlLight;
			// Every tab, contextual tabs included, is drawn at once side by side in this stub,
			// whereas Office shows one selected tab at a time and contextual tabs only while their
			// context is active.
			foreach (XElement vTab in aCustomUI.Descendants().Where(x => x.Name.LocalName == "tab"))
			{
				Entry vTabEntry = Add(vTab);
				FlowLayoutPanel vTabPanel = new FlowLayoutPanel { AutoSize = true, WrapContents = true, Margin = new Padding(2) };
				vTabPanel.Controls.Add(new Label { Text = Caption(vTab), AutoSize = true, Font = new Font(Font, FontStyle.Bold), Margin = new Padding(2, 8, 2, 0) });
				vTabEntry.Box = vTabPanel;
				Controls.Add(vTabPanel);
				foreach (XElement vGroup in vTab.Elements().Where(x => x.Name.LocalName == "group"))
				{
					Entry vGroupEntry = Add(vGroup);
					GroupBox vBox = new GroupBox { Text = Caption(vGroup), Margin = new Padding(2) };
					ToolStrip vStrip = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden, Dock = DockStyle.None, AutoSize = true,
						Location = new Point(4, 16), BackColor = vBox.BackColor, RenderMode = ToolStripRenderMode.System, CanOverflow = false };
					vBox.Controls.Add(vStrip);
					vGroupEntry.Box = vBox;
					vGroupEntry.Strip = vStrip;
					vTabPanel.Controls.Add(vBox);
					AddControls(vGroup, vStrip.Items);
				}
			}
		}

		// a tab's groups wrap within the window's width
		protected override void OnSizeChanged(EventArgs e)
		{
			base.OnSizeChanged(e);
			foreach (Entry vEntry in fEntries.Where(x => x.Box is FlowLayoutPanel))
				vEntry.Box.MaximumSize = new Size(Math.Max(200, ClientSize.Width - 8), 0);
		}

		static string Caption(XElement aX)
		{
			return (string)aX.Attribute("label") ?? (string)aX.Attribute("idMso") ?? (string)aX.Attribute("id") ?? "";
		}

		Entry Add(XElement aX)
		{
			string vId = (string)aX.Attribute("id") ?? (string)aX.Attribute("idMso") ?? (string)aX.Attribute("idQ") ?? "";
			Entry vEntry = new Entry { X = aX, Control = new RibbonControl(vId, Context, (string)aX.Attribute("tag") ?? "") };
			fEntries.Add(vEntry);
			return vEntry;
		}

		void AddControls(XElement aParent, ToolStripItemCollection aItems)
		{
			bool vInMenu = aParent.Name.LocalName == "menu" || aParent.Name.LocalName == "splitButton";
			foreach (XElement vX in aParent.Elements())
			{
				string vOnAction = (string)vX.Attribute("onAction");
				string vOnChange = (string)vX.Attribute("onChange");
				switch (vX.Name.LocalName)
				{
					case "box":
					case "buttonGroup":
						AddControls(vX, aItems);
						break;
					case "separator":
					case "menuSeparator":
						aItems.Add(new ToolStripSeparator());
						break;
					case "button":
					case "dialogBoxLauncher":
					{
						// A dialogBoxLauncher becomes a plain button among the group's controls in
						// this stub, whereas Office draws it as the small launcher in the group's
						// corner.
						XElement vButton = vX.Name.LocalName == "button" ? vX : vX.Elements().FirstOrDefault();
						if (vButton == null) break;
						Entry vEntry = Add(vButton);
						vEntry.Item = vInMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
						string vAction = (string)vButton.Attribute("onAction");
						vEntry.Item.Click += delegate { if (vAction != null) fUI.Call(vAction, vEntry.Control); };
						aItems.Add(vEntry.Item);
						break;
					}
					case "toggleButton":
					case "checkBox":
					{
						Entry vEntry = Add(vX);
						ToolStripButton vToggle = new ToolStripButton { CheckOnClick = true };
						vToggle.Click += delegate { if (vOnAction != null) fUI.Call(vOnAction, vEntry.Control, vToggle.Checked); };
						vEntry.Item = vToggle;
						aItems.Add(vToggle);
						break;
					}
					case "editBox":
					// A comboBox is drawn as a bare text box in this stub, with no list of items,
					// whereas Office shows its items in a drop-down.
					case "comboBox":
					{
						Entry vEntry = Add(vX);
						vEntry.Label = new ToolStripLabel();
						string vSize = (string)vX.Attribute("sizeString");
						ToolStripTextBox vText = new ToolStripTextBox { AutoSize = false, Width = Math.Max(40, 9 * (vSize ?? "wwwww").Length) };
						string vLast = null;
						Action vChanged = delegate
						{
							if (vText.Text == vLast) return;
							vLast = vText.Text;
							if (vOnChange != null) fUI.Call(vOnChange, vEntry.Control, vText.Text);
						};
						vText.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { e.SuppressKeyPress = true; vChanged(); } };
						vText.Leave += delegate { vChanged(); };
						vText.TextChanged += delegate { if (!vText.Focused) vLast = vText.Text; };
						vEntry.Item = vText;
						aItems.Add(vEntry.Label);
						aItems.Add(vText);
						break;
					}
					case "labelControl":
					{
						Entry vEntry = Add(vX);
						vEntry.Item = new ToolStripLabel();
						aItems.Add(vEntry.Item);
						break;
					}
					case "menu":
					case "splitButton":
					{
						Entry vEntry = Add(vX);
						ToolStripDropDownButton vMenu = new ToolStripDropDownButton();
						vEntry.Item = vMenu;
						aItems.Add(vMenu);
						AddControls(vX, vMenu.DropDownItems);
						break;
					}
					default:
						// Elements not handled above, such as dropDown, gallery or dynamicMenu,
						// are left out in this stub, whereas Office draws them.
						Console.Error.WriteLine("ribbon: element " + vX.Name.LocalName + " not drawn");
						break;
				}
			}
		}

		// Office's refresh: every get... callback (or its fixed attribute) read again
		internal void RefreshAll()
		{
			Dirty = false;
			SuspendLayout();
			foreach (Entry vEntry in fEntries)
			{
				bool vVisible = GetBool(vEntry, "visible", true);
				bool vEnabled = GetBool(vEntry, "enabled", true);
				string vLabel = GetString(vEntry, "label");
				if (vLabel == null && vEntry.X.Attribute("idMso") != null) vLabel = (string)vEntry.X.Attribute("idMso");
				string vTip = string.Join(Environment.NewLine, new[] { GetString(vEntry, "screentip"), GetString(vEntry, "supertip") }
					.Where(s => !string.IsNullOrEmpty(s)));
				if (vEntry.Box != null)
				{
					vEntry.Box.Visible = vVisible;
					if (vEntry.Box is GroupBox) vEntry.Box.Text = vLabel ?? "";
					else vEntry.Box.Controls[0].Text = vLabel ?? "";
					continue;
				}
				ToolStripItem vItem = vEntry.Item;
				vItem.Available = vVisible;
				// A control given by idMso is always disabled in this stub, whereas in Office it
				// is a built-in control that runs Office's own command and is enabled as Office
				// decides.
				vItem.Enabled = vEnabled && vEntry.X.Attribute("idMso") == null;
				vItem.ToolTipText = vTip;
				bool vShowLabel = GetBool(vEntry, "showLabel", true);
				if (vItem is ToolStripTextBox)
				{
					vEntry.Label.Available = vVisible;
					vEntry.Label.Text = vLabel ?? "";
					string vText = GetString(vEntry, "text");
					if (vText != null && !((ToolStripTextBox)vItem).Focused) vItem.Text = vText;
					continue;
				}
				vItem.Text = vShowLabel ? vLabel ?? "" : "";
				if (vItem is ToolStripButton && (vEntry.X.Name.LocalName == "toggleButton" || vEntry.X.Name.LocalName == "checkBox"))
					((ToolStripButton)vItem).Checked = GetBool(vEntry, "pressed", false);
				Image vImage = GetImage(vEntry);
				bool vLarge = (GetString(vEntry, "size") ?? "").ToLower().EndsWith("large");
				if (vImage != null)
				{
					int vPx = vLarge ? 32 : 16;
					if (vItem.Image != null) vItem.Image.Dispose();
					vItem.Image = new Bitmap(vImage, vPx, vPx);
					vItem.ImageScaling = ToolStripItemImageScaling.None;
					vItem.DisplayStyle = vItem.Text.Length > 0 ? ToolStripItemDisplayStyle.ImageAndText : ToolStripItemDisplayStyle.Image;
					vItem.TextImageRelation = vLarge ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
				}
			}
			foreach (Entry vEntry in fEntries.Where(e => e.Strip != null))
			{
				Size vSize = vEntry.Strip.GetPreferredSize(Size.Empty);
				vEntry.Strip.Size = vSize;
				vEntry.Box.Size = new Size(Math.Max(vSize.Width + 8, TextRenderer.MeasureText(vEntry.Box.Text, Font).Width + 16), vSize.Height + 22);
			}
			ResumeLayout(true);
		}

		bool GetBool(Entry aEntry, string aName, bool aDefault)
		{
			string vCallback = (string)aEntry.X.Attribute("get" + char.ToUpper(aName[0]) + aName.Substring(1));
			if (vCallback != null)
			{
				object vResult = fUI.Call(vCallback, aEntry.Control);
				return vResult is bool ? (bool)vResult : aDefault;
			}
			string vValue = (string)aEntry.X.Attribute(aName);
			return vValue == null ? aDefault : vValue == "true" || vValue == "1";
		}

		string GetString(Entry aEntry, string aName)
		{
			string vCallback = (string)aEntry.X.Attribute("get" + char.ToUpper(aName[0]) + aName.Substring(1));
			if (vCallback != null)
				return Convert.ToString(fUI.Call(vCallback, aEntry.Control));
			return (string)aEntry.X.Attribute(aName);
		}

		Image GetImage(Entry aEntry)
		{
			string vCallback = (string)aEntry.X.Attribute("getImage");
			if (vCallback != null) return fUI.Call(vCallback, aEntry.Control) as Image;
			string vImage = (string)aEntry.X.Attribute("image");
			string vLoadImage = (string)aEntry.X.AncestorsAndSelf().Last().Attribute("loadImage");
			if (vImage != null && vLoadImage != null) return fUI.Call(vLoadImage, vImage) as Image;
			return null;
		}
	}
}
