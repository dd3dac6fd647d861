/*
 * A stored engineering standard row exposed to both data-contract and XML serialization. Standard
 * casts the stored integer to the EngineeringStandards enum, ShowOnGUI turns the integer flag into
 * a bool, and ToString returns the description.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace HxData.Model
{
    [DataContract]
    [DbTable(name = "Part")]
    public class EngineeringStandard : DbObject
    {
        [XmlAttribute][DataMember]
        [Column(isPrimaryKey = true)] public int engineeringStandardId { get; set; }
        [ForeignKey]
        [XmlAttribute]
        [DataMember]
        public string description { get; set; }
        [ForeignKey]
        [XmlAttribute]
        [DataMember]
        public int enumValue { get; set; }
        [ForeignKey]
        [XmlAttribute]
        [DataMember]
        public int showOnGUI { get; set; }
        [ForeignKey]
        [XmlAttribute]
        [DataMember]
        public double testPressureFactor { get; set; }

        public EngineeringStandards Standard
        {
            get
            {
                // The cast is unchecked, so an integer with no matching enum member passes through
                // as that value.
                return (EngineeringStandards)enumValue;
            }
        }

        public bool ShowOnGUI
        {
            get
            {
                // Only 1 means shown; 0 or any other value gives false.
                return showOnGUI == 1;
            }
        }

        public override string ToString()
        {
            return description;
        }
    }
}
