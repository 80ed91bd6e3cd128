// Stands in for the core of Telerik UI for WinForms (Telerik.WinControls): elements, items, enums, themes and the
// namespaces the program imports. Items wrap a Windows Forms ToolStripItem; theme and styling members are plain values.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;
using Telerik.WinControls.UI;

namespace Telerik.WinControls
{
    /// <summary>
    /// Enums, element base classes and event types that mirror Telerik's core. An element tied to a
    /// control or a ToolStripItem writes its settings through to it, and EnumBinder turns an enum
    /// into description and value pairs for a combo column.
    /// </summary>
    public enum ElementVisibility { Visible, Hidden, Collapsed }
    public enum RadDropDownStyle { DropDown, DropDownList }
    public enum RadAutoSizeMode { Auto, FitToAvailableSize, WrapAroundChildren }
    public enum RadFitToSizeMode { FitToParentBounds, FitToParentContent, FitToParentPadding }
    public enum DisplayStyle { None, Text, Image, ImageAndText } // numbered as ToolStripItemDisplayStyle, which the items cast to

    /// <summary>Base of the element tree. Sizes and layout hints are kept; an element tied to a control or a
    /// strip item hands its text, tool tip, image and enabled state on to it.</summary>
    public class RadElement
    {
        internal Control Owner;
        internal ToolStripItem Item;
        Size minSize, maxSize;
        ElementVisibility visibility;
        public string Name { get; set; }
        public bool AutoSize { get; set; } = true;
        public Rectangle Bounds { get; set; }
        public Size MaxSize { get => maxSize; set { maxSize = value; ApplySize(); } }
        public Size MinSize { get => minSize; set { minSize = value; ApplySize(); } }
        public bool StretchHorizontally { get; set; }
        public bool StretchVertically { get; set; }
        public Padding Margin { get; set; }
        public Padding Padding { get; set; }
        public SizeF PositionOffset { get; set; }
        public float AngleTransform { get; set; }
        public bool RightToLeft { get; set; }
        public TextRenderingHint TextRenderingHint { get; set; }
        public TextRenderingHint DisabledTextRenderingHint { get; set; }
        public string AccessibleName { get => Item?.AccessibleName; set { if (Item != null) Item.AccessibleName = value; } }
        public string AccessibleDescription { get => Item?.AccessibleDescription; set { if (Item != null) Item.AccessibleDescription = value; } }

        /// <summary>
        /// Hidden and Collapsed both hide the item or control here, whereas in Telerik a Hidden
        /// element keeps its layout space and only a Collapsed one gives it up.
        /// </summary>
        public ElementVisibility Visibility
        {
            get => visibility;
            set { visibility = value; if (Item != null) Item.Visible = value == ElementVisibility.Visible; else if (Owner != null) Owner.Visible = value == ElementVisibility.Visible; }
        }

        public string Text
        {
            get => Item != null ? Item.Text : Owner?.Text;
            set { if (Item != null) Item.Text = value; else if (Owner != null) Owner.Text = value; }
        }

        public string ToolTipText
        {
            get => Item != null ? Item.ToolTipText : Owner == null ? null : RadTips.Tips.GetToolTip(Owner);
            set { if (Item != null) Item.ToolTipText = value; else if (Owner != null) RadTips.Tips.SetToolTip(Owner, value); }
        }

        public bool Enabled
        {
            get => Item != null ? Item.Enabled : Owner?.Enabled ?? true;
            set { if (Item != null) Item.Enabled = value; else if (Owner != null) Owner.Enabled = value; }
        }

        public virtual Image Image
        {
            get => Item?.Image ?? (Owner as ButtonBase)?.Image;
            set { if (Item != null) Item.Image = value; else if (Owner is ButtonBase b) b.Image = value; }
        }

        // A fixed width given by MinSize (or MaxSize when both agree) is the item's width in the strip.
        void ApplySize()
        {
            if (Item == null || minSize.Width <= 0) return;
            Item.AutoSize = false;
            Item.Width = maxSize.Width > 0 ? Math.Min(maxSize.Width, minSize.Width) : minSize.Width;
            if (minSize.Height > 0) Item.Height = minSize.Height;
        }

    }

    public class VisualElement : RadElement
    {
        Font font; Color foreColor, backColor;
        public Font Font { get => Item?.Font ?? Owner?.Font ?? font; set { font = value; if (Item != null) Item.Font = value; else if (Owner != null) Owner.Font = value; } }
        public Color ForeColor { get => Item?.ForeColor ?? Owner?.ForeColor ?? foreColor; set { foreColor = value; if (Item != null) Item.ForeColor = value; else if (Owner != null) Owner.ForeColor = value; } }
        public Color BackColor { get => Item?.BackColor ?? Owner?.BackColor ?? backColor; set { backColor = value; if (Item != null) Item.BackColor = value; else if (Owner != null) Owner.BackColor = value; } }
    }

    /// <summary>An item of a strip or a menu: wraps one ToolStripItem and raises Click with itself as sender.</summary>
    public class RadItem : VisualElement
    {
        public event EventHandler Click;
        protected RadItem(ToolStripItem item)
        {
            Item = item;
            if (item != null) item.Click += (s, e) => Click?.Invoke(this, e);
        }
        internal ToolStripItem StripItem => Item;
        public bool TextWrap { get; set; }
        public bool VisibleInOverflowMenu { get; set; }
        public string KeyTip { get; set; }
        public void PerformClick() => Item.PerformClick();
    }

    /// <summary>The root element every control exposes; its settings are cosmetic.</summary>
    public class RootRadElement : RadElement
    {
        public bool ApplyShapeToControl { get; set; }
        public RadAutoSizeMode AutoSizeMode { get; set; }
        public RadFitToSizeMode FitToSizeMode { get; set; }
    }

    internal static class RadTips
    {
        internal static readonly ToolTip Tips = new ToolTip();
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState { Off, On, Indeterminate }
}

namespace Telerik.WinControls.Themes
{
    /// <summary>
    /// Creating this component loads nothing here, whereas Telerik's theme component makes the
    /// Office2010Blue theme available to ThemeName.
    /// </summary>
    public class Office2010BlueTheme : Component { }
}

namespace Telerik.WinControls.Data
{
    public class SortDescriptor
    {
        public string PropertyName { get; set; }
    }
}

namespace Telerik.WinControls.Primitives
{
    public class FillPrimitive : VisualElement { }
}

namespace Telerik.WinControls.UI.Localization { internal static class Namespace { } }
namespace Telerik.WinControls.UI.Docking { internal static class Namespace { } }

namespace Telerik.WinControls.UI.Data
{
    public delegate void PositionChangedEventHandler(object sender, PositionChangedEventArgs e);

    public class PositionChangedEventArgs : EventArgs
    {
        public PositionChangedEventArgs(int position) { Position = position; }
        public int Position { get; }
    }

    /// <summary>The values of an enum as (Description, Value) pairs for a combo column.</summary>
    public class EnumBinder : Component, System.Collections.IEnumerable
    {
        Type source; GridViewComboBoxColumn target;
        public Type Source { get => source; set { source = value; Bind(); } }
        public GridViewComboBoxColumn Target { get => target; set { target = value; Bind(); } }
        public List<EnumItem> Items { get; } = new List<EnumItem>();

        void Bind()
        {
            Items.Clear();
            if (source != null)
                foreach (var v in Enum.GetValues(source))
                {
                    var d = (DescriptionAttribute)Attribute.GetCustomAttribute(source.GetField(v.ToString()), typeof(DescriptionAttribute));
                    Items.Add(new EnumItem { Description = d?.Description ?? v.ToString(), Value = v });
                }
            if (target != null) { target.DataSource = this; target.DisplayMember = "Description"; target.ValueMember = "Value"; }
        }

        public System.Collections.IEnumerator GetEnumerator() => Items.GetEnumerator();

        public class EnumItem
        {
            public string Description { get; set; }
            public object Value { get; set; }
            public override string ToString() => Description;
        }
    }
}
