// Stand-in for DevExpress WinForms (Utils, Data, LookAndFeel, XtraEditors): the members that ucRequests,
// its designer file and rptWorklistByDay use, built on Windows Forms.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
}

namespace DevExpress.LookAndFeel
{
    public class UserLookAndFeel
    {
        public bool UseDefaultLookAndFeel { get; set; } = true;
    }
}

namespace DevExpress.XtraEditors
{
    public class XtraUserControl : UserControl
    {
        public LookAndFeel.UserLookAndFeel LookAndFeel { get; } = new LookAndFeel.UserLookAndFeel();
    }
}

namespace DevExpress.Utils
{
    public enum WordWrap { Default, Wrap, NoWrap }
    public enum HorzAlignment { Default, Near, Center, Far }
    public enum FormatType { None, Numeric, DateTime, Custom }

    public class FormatInfo
    {
        public string FormatString { get; set; } = "";
        public FormatType FormatType { get; set; }

        /// <summary>The value as the grid and its exports show it.</summary>
        public string Format(object value) =>
            FormatType == FormatType.None || FormatString == "" ? Convert.ToString(value) : string.Format("{0:" + FormatString + "}", value);
    }

    public class TextOptions
    {
        public WordWrap WordWrap { get; set; }
        public HorzAlignment HAlignment { get; set; }
    }

    public class AppearanceOptions
    {
        public bool UseFont { get; set; }
        public bool UseTextOptions { get; set; }
    }

    public class AppearanceObject
    {
        public Font Font { get; set; }
        public AppearanceOptions Options { get; } = new AppearanceOptions();
        public TextOptions TextOptions { get; } = new TextOptions();
    }

    /// <summary>Images of an ImageCollection; a resource holds them as one PNG strip of square images.</summary>
    [TypeConverter(typeof(ImageCollectionStreamerConverter))]
    public class ImageCollectionStreamer
    {
        public Image[] Images;
    }

    public class ImageCollectionStreamerConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType) => sourceType == typeof(byte[]);

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var strip = new Bitmap(new MemoryStream((byte[])value));
            int size = strip.Height;
            return new ImageCollectionStreamer
            {
                Images = Enumerable.Range(0, strip.Width / size).Select(i => (Image)strip.Clone(new Rectangle(i * size, 0, size, size), strip.PixelFormat)).ToArray()
            };
        }
    }

    public class ImageCollection : Component, ISupportInitialize
    {
        readonly ImageList list = new ImageList();

        public ImageCollection(IContainer container) { container.Add(this); }

        public ImageList.ImageCollection Images => list.Images;

        public ImageCollectionStreamer ImageStream
        {
            get => new ImageCollectionStreamer { Images = list.Images.Cast<Image>().ToArray() };
            set
            {
                list.Images.Clear();
                list.Images.AddRange(value.Images);
            }
        }

        public void BeginInit() { }
        public void EndInit() { }
    }
}
