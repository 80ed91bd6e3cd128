// Stands in for the simple controls of Telerik UI for WinForms (Telerik.WinControls.UI): each is the matching Windows
// Forms control with the Telerik members the program uses; ThemeName and RootElement are plain values.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI
{
    /// <summary>
    /// Windows Forms versions of Telerik's simple controls. The toggle buttons send every state
    /// change through a cancelable changing event. The drop-down list relays the events of a
    /// ComboBox it hosts. The progress bar paints its two values and its text itself.
    /// </summary>
    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);
    public delegate void StateChangingEventHandler(object sender, StateChangingEventArgs args);

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState state) { ToggleState = state; }
        public ToggleState ToggleState { get; }
    }

    public class StateChangingEventArgs : CancelEventArgs
    {
        public StateChangingEventArgs(ToggleState oldValue, ToggleState newValue) { OldValue = oldValue; NewValue = newValue; }
        public ToggleState OldValue { get; }
        public ToggleState NewValue { get; }
    }

    public enum HeaderAlignment { Left, Center, Right }
    public enum SizingMode { None, RightBottom, UpDown, UpDownAndRightBottom }

    public class RadForm : Form, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadButton : Button, ISupportInitialize
    {
        public RadButton() { ButtonElement = new RadButtonElement(this); }
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadButtonElement ButtonElement { get; }
        /// <summary>
        /// TextWrap is only stored and never changes how the text is laid out, whereas in Telerik
        /// it makes the button wrap long text.
        /// </summary>
        public bool TextWrap { get; set; }
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        /// <summary>
        /// Every index returns the button element here, whereas Telerik's GetChildAt returns the
        /// root element's child at that index.
        /// </summary>
        public RadElement GetChildAt(int index) => ButtonElement;
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadLabel : Label, ISupportInitialize
    {
        public RadLabel() { AutoSize = true; }
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public bool TextWrap { get; set; }
        public ContentAlignment TextAlignment { get => TextAlign; set => TextAlign = value; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadGroupBox : GroupBox, ISupportInitialize
    {
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public string HeaderText { get => Text; set => Text = value; }
        /// <summary>
        /// HeaderAlignment is only stored and the group box still draws its header where Windows
        /// Forms puts it, whereas in Telerik it places the header text left, centre or right.
        /// </summary>
        public HeaderAlignment HeaderAlignment { get; set; }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A check box whose state is a ToggleState. Every change, by click or by code, raises the
    /// cancelable ToggleStateChanging, then ToggleStateChanged; ReadOnly ignores clicks.</summary>
    public class RadToggleButton : CheckBox, ISupportInitialize
    {
        ToggleState state;
        public RadToggleButton() { AutoCheck = false; ButtonElement = new RadButtonElement(this); }
        public event StateChangingEventHandler ToggleStateChanging;
        public event StateChangedEventHandler ToggleStateChanged;
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadButtonElement ButtonElement { get; }
        public bool ReadOnly { get; set; }
        public bool IsChecked { get => state == ToggleState.On; set => ToggleState = value ? ToggleState.On : ToggleState.Off; }

        public ToggleState ToggleState
        {
            get => state;
            set
            {
                if (value == state) return;
                var changing = new StateChangingEventArgs(state, value);
                ToggleStateChanging?.Invoke(this, changing);
                if (changing.Cancel) { CheckState = ToCheckState(state); return; }
                state = value;
                CheckState = ToCheckState(value);
                OnToggled();
                ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(value));
            }
        }

        static CheckState ToCheckState(ToggleState s) => s == ToggleState.On ? CheckState.Checked : s == ToggleState.Off ? CheckState.Unchecked : CheckState.Indeterminate;

        protected virtual void OnToggled() { }

        protected override void OnCheckStateChanged(EventArgs e)
        {
            base.OnCheckStateChanged(e);
            var s = CheckState == CheckState.Checked ? ToggleState.On : CheckState == CheckState.Unchecked ? ToggleState.Off : ToggleState.Indeterminate;
            if (s != state) ToggleState = s;
        }

        // Mono's Checked setter raises CheckedChanged alone.
        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            if (CheckState != CheckState.Indeterminate && Checked != IsChecked) IsChecked = Checked;
        }

        protected override void OnClick(EventArgs e)
        {
            if (!ReadOnly) Toggle();
            base.OnClick(e);
        }

        protected virtual void Toggle() => IsChecked = !IsChecked;
        public void BeginInit() { }
        public void EndInit() { }
    }

    public class RadCheckBox : RadToggleButton { }

    /// <summary>A radio button: turning one on turns its sibling radio buttons off first; a click on one that is on does nothing.</summary>
    public class RadRadioButton : RadToggleButton
    {
        protected override void Toggle() { if (!IsChecked) IsChecked = true; }

        protected override void OnToggled()
        {
            if (!IsChecked || Parent == null) return;
            foreach (Control c in Parent.Controls)
                if (c is RadRadioButton r && r != this) r.IsChecked = false;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(BackColor);
            int y = (Height - 13) / 2;
            ControlPaint.DrawRadioButton(e.Graphics, 0, y, 13, 13, IsChecked ? ButtonState.Checked : ButtonState.Normal);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(17, 0, Width - 17, Height), Enabled ? ForeColor : SystemColors.GrayText, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
        }
    }

    /// <summary>An on/off switch drawn as a toggle button showing OnText or OffText; ValueChanged only on a real change.</summary>
    public class RadToggleSwitch : CheckBox, ISupportInitialize
    {
        string onText = "ON", offText = "OFF";
        public RadToggleSwitch() { Appearance = Appearance.Button; TextAlign = ContentAlignment.MiddleCenter; Text = offText; }
        public event EventHandler ValueChanged;
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        /// <summary>
        /// ThumbTickness is only stored and the switch is drawn as a plain toggle button, whereas
        /// in Telerik it sets how thick the thumb is drawn.
        /// </summary>
        public int ThumbTickness { get; set; }
        public bool Value { get => Checked; set => Checked = value; }
        public string OnText { get => onText; set { onText = value; Text = Checked ? onText : offText; } }
        public string OffText { get => offText; set { offText = value; Text = Checked ? onText : offText; } }

        protected override void OnCheckedChanged(EventArgs e)
        {
            Text = Checked ? onText : offText;
            base.OnCheckedChanged(e);
            ValueChanged?.Invoke(this, e);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>A progress bar with a second (background) value and its text drawn over it.</summary>
    public class RadProgressBar : Control, ISupportInitialize
    {
        int value1, value2, maximum = 100;
        public RadProgressBar() { SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true); }
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public int Minimum { get; set; }
        public int Maximum { get => maximum; set { maximum = value; Invalidate(); } }
        public int Value1 { get => value1; set { value1 = value; Invalidate(); } }
        public int Value2 { get => value2; set { value2 = value; Invalidate(); } }
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            ProgressPainter.Paint(e.Graphics, ClientRectangle, Minimum, maximum, value1, value2, Text, Font, ForeColor);
        }
        public void BeginInit() { }
        public void EndInit() { }
    }

    internal static class ProgressPainter
    {
        internal static void Paint(Graphics g, Rectangle r, int min, int max, int value1, int value2, string text, Font font, Color fore)
        {
            g.FillRectangle(SystemBrushes.Window, r);
            float span = Math.Max(1, max - min);
            if (value2 > min) g.FillRectangle(Brushes.LightSteelBlue, r.X, r.Y, r.Width * Math.Min(1, (value2 - min) / span), r.Height);
            if (value1 > min) g.FillRectangle(Brushes.SteelBlue, r.X, r.Y, r.Width * Math.Min(1, (value1 - min) / span), r.Height);
            g.DrawRectangle(SystemPens.ControlDark, r.X, r.Y, r.Width - 1, r.Height - 1);
            TextRenderer.DrawText(g, text, font, r, fore, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }

    public class RadListDataItem
    {
        public RadListDataItem() { }
        public RadListDataItem(string text) { Text = text; }
        public RadListDataItem(string text, object value) { Text = text; Value = value; }
        public string Text { get; set; }
        public object Value { get; set; }
        public override string ToString() => Text;
    }

    /// <summary>The items of a drop-down list, kept in step with its ComboBox.</summary>
    public class RadListDataItemCollection : Collection<RadListDataItem>
    {
        readonly ComboBox combo;
        internal RadListDataItemCollection(ComboBox combo) { this.combo = combo; }
        public void Add(string text) => Add(new RadListDataItem(text));
        protected override void InsertItem(int index, RadListDataItem item) { base.InsertItem(index, item); combo.Items.Insert(index, item); }
        protected override void RemoveItem(int index) { base.RemoveItem(index); combo.Items.RemoveAt(index); }
        protected override void SetItem(int index, RadListDataItem item) { base.SetItem(index, item); combo.Items[index] = item; }
        protected override void ClearItems() { base.ClearItems(); combo.Items.Clear(); }
    }

    /// <summary>A drop-down list: a Control hosting a ComboBox. SelectedIndexChanged carries the new position;
    /// PopupOpening is raised with the list's element as sender; a mouse press on the list raises Click.</summary>
    public class RadDropDownList : Control, ISupportInitialize
    {
        internal readonly ComboBox Combo = new ComboBox { Dock = DockStyle.Fill, DropDownStyle = ComboBoxStyle.DropDownList };
        readonly RadDropDownListElement element;

        public RadDropDownList()
        {
            Items = new RadListDataItemCollection(Combo);
            element = new RadDropDownListElement(this);
            Controls.Add(Combo);
            Combo.SelectedIndexChanged += (s, e) => SelectedIndexChanged?.Invoke(this, new PositionChangedEventArgs(Combo.SelectedIndex));
            Combo.DropDown += (s, e) => PopupOpening?.Invoke(element, new CancelEventArgs());
            Combo.MouseDown += (s, e) => OnClick(e);
            Combo.TextChanged += (s, e) => OnTextChanged(e);
        }

        public event PositionChangedEventHandler SelectedIndexChanged;
        public event CancelEventHandler PopupOpening;
        public string ThemeName { get; set; }
        public RootRadElement RootElement { get; } = new RootRadElement();
        public RadListDataItemCollection Items { get; }
        public object AutoCompleteDisplayMember { get; set; }
        public object AutoCompleteValueMember { get; set; }
        /// <summary>
        /// DropDownSizingMode is only stored and the drop-down cannot be resized, whereas in
        /// Telerik it adds a grip for resizing the popup in the chosen directions.
        /// </summary>
        public SizingMode DropDownSizingMode { get; set; }
        public int DefaultItemsCountInDropDown { get => Combo.MaxDropDownItems; set => Combo.MaxDropDownItems = Math.Max(1, value); }
        public RadDropDownStyle DropDownStyle
        {
            get => Combo.DropDownStyle == ComboBoxStyle.DropDownList ? RadDropDownStyle.DropDownList : RadDropDownStyle.DropDown;
            set => Combo.DropDownStyle = value == RadDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
        public int SelectedIndex { get => Combo.SelectedIndex; set => Combo.SelectedIndex = value; }
        public RadListDataItem SelectedItem { get => Combo.SelectedItem as RadListDataItem; set => Combo.SelectedItem = value; }
        public object SelectedValue => SelectedItem?.Value;

        // In a list without free text, setting the text selects the item of that text (none for an unknown text).
        public override string Text
        {
            get => Combo.Text;
            set
            {
                int i = Combo.FindStringExact(value ?? "");
                if (i >= 0 || Combo.DropDownStyle == ComboBoxStyle.DropDownList || string.IsNullOrEmpty(value)) Combo.SelectedIndex = i;
                if (Combo.DropDownStyle != ComboBoxStyle.DropDownList) Combo.Text = value;
            }
        }

        public override Font Font { get => base.Font; set { base.Font = value; Combo.Font = value; } }
        protected override Size DefaultSize => new Size(125, 24);
        public RadElement GetChildAt(int index) => element;
        public void ShowDropDown() { if (Combo.Visible && Combo.FindForm()?.Visible == true) Combo.DroppedDown = true; } // a list not yet on screen opens no drop-down
        public void BeginInit() { }
        public void EndInit() { }
    }

    /// <summary>The element of a drop-down list: its items, font, sizes and popup width.</summary>
    public class RadDropDownListElement : VisualElement
    {
        internal readonly RadDropDownList List;
        internal RadDropDownListElement(RadDropDownList list) { List = list; Owner = list.Combo; }
        internal RadDropDownListElement() { }
        public RadListDataItemCollection Items => List.Items;
        public RadDropDownStyle DropDownStyle { get => List.DropDownStyle; set => List.DropDownStyle = value; }
        public int ItemHeight => List.Combo.ItemHeight;
        public int DropDownHeight => List.Combo.DropDownHeight;
        public ListElementPart ListElement { get; } = new ListElementPart();
        public PopupPart Popup => new PopupPart(List.Combo);
        public EditablePart EditableElement { get; } = new EditablePart();

        public class ListElementPart { public ScrollBarPart VScrollBar { get; } = new ScrollBarPart(); }
        public class ScrollBarPart { public Size Size => new Size(SystemInformation.VerticalScrollBarWidth, 0); }
        public class PopupPart
        {
            readonly ComboBox combo;
            internal PopupPart(ComboBox combo) { this.combo = combo; }
            public int Width { get => combo.DropDownWidth; set => combo.DropDownWidth = value; }
        }
        public class EditablePart
        {
            public ContentAlignment TextAlignment { get; set; }
            public TextBoxPart TextBox { get; } = new TextBoxPart();
        }
        public class TextBoxPart { public HorizontalAlignment TextAlign { get; set; } }
    }
}
