using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace HxData.Model
{
    /// <summary>
    /// Base of the code tables (family, material, rating, surface ... codes): a key, the numeric
    /// code the enums of Enums.cs name, and the label shown in the lists.
    /// </summary>
    [DataContract]
    public class Code : DbObject, System.IComparable
    {
        [XmlAttribute]
        [DataMember]
        [Column(isPrimaryKey = true)]
        public int codeId { get; set; }

        [XmlAttribute]
        [DataMember]
        [Column]
        public int code { get; set; }

        [XmlAttribute]
        [DataMember]
        [Column]
        public virtual string label { get; set; }

        public override string ToString()
        {
            return label;
        }

        /// <summary>The sizing form's lists are sorted by the codes' labels.</summary>
        public int CompareTo(object obj)
        {
            Code other = obj as Code;
            return string.Compare(label, other == null ? null : other.label, System.StringComparison.CurrentCulture);
        }
    }
}
