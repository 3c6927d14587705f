/*
 * String wrapper whose XML form is a CDATA value element. The serializer reads CDataElement, which
 * CDataHelper builds from Text, and setting that element decodes its content back into Text. The
 * implicit conversions let it be used where a string is expected.
 */
namespace PromoNet {
    using System.Xml;
    using System.Xml.Serialization;

    public class CDataString {
        [XmlIgnore]
        public string Text { get; set; }

        [XmlAnyElement]
        public XmlElement CDataElement {
            get {
                return new CDataHelper().Create("value", Text);
            }
            set {
                Text = new CDataHelper().Decode(value);
            }
        }

        public CDataString() { }

        public CDataString(string text) {
            Text = text;
        }

        public override string ToString() {
            return Text ?? string.Empty;
        }

        public static implicit operator CDataString(string data) {
            return new CDataString(data);
        }

        public static implicit operator string(CDataString cdata){
            // A null CDataString throws here, whereas ToString returns empty text when Text is
            // null.
            return cdata.Text;
        }
    }
}
