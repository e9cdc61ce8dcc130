// Stand-in for DevExpress XtraBars: a BarManager that puts each bar's links on a Windows Forms ToolStrip
// in its Form, with their captions and images; a click raises the item's ItemClick.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;

namespace DevExpress.XtraBars
{
    public enum BarDockStyle { None, Top, Bottom, Left, Right }
    public enum BarItemPaintStyle { Standard, Caption, CaptionInMenu, CaptionGlyph }

    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    /// <summary>
    /// In this stub the arguments are empty; in DevExpress they carry the clicked Item and Link.
    /// </summary>
    public class ItemClickEventArgs : System.EventArgs { }

    public class BarItem
    {
        public string Caption { get; set; }
        public int Id { get; set; }
        public int ImageIndex { get; set; } = -1;
        public string Name { get; set; }
        public BarItemPaintStyle PaintStyle { get; set; }
        public event ItemClickEventHandler ItemClick;

        public void PerformClick() => ItemClick?.Invoke(this, new ItemClickEventArgs());
    }

    public class BarButtonItem : BarItem { }

    public class LinkPersistInfo
    {
        public LinkPersistInfo(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public class OptionsBar
    {
        public bool AllowRename { get; set; }
    }

    public class Bar
    {
        public string BarName { get; set; }
        public int DockCol { get; set; }
        public int DockRow { get; set; }
        public BarDockStyle DockStyle { get; set; }
        public Point FloatLocation { get; set; }
        public List<LinkPersistInfo> LinksPersistInfo { get; } = new List<LinkPersistInfo>();
        public OptionsBar OptionsBar { get; } = new OptionsBar();
        public string Text { get; set; }
    }

    public class BarDockControl : Control { }

    public class BarManager : Component, ISupportInitialize
    {
        public BarManager(IContainer container) { container.Add(this); }

        public List<Bar> Bars { get; } = new List<Bar>();
        public List<BarDockControl> DockControls { get; } = new List<BarDockControl>();
        public Control Form { get; set; }
        public ImageCollection Images { get; set; }
        public List<BarItem> Items { get; } = new List<BarItem>();
        public int MaxItemId { get; set; }

        public void BeginInit() { }

        /// <summary>Puts each bar on a ToolStrip in the dock control of its side, else in Form.</summary>
        public void EndInit()
        {
            // Only this call builds the strips, so bars or items added later never appear, unlike
            // DevExpress, where BarManager draws its bars itself.
            foreach (Bar bar in Bars)
            {
                var strip = new ToolStrip { Name = bar.BarName, Text = bar.Text, Dock = DockStyle.Fill };
                foreach (BarItem item in bar.LinksPersistInfo.Select(l => l.Item))
                {
                    Image image = Images != null && item.ImageIndex >= 0 && item.ImageIndex < Images.Images.Count ? Images.Images[item.ImageIndex] : null;
                    // PaintStyle is ignored, and each button shows caption and image together;
                    // DevExpress picks caption, image or both by PaintStyle.
                    var button = new ToolStripButton(item.Caption, image) { Name = item.Name };
                    button.Click += (sender, e) => item.PerformClick();
                    strip.Items.Add(button);
                }
                Control host = DockControls.FirstOrDefault(d => d.Dock == (DockStyle)bar.DockStyle);
                if (host == null)
                    strip.Dock = (DockStyle)bar.DockStyle;
                (host ?? Form).Controls.Add(strip);
            }
        }
    }
}
