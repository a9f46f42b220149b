// Stand-in for Microsoft's chart control (Mono has none), rendering labels as plain HTML.
// Only what ChartAuditSummary uses: a Series collection filled from markup, points, palette colours.
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace System.Web.UI.DataVisualization.Charting
{
    /// <summary>
    /// A chart control: renders a div with one span per data point showing its label.
    /// </summary>
    [ParseChildren(true)]
    [PersistChildren(false)]
    public class Chart : System.Web.UI.WebControls.WebControl
    {
        private static readonly Color[] palette = { Color.SteelBlue, Color.SeaGreen, Color.Goldenrod, Color.IndianRed, Color.MediumPurple };

        private readonly SeriesCollection series = new SeriesCollection();

        [PersistenceMode(PersistenceMode.InnerProperty)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public SeriesCollection Series
        {
            get { return series; }
        }

        /// <summary>
        /// Gives every point without a colour one from the palette, by its position in the series.
        /// </summary>
        public void ApplyPaletteColors()
        {
            foreach (Series s in series)
            {
                for (int i = 0; i < s.Points.Count; i++)
                {
                    if (s.Points[i].Color.IsEmpty)
                    {
                        s.Points[i].Color = palette[i % palette.Length];
                    }
                }
            }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Div; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (Series s in series)
            {
                foreach (DataPoint p in s.Points)
                {
                    if (!p.LabelBackColor.IsEmpty)
                    {
                        writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, ColorTranslator.ToHtml(p.LabelBackColor));
                    }
                    if (!p.Color.IsEmpty)
                    {
                        writer.AddStyleAttribute("border-left", "1em solid " + ColorTranslator.ToHtml(p.Color));
                    }
                    writer.AddAttribute(HtmlTextWriterAttribute.Class, s.Name);
                    writer.RenderBeginTag(HtmlTextWriterTag.Span);
                    // A point without a label shows its first Y value.
                    string text = p.Label;
                    if (String.IsNullOrEmpty(text) && p.YValues != null && p.YValues.Length > 0)
                    {
                        text = p.YValues[0].ToString();
                    }
                    writer.WriteEncodedText(text ?? String.Empty);
                    writer.RenderEndTag();
                    writer.WriteLine();
                }
            }
        }
    }

    /// <summary>
    /// The chart's series, found by name.
    /// </summary>
    public class SeriesCollection : Collection<Series>
    {
        public Series this[string name]
        {
            get
            {
                foreach (Series s in this)
                {
                    if (s.Name == name)
                    {
                        return s;
                    }
                }
                throw new ArgumentException("A chart series with the name '" + name + "' could not be found.");
            }
        }
    }

    /// <summary>
    /// A named series of data points; written in markup as &lt;asp:Series Name="..."&gt;.
    /// </summary>
    public class Series
    {
        private readonly Collection<DataPoint> points = new Collection<DataPoint>();

        public Series()
        {
        }

        public string Name { get; set; }

        public Collection<DataPoint> Points
        {
            get { return points; }
        }
    }

    /// <summary>
    /// One point of a series.
    /// </summary>
    public class DataPoint
    {
        public double XValue { get; set; }

        public double[] YValues { get; set; }

        public string Label { get; set; }

        public Color LabelBackColor { get; set; }

        public Color Color { get; set; }
    }
}
