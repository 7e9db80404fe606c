// Stand-in: a small replacement for the XmlColor of the maker's common library, which can't be
// had. It lets XmlSerializer store a System.Drawing.Color, alpha included, as one ARGB number.
using System.Drawing;
using System.Xml.Serialization;

namespace RellikSoftware.Common.Common
{
    public class XmlColor
    {
        private Color color = Color.Black;

        public XmlColor()
        {
        }

        public XmlColor(Color color)
        {
            this.color = color;
        }

        [XmlAttribute]
        public int Argb
        {
            get { return color.ToArgb(); }
            set { color = Color.FromArgb(value); }
        }

        public static implicit operator Color(XmlColor xmlColor)
        {
            return xmlColor.color;
        }

        public static implicit operator XmlColor(Color color)
        {
            return new XmlColor(color);
        }
    }
}
