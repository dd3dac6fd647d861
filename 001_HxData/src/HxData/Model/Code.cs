using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace HxData.Model
{
    /// <summary>
    /// Base of the code tables (family, material, rating, surface ... codes): a key, the numeric
    /// code the enums of Enums.cs name, and the label shown in the lists.
    /// </summary>
    [DataContract]
    public class Code : DbObject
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
    }
}
