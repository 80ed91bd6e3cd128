// Stands in for the strip and menu items of Telerik UI for WinForms (status strip, menus, context menu, split button,
// application menu): each item is a Windows Forms ToolStripItem held by a RadItem, each bar a ToolStrip.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.Primitives;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Every bar and menu here is a real Windows Forms strip: a RadItemOwnerCollection copies each
    /// insert, removal and clear onto the strip's own item collection, and the split button and
    /// application menu each fill themselves with a one-item ToolStrip.
    /// </summary>
    public enum RadDirection { Left, Right, Up, Down }

    public class LightVisualElement : RadItem
    {
        protected LightVisualElement(ToolStripItem item) : base(item) { }
        /// <summary>
        /// These flags are only stored; Telerik's element draws the border and the horizontal line
        /// when they are set.
        /// </summary>
        public bool ShowHorizontalLine { get; set; }
        public bool ShowBorder { get; set; }
        public ContentAlignment ImageAlignment { get => Item?.ImageAlign ?? default; set { if (Item != null) Item.ImageAlign = value; } }
        public ContentAlignment TextAlignment { get => Item?.TextAlign ?? default; set { if (Item != null) Item.TextAlign = value; } }
    }

    public class RadLabelElement : LightVisualElement
    {
        public RadLabelElement() : base(new ToolStripStatusLabel()) { }
    }

    /// <summary>A button of a strip; also the element behind a button control or a menu button item, whose
    /// text, tool tip and image it hands on to them.</summary>
    public class RadButtonElement : LightVisualElement
    {
        public RadButtonElement() : this(new ToolStripButton()) { }
        internal RadButtonElement(ToolStripItem shared) : base(shared) { ButtonFillElement = new FillPrimitive { Item = shared }; }
        internal RadButtonElement(Control owner) : base(null) { Owner = owner; ButtonFillElement = new FillPrimitive { Owner = owner }; }
        public FillPrimitive ButtonFillElement { get; }
        /// <summary>
        /// These button properties are only stored and change nothing on screen, unlike Telerik,
        /// which lays out and draws the button by them.
        /// </summary>
        public ContentAlignment Alignment { get; set; }
        public bool FlipText { get; set; }
        public int ImageIndex { get; set; }
        public string ImageKey { get; set; }
        public bool MeasureTrailingSpaces { get; set; }
        public Orientation TextOrientation { get; set; }
        public RadAutoSizeMode AutoSizeMode { get; set; }
    }

    public class RadImageButtonElement : RadButtonElement { }

    public class CommandBarSeparator : RadItem
    {
        public CommandBarSeparator() : base(new ToolStripSeparator()) { }
    }

    /// <summary>A progress bar in a status strip: Value1 and Value2 (0 to 100) and its text drawn over it.</summary>
    public class RadProgressBarElement : LightVisualElement
    {
        public RadProgressBarElement() : base(new ProgressStripItem()) { }
        ProgressStripItem Bar => (ProgressStripItem)Item;
        public int Value1 { get => Bar.Value1; set { Bar.Value1 = value; Bar.Invalidate(); } }
        public int Value2 { get => Bar.Value2; set { Bar.Value2 = value; Bar.Invalidate(); } }
        public int Minimum { get => Bar.Minimum; set => Bar.Minimum = value; }
        public int Maximum { get => Bar.Maximum; set => Bar.Maximum = value; }
        /// <summary>
        /// The separator and indicator settings are only stored; the painter draws none of them,
        /// while Telerik's progress bar does.
        /// </summary>
        public Color SeparatorColor1 { get; set; }
        public Color SeparatorColor2 { get; set; }
        public Color SeparatorColor3 { get; set; }
        public Color SeparatorColor4 { get; set; }
        public int SeparatorGradientAngle { get; set; }
        public float SeparatorGradientPercentage1 { get; set; }
        public float SeparatorGradientPercentage2 { get; set; }
        public int SeparatorNumberOfColors { get; set; }
        public bool ShowProgressIndicators { get; set; }
        public int StepWidth { get; set; }
        public int SweepAngle { get; set; }

        class ProgressStripItem : ToolStripStatusLabel
        {
            internal int Value1, Value2, Minimum, Maximum = 100;
            protected override void OnPaint(PaintEventArgs e) =>
                ProgressPainter.Paint(e.Graphics, new Rectangle(Point.Empty, Size), Minimum, Maximum, Value1, Value2, Text, Font, ForeColor);
        }
    }

    /// <summary>A menu item; with CheckOnClick a click toggles it, and every change of its check raises ToggleStateChanged.</summary>
    public class RadMenuItem : RadItem
    {
        public RadMenuItem() : base(new ToolStripMenuItem())
        {
            Menu.CheckedChanged += (s, e) => ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
        }
        public RadMenuItem(string text) : this() { Text = text; }
        ToolStripMenuItem Menu => (ToolStripMenuItem)Item;
        public event StateChangedEventHandler ToggleStateChanged;
        public bool CheckOnClick { get => Menu.CheckOnClick; set => Menu.CheckOnClick = value; }
        public bool IsChecked { get => Menu.Checked; set => Menu.Checked = value; }
        public ToggleState ToggleState { get => Menu.Checked ? ToggleState.On : ToggleState.Off; set => Menu.Checked = value == ToggleState.On; }
        public RadDirection PopupDirection { get; set; }
        /// <summary>
        /// Each read wraps the drop-down items in a fresh, empty collection: items added through it
        /// reach the menu, but it never lists them, unlike Telerik, whose Items holds the children.
        /// </summary>
        public RadItemOwnerCollection Items => new RadItemOwnerCollection(Menu.DropDownItems);
    }

    public class RadMenuButtonItem : RadItem
    {
        public RadMenuButtonItem() : base(new ToolStripMenuItem()) { ButtonElement = new RadButtonElement(Item); }
        public RadButtonElement ButtonElement { get; }
        public DisplayStyle DisplayStyle { get => (DisplayStyle)(int)Item.DisplayStyle; set => Item.DisplayStyle = (ToolStripItemDisplayStyle)(int)value; }
        /// <summary>
        /// Gives ButtonElement for any index, whereas Telerik returns the child at that index.
        /// </summary>
        public RadElement GetChildAt(int index) => ButtonElement;
    }

    public class RadMenuSeparatorItem : RadItem
    {
        public RadMenuSeparatorItem() : base(new ToolStripSeparator()) { }
    }

    /// <summary>The items of a bar or menu, kept in step with its ToolStripItemCollection.</summary>
    public class RadItemOwnerCollection : Collection<RadItem>
    {
        readonly ToolStripItemCollection strip;
        internal RadItemOwnerCollection(ToolStripItemCollection strip) { this.strip = strip; }
        public void AddRange(params RadItem[] items) { foreach (var i in items) Add(i); }
        protected override void InsertItem(int index, RadItem item) { base.InsertItem(index, item); strip.Insert(Math.Min(index, strip.Count), item.StripItem); }
        protected override void RemoveItem(int index) { strip.Remove(this[index].StripItem); base.RemoveItem(index); }
        protected override void ClearItems() { foreach (var i in this) strip.Remove(i.StripItem); base.ClearItems(); }
    }

    public class RadStatusStrip : StatusStrip, ISupportInitialize
    {
        public RadStatusStrip() { Items = new RadItemOwnerCollection(base.Items); }
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public new RadItemOwnerCollection Items { get; }
        public void SetSpring(RadItem item, bool spring) { if (item.StripItem is ToolStripStatusLabel l) l.Spring = spring; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadContextMenu : Component
    {
        internal readonly ContextMenuStrip DropDown = new ContextMenuStrip();
        public RadContextMenu() { Items = new RadItemOwnerCollection(DropDown.Items); }
        public RadContextMenu(IContainer container) : this() { container?.Add(this); }
        public string ThemeName { get; set; }
        public RadItemOwnerCollection Items { get; }
        public void Show(int x, int y) => DropDown.Show(x, y);
        public void Show(Control control, Point location) => DropDown.Show(control, location);
        protected override void Dispose(bool disposing) { if (disposing) DropDown.Dispose(); base.Dispose(disposing); }
    }

    /// <summary>A split button: a one-button ToolStrip whose button part performs DefaultItem (or Click) and whose arrow shows Items.</summary>
    public class RadSplitButton : Control, ISupportInitialize
    {
        readonly ToolStripSplitButton split = new ToolStripSplitButton { AutoSize = false };
        readonly ToolStrip bar = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, AutoSize = false, Padding = Padding.Empty, RenderMode = ToolStripRenderMode.System };

        public RadSplitButton()
        {
            Items = new RadItemOwnerCollection(split.DropDownItems);
            DropDownButtonElement = new RadButtonElement(split);
            bar.Items.Add(split);
            Controls.Add(bar);
            split.ButtonClick += (s, e) => { if (DefaultItem != null) DefaultItem.PerformClick(); else OnClick(e); };
            bar.SizeChanged += (s, e) => split.Size = new Size(bar.ClientSize.Width - 2, bar.ClientSize.Height - 2);
        }

        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadItemOwnerCollection Items { get; }
        public RadButtonElement DropDownButtonElement { get; }
        public RadMenuButtonItem DefaultItem { get; set; }
        public DisplayStyle DisplayStyle { get => (DisplayStyle)(int)split.DisplayStyle; set => split.DisplayStyle = (ToolStripItemDisplayStyle)(int)value; }
        public ContentAlignment ImageAlignment { get => split.ImageAlign; set => split.ImageAlign = value; }
        public Image Image { get => split.Image; set => split.Image = value; }
        public override string Text { get => split.Text; set { split.Text = value; base.Text = value; } }
        public override Font Font { get => base.Font; set { base.Font = value; split.Font = value; } }
        public void ShowDropDown() => split.ShowDropDown();
        public void HideDropDown() => split.HideDropDown();
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The application menu: a drop-down button (image) whose menu holds Items, then a separator and ButtonItems.</summary>
    public class RadApplicationMenu : Control, ISupportInitialize
    {
        readonly ToolStripDropDownButton button = new ToolStripDropDownButton { DisplayStyle = ToolStripItemDisplayStyle.Image, ShowDropDownArrow = false };
        readonly ToolStrip bar = new ToolStrip { Dock = DockStyle.Fill, GripStyle = ToolStripGripStyle.Hidden, RenderMode = ToolStripRenderMode.System };
        readonly ToolStripSeparator buttonSeparator = new ToolStripSeparator { Visible = false };

        public RadApplicationMenu()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            button.DropDownItems.Add(buttonSeparator);
            Items = new RadItemOwnerCollection(button.DropDownItems);
            bar.Items.Add(button);
            Controls.Add(bar);
            button.DropDownOpening += (s, e) => DropDownOpening?.Invoke(this, e);
        }

        public event EventHandler DropDownOpening;
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadItemOwnerCollection Items { get; }
        /// <summary>
        /// Each read builds a throwaway collection whose inserts only append to the drop-down and
        /// show the separator, so it never lists, removes or clears them, unlike Telerik's right
        /// column of items; RightColumnWidth is only stored.
        /// </summary>
        public RadItemOwnerCollection ButtonItems => new ButtonItemCollection(this);
        public int RightColumnWidth { get; set; }
        public DisplayStyle DisplayStyle { get => (DisplayStyle)(int)button.DisplayStyle; set => button.DisplayStyle = (ToolStripItemDisplayStyle)(int)value; }
        public Image Image { get => button.Image; set => button.Image = value; }
        public override string Text { get => button.Text; set { button.Text = value; base.Text = value; } }
        public void BeginInit() { }
        public void EndInit() { }

        class ButtonItemCollection : RadItemOwnerCollection
        {
            readonly RadApplicationMenu menu;
            internal ButtonItemCollection(RadApplicationMenu menu) : base(new ToolStripItemCollection(menu.bar, new ToolStripItem[0])) { this.menu = menu; }
            protected override void InsertItem(int index, RadItem item) { menu.buttonSeparator.Visible = true; menu.button.DropDownItems.Add(item.StripItem); }
        }
    }
}
