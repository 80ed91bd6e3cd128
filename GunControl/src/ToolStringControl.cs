/*
 * Shows the active tool string as a tree: a header node at index 0 whose text reports power on or
 * off, followed by one node per item of Program.ControlFire.ActiveString, so tool item i sits at
 * tree node i + 1. RebuildTree recreates every node and resets the per-item detonator results.
 * RefreshAllNodes and UpdateNode only redraw icons and tooltips, and they do nothing unless the
 * tree still has one node per item. Icons are picked from the image list by index according to the
 * tool's state, kind and release state. Detonator results stored through SetDetoResult are painted
 * over the icon as a pass, open or cross mark. Clicks, double-clicks and context menu requests on
 * nodes are passed to the owner through public events, and which events have subscribers changes
 * the hints added to each tooltip.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
using Telerik.WinControls.UI;
using Talvevex.Communication;
using Talvevex.CFSoftware;


namespace GunControl
{
    public class ToolStringControl : UserControl
    {
        // Image list offsets used to select the proper icon based on the kind and state of the tool.
        private const int ReleaseIconOffset = 19;
        /// <summary>
        /// Each offset is added to the state-based index, so a given state lands at the same
        /// position in every block: a skipped plug gets 6 + 10 = 16 (plugskp.bmp) and a skipped
        /// release gets 6 + 19 = 25 (releaseballisticskp.bmp).
        /// </summary>
        private const int PlugIconOffset = 10;
        private const int ErtOpenedIconOffset = 39;
        /// <summary>
        /// The ERT blocks use the same layout: closed and skipped gives 6 + 30 = 36
        /// (ert_closed_skipped.bmp), and opened and skipped gives 6 + 39 = 45
        /// (ert_opened_skipped.bmp).
        /// </summary>
        private const int ErtClosedIconOffset = 30;

        /// <summary>
        /// Chooses between the run-in-hole layout (speed check shown, item count in the group box
        /// title) and the default layout with the RIH label pair; it is changed through IsRihMode
        /// so the tree is rebuilt with it.
        /// </summary>
        private bool isRihMode;
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
        private bool isErtChecked;
        private RadGroupBox groupBox;

        private RadTreeView treeView;
        private RadLabel labelRIH;
        private RadLabel labelName;
        private PictureBox pictureBoxPlug;
        private RadLabel labelRIHValue;
        private RadLabel labelNameValue;
        private ImageList imageList;
        private RadCheckBox checkBoxSpeed;
        private ToolTip toolTip;
        /// <summary>
        /// Detonator results, one entry per tool item in the same order as ActiveString.Items; each
        /// RebuildTree recreates the list empty, so results stored earlier are dropped on rebuild.
        /// </summary>
        private List<NodeDetoResult> nodeResults = new List<NodeDetoResult>();
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Initializes a new instance of the control.
        /// </summary>
        public ToolStringControl()
        {
            InitializeComponent();
        }

        #region Declarations
        /// <summary>
        /// Occurs after clicking on a tree node.
        /// </summary>
        public event EventHandler<RadTreeViewEventArgs> NodeClick;
        /// <summary>
        /// Occurs after double-clicking on a tree node.
        /// </summary>
        public event EventHandler<RadTreeViewEventArgs> NodeDoubleClick;
        /// <summary>
        /// Occurs when a context menu is requested for a tool item.
        /// </summary>
        public event EventHandler<TreeViewContextMenuOpeningEventArgs> NodeContextMenuOpening;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether motorized release tools are shown with their release state icons.
        /// </summary>
        public bool IsERTChecked { get => isErtChecked; set => isErtChecked = value; }

        /// <summary>
        /// Toggles the power indicator of the tool string and disables the speed check while powered on.
        /// </summary>
        public bool PowerOn
        {
            set
            {
                // Node 0 is the power header; before the first rebuild there is no node, so only
                // the speed check changes. RebuildTree resets the header text to power off, so a
                // rebuild shows power off until this is set again.
                this.checkBoxSpeed.Enabled = !value;
                if (this.treeView.Nodes.Count > 0) this.treeView.Nodes[0].Text = value ? Strings2.ToolString_PwrOn : Strings2.ToolString_PwrOff;
            }
        }

        /// <summary>
        /// Gets or sets whether the control shows the run-in-hole view. Setting it rebuilds the tree.
        /// </summary>
        public bool IsRihMode
        {
            get
            {
                return this.isRihMode;
            }
            set
            {
                this.isRihMode = value;
                this.RebuildTree();
            }
        }

        /// <summary>
        /// Gets or sets the string contained in specified tool string item.
        /// </summary>
        public string this[int index]
        {
            get
            {
                // Index 0 is the header node and tool item i is at i + 1; an index out of range
                // returns an empty string instead of throwing.
                string value = (index >= 0 && index < this.treeView.Nodes.Count) ? this.treeView.Nodes[index].Text : "";
                return value;
            }

            private set
            {
                // Null or empty text and indices out of range are ignored, leaving the node text
                // unchanged.
                if (!String.IsNullOrEmpty(value) && (index >= 0 && index < this.treeView.Nodes.Count)) this.treeView.Nodes[index].Text = value;
            }
        }

        /// <summary>
        /// Both read shared application state on every access, so the control shows whichever
        /// string is active at the time of the call.
        /// </summary>
        private static ActiveToolString ActiveString { get { return Program.ControlFire.ActiveString; } }
        private static AppSettings Settings { get { return Program.ControlFire.AppSettings.Data; } }
        /// <summary>
        /// True when an active string exists and the tree holds one node per item plus the header;
        /// for example, 5 items need 6 nodes. Every method that addresses nodes as itemIndex + 1
        /// through this check relies on it.
        /// </summary>
        private bool IsTreeInSync { get { return ActiveString != null && ActiveString.Items.Count == this.treeView.Nodes.Count - 1; } }
        #endregion

        #region Event Handlers
        private void ToolStringControl_Load(object sender, EventArgs e)
        {
            this.RebuildTree();
        }

        /// <summary>
        /// Updates the GUI to reflect changes in string configuration and the tool state.
        /// </summary>
        public void RebuildTree()
        {
            try
            {
                this.treeView.ShowRootLines = true;
                // Clearing first and then adding the header back keeps tool item i at node i + 1;
                // the header starts as power off with the wlccl.bmp icon.
                this.treeView.Nodes.Clear();
                this.treeView.Nodes.Add(new RadTreeNode(Strings2.ToolString_PwrOff, this.imageList.Images["wlccl.bmp"]));
                if (ActiveString != null)
                {
                    // This must run before the loop. It hides the plug picture, and GetStateIcon
                    // shows it again for any plug item, so the picture is visible only when the
                    // current string has a plug.
                    this.UpdateControls();
                    this.nodeResults = new List<NodeDetoResult>();
                    for (var index = 0; index < ActiveString.Items.Count; index++)
                    {
                        var toolNode = ActiveString.Items[index];
                        // Each results entry is added together with its node, so nodeResults stays
                        // aligned with tree nodes 1 to n.
                        this.nodeResults.Add(new NodeDetoResult());
                        var treeNode = new RadTreeNode(toolNode.ToString(), this.GetStateIcon(toolNode));
                        treeNode.ToolTipText = this.GetToolTipText(index);
                        this.treeView.Nodes.Add(treeNode);
                        this.treeView.BringIntoView(treeNode);
                    }
                }
                // Each new node was scrolled into view as it was added; scrolling back to the
                // header leaves the tree at the top.
                this.treeView.BringIntoView(this.treeView.Nodes[0]);
                this.treeView.Refresh();
            }
            catch { }
        }

        /// <summary>
        /// Refreshes the icons and tooltips of all tool string items.
        /// </summary>
        public void RefreshAllNodes()
        {
            // Skipped completely when the tree is out of sync; RebuildTree is the call that
            // follows a change in the string's item list.
            if (this.IsTreeInSync)
            {
                this.UpdateControls();
                // Items are redrawn without selecting them, so the current selection is kept.
                for (var index = 0; index < ActiveString.Items.Count; index++) this.UpdateNodeAppearance(index, false);
                this.treeView.Refresh();
            }
        }

        /// <summary>
        /// Refreshes the state indicator of the specified tool string item.
        /// <para>Indicator becomes checked, cross or null icon depending on the test passed.</para>
        /// </summary>
        public void UpdateNode(int itemIndex, bool select)
        {
            // Ignores the call when the tree is out of sync or the index is not a valid item
            // index; with select true the node is also selected and scrolled into view.
            if (this.IsTreeInSync && ActiveString.IsIndexValid(itemIndex))
            {
                this.UpdateControls();
                this.UpdateNodeAppearance(itemIndex, select);
                this.treeView.Refresh();
            }
        }

        private void UpdateControls()
        {
            // "NoGsiFileLoaded" is the name that marks no loaded file; in that case the tree and
            // labels are disabled and a placeholder name is shown.
            bool fileLoaded = ActiveString.Name != "NoGsiFileLoaded";
            this.labelNameValue.Text = fileLoaded ? ActiveString.Name : Strings2.ToolString_NoFileSelected;
            this.labelRIHValue.Text = ActiveString.Count.ToString(StringHelper.InvariantCulture);
            // Hidden here and shown again by GetStateIcon when a plug item is drawn, so nodes are
            // always redrawn after this call.
            this.pictureBoxPlug.Visible = false;

            this.treeView.Enabled = fileLoaded;
            this.labelName.Enabled = fileLoaded;
            this.labelNameValue.Enabled = fileLoaded;
            this.labelRIH.Enabled = fileLoaded;
            this.labelRIHValue.Enabled = fileLoaded;
            this.pictureBoxPlug.Enabled = fileLoaded;

            // Assigning Checked raises ToggleStateChanged, and its handler writes the same value
            // back to Settings.
            this.checkBoxSpeed.Checked = Settings.IsSpeedCheckEnabled;
            if (this.isRihMode)
            {
                // With 12 items the title is the localized string label followed by "(RIH: 12)".
                // The title is not touched outside RIH mode.
                this.groupBox.Text = StringHelper.Format("{0} (RIH: {1})", Strings2.ToolString_String, ActiveString.Items.Count);
                this.labelRIH.Visible = false;
                this.labelRIHValue.Visible = false;
                this.checkBoxSpeed.Visible = true;
            }
            else
            {
                this.labelRIH.Visible = true;
                this.labelRIHValue.Visible = true;
                this.checkBoxSpeed.Visible = false;
            }
        }

        private void UpdateNodeAppearance(int itemIndex, bool select = true)
        {
            // Failures are swallowed, so one bad item does not stop RefreshAllNodes from redrawing
            // the rest.
            try
            {
                var toolNode = ActiveString.Items[itemIndex];
                // The tree node index is the item index + 1 because node 0 is the power header.
                var treeNode = this.treeView.Nodes[itemIndex + 1];
                // The image list hands out a new bitmap each time, so the node's last one is
                // disposed once replaced.
                var previous = treeNode.Image;
                treeNode.Image = this.GetStateIcon(toolNode);
                previous?.Dispose();
                // The mark is drawn on the node's own bitmap copy, so the image list entry itself
                // stays unmarked.
                var image = treeNode.Image;
                // Draw the detonator test result over the display icon.
                this.DrawDetoFlag(image, this.nodeResults[itemIndex], toolNode);
                treeNode.ToolTipText = this.GetToolTipText(itemIndex);
                // Selecting also scrolls the node into view; RefreshAllNodes passes false to skip
                // both.
                if (select) { treeNode.Selected = true; this.treeView.BringIntoView(treeNode); }
            }
            catch { }
        }

        private void DrawDetoFlag(Image image, NodeDetoResult result, ToolNode toolNode)
        {
            // Nothing is drawn until SetDetoResult has stored a result; DetoPassed stays null for
            // items not tested since the last rebuild.
            if (result.DetoPassed != null)
            {
                // On plug icons the mark is drawn 16 pixels further right; for example, the cross
                // on a plug runs from x 21 to 37 instead of 5 to 21.
                int offset = ToolString.IsPlug(toolNode) ? 16 : 0;
                // For V3 and V3b guns, a failed test whose resistance IsSuspectedDetoOpen flags
                // gets the open mark instead of the cross. V3a uses its own check, and every other
                // tool shows only a pass mark or a cross.
                if (toolNode is GunV3Node || toolNode is GunV3bNode)
                {
                    if(result.DetoPassed.Value)                                          { this.DrawPassMark(image, offset); }
                    else if (GunV3Node.IsSuspectedDetoOpen(result.DetoOhms))              { this.DrawOpenMark(image, offset); }
                    else                                                                  { this.DrawCross(image, offset); }
                }

                else if (toolNode is GunV3aNode)
                {
                    if (result.DetoPassed.Value)                                          { this.DrawPassMark(image, offset); }
                    else if (GunV3aNode.IsSuspectedDetoOpen(result.DetoOhms))            { this.DrawOpenMark(image, offset); }
                    else                                                                  { this.DrawCross(image, offset); }
                }

                else
                {
                    if (result.DetoPassed.Value)                                          { this.DrawPassMark(image, offset); }
                    else                                                                  { this.DrawCross(image, offset); }
                }
            }
        }

        private void DrawCross(Image image, int offset)
        {
            using (Graphics g = Graphics.FromImage(image))
            {
                using (Pen pen = new Pen(Color.Red, 2))
                {
                    // Two 2-pixel red diagonals across the 16 by 16 square from (5, 11) to (21,
                    // 27).
                    g.DrawLine(pen, new Point(5 + offset, 11), new Point(21 + offset, 27));
                    g.DrawLine(pen, new Point(5 + offset, 27), new Point(21 + offset, 11));
                }
            }
        }

        private void DrawPassMark(Image image, int offset)
        {
            using (Graphics g = Graphics.FromImage(image))
            {
                using (Brush brush = new SolidBrush(Color.Lime))
                {
                    // A filled lime ellipse 11 wide and 5 high whose bounds start at (7, 17).
                    g.FillEllipse(brush, 7 + offset, 17, 11, 5);
                }
            }
        }

        private void DrawOpenMark(Image image, int offset)
        {
            using (Graphics g = Graphics.FromImage(image))
            {
                using (Pen pen = new Pen(Color.Red))
                {
                    // A 1-pixel red ellipse outline 17 wide and 11 high whose bounds start at (4,
                    // 14).
                    g.DrawEllipse(pen, 4 + offset, 14, 17, 11);
                }
            }
        }


        /// <summary>
        /// For guns, IsFired overrides both skipped and state before the plug or release offset is
        /// added. ERT icons are used only when IsERTChecked is set; otherwise a motorized release
        /// tool gets the plain state or skipped index.
        /// </summary>
        private Image GetStateIcon(ToolNode toolNode)
        {
            // 6 = gunskp.bmp
            int imageIndex = toolNode.IsSkipped ? 6 : (int)toolNode.NodeState;

            if (toolNode is GunNode)
            {
                var gunNode = toolNode as GunNode;
                // 1 = gunsht.bmp
                if (gunNode.IsFired) imageIndex = 1;
                // Only plugs make the plug picture visible, and UpdateControls hides it again. A
                // fired plug gets 1 + 10 = 11 (plugsht.bmp).
                if (ToolString.IsPlug(gunNode)) { imageIndex += PlugIconOffset; this.pictureBoxPlug.Visible = true; }
                else if (ToolString.IsRelease(gunNode)) { imageIndex += ReleaseIconOffset; }
            }

            else if (toolNode is MotorizedReleaseToolNode && this.IsERTChecked)
            {
                MotorizedReleaseToolNode mrtNode = toolNode as MotorizedReleaseToolNode;

                // Unknown and invalid get the fixed icons 28 and 29 only when not skipped. A
                // skipped unknown or invalid tool falls to the last branch, for example 6 + 39 =
                // 45 (ert_opened_skipped.bmp).
                if (mrtNode.ReleaseState == ERTState.UNKNOWN && !toolNode.IsSkipped) { imageIndex = 28; }

                else if (mrtNode.ReleaseState == ERTState.INVALID && !toolNode.IsSkipped) { imageIndex = 29; }

                else if (mrtNode.ReleaseState == ERTState.CLOSED) { imageIndex += ErtClosedIconOffset; }

                else { imageIndex += ErtOpenedIconOffset; }
            }

            // Images[index] returns a new bitmap that the caller owns; UpdateNodeAppearance
            // disposes the one it replaces.
            return this.imageList.Images[imageIndex];
        }

        private string GetToolTipText(int itemIndex)
        {
            var toolNode = ActiveString.Items[itemIndex];
            // The tooltip is built from blocks that each pass through AppendNewLines; the final
            // Trim removes whitespace left at the ends.
            string text = StringHelper.AppendNewLines(toolNode.Status, 2);
            // ShotDepth is held in inches and converted to the configured unit, and zero or
            // negative depths are left out. Under the 0.# pattern 1234.56 shows as 1234.6 and
            // 1234.0 as 1234.
            float shotDepth = Program.ControlFire.AppSettings.ConvertInchesToUnit(toolNode.ShotDepth);
            if (shotDepth > 0)
            {
                string shotDepthText = StringHelper.Format("{0} = {1:0.#} {2}", Strings2.Create_ShotDepth, shotDepth, Settings.DepthUnit);
                text += StringHelper.AppendNewLines(shotDepthText, 2);
            }

            if (itemIndex >= 0) // Makes sure the item is valid.
            {
                var info = nodeResults[itemIndex];
                
                // Detonator lines appear only after SetDetoResult; the voltage uses one decimal,
                // so 12.34 shows as 12.3 V.
                if (info.DetoPassed.HasValue)
                {
                    // Add detonator check data to text
                    text += StringHelper.AppendNewLines(StringHelper.Format("{0} {1}", info.DetoText, info.DetoError), 2);
                    // GVVb detonator check does not measure voltage, even for addressable switch. Anything measured would be incorrect
                    // due to default measurement cable resistance.
                    if (!(toolNode is GunV3aNode))
                        text += StringHelper.AppendNewLines(StringHelper.Format("{0}: {1:0.0} V", Strings2.Common_Voltage, info.Voltage), 2);
                }
            }

            // The hints depend on the owner's subscriptions. With a context menu handler, the
            // recon, power set and skip hints are added. Otherwise, with a double-click handler,
            // the plot hint is added when the text so far contains Fired or PlugSet in any case.
            if (NodeContextMenuOpening != null)
            {
                if (ToolString.IsPlugRecon(toolNode)) text += StringHelper.AppendNewLines(GetReconText(toolNode), 2);
                else if (ToolString.IsPowerSet(toolNode)) text += StringHelper.AppendNewLines(GetPowerSetText(toolNode), 2);
                // Plug items never get the skip hint.
                if (!ToolString.IsPlug(toolNode)) text += StringHelper.AppendNewLines(Strings2.GunControl_RightClickSwitchToSkip, 2);
            }
            else if(NodeDoubleClick != null && (StringHelper.ContainsNoCase(text, "Fired") || StringHelper.ContainsNoCase(text, "PlugSet")))
                text += StringHelper.AppendNewLines(Strings2.DoubleClickToShowMostRecentPlot, 2);

            text = text.Trim();
            return text;
        }

        /// <summary>
        /// Gets the manual shooting hint for a plug recon item that has no status yet.
        /// </summary>
        public static string GetReconText(ToolNode toolNode)
        {
            string text = "";
            // Returns an empty string once the item has a status, so the hint appears only before
            // the item reports one.
            if (String.IsNullOrEmpty(toolNode.Status)) text = ActiveString.IsReconMisfireDetected ? Strings2.GunPlot_ReconManualShootingAfterMisfire : Strings2.GunPlot_ReconManualShooting;
            return text;
        }

        /// <summary>
        /// Gets the power set hint for a power set item that has no status yet.
        /// </summary>
        public static string GetPowerSetText(ToolNode toolNode)
        {
            string text = "";
            // Without a valid solo power set configuration, the recon manual shooting hint is
            // reused.
            if (String.IsNullOrEmpty(toolNode.Status)) text = Settings.IsPSetSoloConfigurationValid ? Settings.PlugPowerSetInfo : Strings2.GunPlot_ReconManualShooting;
            return text;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Adds detonator test results and string resistance for posted toolstring indices.
        /// Updates the tooltip text also.
        /// </summary>
        /// <param name="itemIndex">Index of the tool string item.</param>
        /// <param name="detoPassed">Whether the detonator test passed.</param>
        /// <param name="detoOhms">Measured detonator resistance.</param>
        /// <param name="detoError">Error text of the test.</param>
        /// <param name="detoText">Result text of the test.</param>
        /// <param name="voltage">Measured voltage.</param>
        public void SetDetoResult(int itemIndex, bool detoPassed, short detoOhms, string detoError, string detoText, float voltage)
        {
            try
            {
                // Bounds are checked against nodeResults, which RebuildTree sized to the item
                // count; any exception is swallowed.
                if (itemIndex >= 0 && itemIndex < this.nodeResults.Count) 
                {
                    this.nodeResults[itemIndex].DetoPassed = detoPassed;
                    this.nodeResults[itemIndex].DetoOhms = detoOhms;
                    this.nodeResults[itemIndex].DetoError = detoError;
                    this.nodeResults[itemIndex].DetoText = detoText;
                    this.nodeResults[itemIndex].Voltage = voltage;
                    var treeNode = this.treeView.Nodes[itemIndex + 1];
                    // Only the tooltip changes here; the pass, open or cross mark appears on the
                    // next UpdateNode or RefreshAllNodes call for this item.
                    treeNode.ToolTipText = this.GetToolTipText(itemIndex);
                }
            }
            catch { }
        }

        /// <summary>
        /// Adds a line of tool or debug information to the tooltip of the specified tool string item.
        /// </summary>
        /// <param name="itemIndex">Index of the tool string item.</param>
        /// <param name="toolTip">Text to append.</param>
        public void AppendToolTip(int itemIndex, string toolTip)
        {
            try
            {
                if (ActiveString.IsIndexValid(itemIndex)) // valid
                {
                    var treeNode = this.treeView.Nodes[itemIndex + 1];
                    // The appended text lasts only until the tooltip is rebuilt by SetDetoResult,
                    // UpdateNode, RefreshAllNodes or RebuildTree.
                    treeNode.ToolTipText = treeNode.ToolTipText + "\n\n" + toolTip;
                }
            }
            catch { }
        }
        #endregion

        #region Event Handlers
        private void TreeView_DoubleClick(object sender, EventArgs e)
        {
            try
            {
                // The selected node may be the power header at index 0, and it is passed to the
                // owner like any tool node.
                RadTreeNode selectedNode = this.treeView.SelectedNode;
                if (selectedNode != null)
                {
                    RadTreeViewEventArgs args = new RadTreeViewEventArgs(selectedNode);
                    this.NodeDoubleClick?.Invoke(this, args);
                }
            }
            catch { }
        }

        private void TreeView_Click(object sender, EventArgs e)
        {
            try
            {
                // Uses the current selection, so a click that does not change the selection
                // reports the node that was already selected.
                RadTreeNode selectedNode = this.treeView.SelectedNode;
                if (selectedNode != null)
                {
                    RadTreeViewEventArgs args = new RadTreeViewEventArgs(selectedNode);
                    this.NodeClick?.Invoke(this, args);
                }
            }
            catch { }
        }

        private void TreeView_ContextMenuOpening(object sender, TreeViewContextMenuOpeningEventArgs e)
        {
            // Suppresses the default context menu; tool items are passed on to the owner.
            e.Cancel = true;
            // The owner gets the same args with Cancel already true, and only for tool items
            // (Index above 0); a right-click on the header, or with no subscriber, shows no menu.
            if(this.treeView.SelectedNode != null && this.treeView.SelectedNode.Index > 0 && this.NodeContextMenuOpening != null) this.NodeContextMenuOpening(this, e);
        }

        private void CheckBoxSpeed_ToggleStateChanged(object sender, StateChangedEventArgs args)
        {
            // Stores the choice directly in application settings; UpdateControls reads it back on
            // each refresh.
            Settings.IsSpeedCheckEnabled = this.checkBoxSpeed.Checked;
        }
        #endregion


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.treeView != null)
                {
                    // Handlers are removed and nodes cleared before components is disposed;
                    // components owns the image list and tooltip created with it.
                    this.treeView.Click -= this.TreeView_Click;
                    this.treeView.DoubleClick -= this.TreeView_DoubleClick;
                    this.treeView.ContextMenuOpening -= this.TreeView_ContextMenuOpening;
                    this.treeView.Nodes.Clear();
                }
                if (this.imageList != null) { this.imageList.Images.Clear(); }
                if (this.components != null) { this.components.Dispose(); }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolStringControl));
            this.groupBox = new Telerik.WinControls.UI.RadGroupBox();
            this.checkBoxSpeed = new Telerik.WinControls.UI.RadCheckBox();
            this.labelRIHValue = new Telerik.WinControls.UI.RadLabel();
            this.labelNameValue = new Telerik.WinControls.UI.RadLabel();
            this.pictureBoxPlug = new System.Windows.Forms.PictureBox();
            this.treeView = new Telerik.WinControls.UI.RadTreeView();
            this.labelRIH = new Telerik.WinControls.UI.RadLabel();
            this.labelName = new Telerik.WinControls.UI.RadLabel();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSpeed)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIHValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelNameValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPlug)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIH)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox
            // 
            resources.ApplyResources(this.groupBox, "groupBox");
            this.groupBox.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.groupBox.Controls.Add(this.checkBoxSpeed);
            this.groupBox.Controls.Add(this.labelRIHValue);
            this.groupBox.Controls.Add(this.labelNameValue);
            this.groupBox.Controls.Add(this.pictureBoxPlug);
            this.groupBox.Controls.Add(this.treeView);
            this.groupBox.Controls.Add(this.labelRIH);
            this.groupBox.Controls.Add(this.labelName);
            this.groupBox.Name = "groupBox";
            this.groupBox.ThemeName = "ControlDefault";
            this.toolTip.SetToolTip(this.groupBox, resources.GetString("groupBox.ToolTip"));
            // 
            // checkBoxSpeed
            // 
            resources.ApplyResources(this.checkBoxSpeed, "checkBoxSpeed");
            this.checkBoxSpeed.Name = "checkBoxSpeed";
            this.checkBoxSpeed.ThemeName = "Office2010Blue";
            this.toolTip.SetToolTip(this.checkBoxSpeed, resources.GetString("checkBoxSpeed.ToolTip"));
            this.checkBoxSpeed.ToggleStateChanged += new Telerik.WinControls.UI.StateChangedEventHandler(this.CheckBoxSpeed_ToggleStateChanged);
            // 
            // labelRIHValue
            // 
            resources.ApplyResources(this.labelRIHValue, "labelRIHValue");
            this.labelRIHValue.Name = "labelRIHValue";
            this.labelRIHValue.RootElement.MaxSize = new System.Drawing.Size(64, 0);
            this.toolTip.SetToolTip(this.labelRIHValue, resources.GetString("labelRIHValue.ToolTip"));
            // 
            // labelNameValue
            // 
            resources.ApplyResources(this.labelNameValue, "labelNameValue");
            this.labelNameValue.Name = "labelNameValue";
            this.labelNameValue.RootElement.MaxSize = new System.Drawing.Size(226, 0);
            this.toolTip.SetToolTip(this.labelNameValue, resources.GetString("labelNameValue.ToolTip"));
            // 
            // pictureBoxPlug
            // 
            resources.ApplyResources(this.pictureBoxPlug, "pictureBoxPlug");
            this.pictureBoxPlug.Image = ImageResources.plugicon;
            this.pictureBoxPlug.Name = "pictureBoxPlug";
            this.pictureBoxPlug.TabStop = false;
            this.toolTip.SetToolTip(this.pictureBoxPlug, resources.GetString("pictureBoxPlug.ToolTip"));
            // 
            // treeView
            // 
            resources.ApplyResources(this.treeView, "treeView");
            this.treeView.AllowDefaultContextMenu = true;
            this.treeView.BackColor = System.Drawing.SystemColors.Control;
            this.treeView.Cursor = System.Windows.Forms.Cursors.Default;
            this.treeView.ForeColor = System.Drawing.Color.Black;
            this.treeView.ItemHeight = 42;
            this.treeView.LineStyle = Telerik.WinControls.UI.TreeLineStyle.Solid;
            this.treeView.Name = "treeView";
            this.treeView.ShowLines = true;
            this.treeView.ShowNodeToolTips = true;
            this.treeView.SpacingBetweenNodes = -2;
            this.treeView.ThemeName = "Office2010Blue";
            this.toolTip.SetToolTip(this.treeView, resources.GetString("treeView.ToolTip"));
            this.treeView.ContextMenuOpening += new Telerik.WinControls.UI.TreeViewContextMenuOpeningEventHandler(this.TreeView_ContextMenuOpening);
            this.treeView.Click += new System.EventHandler(this.TreeView_Click);
            this.treeView.DoubleClick += new System.EventHandler(this.TreeView_DoubleClick);
            // 
            // labelRIH
            // 
            resources.ApplyResources(this.labelRIH, "labelRIH");
            this.labelRIH.Name = "labelRIH";
            this.toolTip.SetToolTip(this.labelRIH, resources.GetString("labelRIH.ToolTip"));
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            this.toolTip.SetToolTip(this.labelName, resources.GetString("labelName.ToolTip"));
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "pwroff.bmp");
            this.imageList.Images.SetKeyName(1, "gunsht.bmp");
            this.imageList.Images.SetKeyName(2, "gunrun.bmp");
            this.imageList.Images.SetKeyName(3, "gunhib.bmp");
            this.imageList.Images.SetKeyName(4, "gunarm.bmp");
            this.imageList.Images.SetKeyName(5, "gunfire.bmp");
            this.imageList.Images.SetKeyName(6, "gunskp.bmp");
            this.imageList.Images.SetKeyName(7, "pwron.bmp");
            this.imageList.Images.SetKeyName(8, "gunok.bmp");
            this.imageList.Images.SetKeyName(9, "wlccl.bmp");
            this.imageList.Images.SetKeyName(10, "plugoff.bmp");
            this.imageList.Images.SetKeyName(11, "plugsht.bmp");
            this.imageList.Images.SetKeyName(12, "plugrun.bmp");
            this.imageList.Images.SetKeyName(13, "plughib.bmp");
            this.imageList.Images.SetKeyName(14, "plugarm.bmp");
            this.imageList.Images.SetKeyName(15, "plugfire.bmp");
            this.imageList.Images.SetKeyName(16, "plugskp.bmp");
            this.imageList.Images.SetKeyName(17, "plugon.bmp");
            this.imageList.Images.SetKeyName(18, "plugok.bmp");
            this.imageList.Images.SetKeyName(19, "releaseballisticoff.bmp");
            this.imageList.Images.SetKeyName(20, "releaseballisticsht.bmp");
            this.imageList.Images.SetKeyName(21, "releaseballisticrun.bmp");
            this.imageList.Images.SetKeyName(22, "releaseballistichib.bmp");
            this.imageList.Images.SetKeyName(23, "releaseballisticarm.bmp");
            this.imageList.Images.SetKeyName(24, "releaseballisticfire.bmp");
            this.imageList.Images.SetKeyName(25, "releaseballisticskp.bmp");
            this.imageList.Images.SetKeyName(26, "releaseballisticon.bmp");
            this.imageList.Images.SetKeyName(27, "releaseballisticok.bmp");
            this.imageList.Images.SetKeyName(28, "ert_unknown.bmp");
            this.imageList.Images.SetKeyName(29, "ert_invalid.bmp");
            this.imageList.Images.SetKeyName(30, "ert_closed_off.bmp");
            this.imageList.Images.SetKeyName(31, "ert_closed_shot.bmp");
            this.imageList.Images.SetKeyName(32, "ert_closed_run.bmp");
            this.imageList.Images.SetKeyName(33, "ert_closed_hib.bmp");
            this.imageList.Images.SetKeyName(34, "ert_closed_arm.bmp");
            this.imageList.Images.SetKeyName(35, "ert_closed_fire.bmp");
            this.imageList.Images.SetKeyName(36, "ert_closed_skipped.bmp");
            this.imageList.Images.SetKeyName(37, "ert_closed_on.bmp");
            this.imageList.Images.SetKeyName(38, "ert_closed_ok.bmp");
            this.imageList.Images.SetKeyName(39, "ert_opened_off.bmp");
            this.imageList.Images.SetKeyName(40, "ert_opened_shot.bmp");
            this.imageList.Images.SetKeyName(41, "ert_opened_run.bmp");
            this.imageList.Images.SetKeyName(42, "ert_opened_hib.bmp");
            this.imageList.Images.SetKeyName(43, "ert_opened_arm.bmp");
            this.imageList.Images.SetKeyName(44, "ert_opened_fire.bmp");
            this.imageList.Images.SetKeyName(45, "ert_opened_skipped.bmp");
            this.imageList.Images.SetKeyName(46, "ert_opened_on.bmp");
            this.imageList.Images.SetKeyName(47, "ert_opened_ok.bmp");
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 20000;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // ToolStringControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox);
            this.Name = "ControlToolString";
            this.toolTip.SetToolTip(this, resources.GetString("$this.ToolTip"));
            this.Load += new System.EventHandler(this.ToolStringControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupBox)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkBoxSpeed)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIHValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelNameValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxPlug)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.treeView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelRIH)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.labelName)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
