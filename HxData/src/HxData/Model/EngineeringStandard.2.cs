/*
 * A persisted row describing one engineering standard, serialized both as XML attributes and as
 * data contract members. Standard casts the stored enumValue to EngineeringStandards, which
 * DataPoint uses to pick a design factor. ShowOnGUI reads the int flag as true only when it is 1.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace HxData.Model
{
    [TypeInfoAttribute(Summary = "Part")]
    [DataContract]
    public class EngineeringStandard : DbObject
    {
        private int _engineeringStandardId;
        [DataMember]
        [XmlAttribute]
        public int engineeringStandardId
        {
            get { return _engineeringStandardId; }
            set { _engineeringStandardId = value; }
        }

        private string _description;
        [DataMember]
        [XmlAttribute]
        [FieldInfoAttribute]
        public string description
        {
            get { return _description; }
            set { _description = value; }
        }

        private int _enumValue;
        [XmlAttribute]
        [FieldInfoAttribute]
        [DataMember]
        public int enumValue
        {
            get { return _enumValue; }
            set { _enumValue = value; }
        }

        private int _showOnGUI;
        [FieldInfoAttribute]
        [DataMember]
        [XmlAttribute]
        public int showOnGUI
        {
            get { return _showOnGUI; }
            set { _showOnGUI = value; }
        }

        private double _testPressureFactor;
        [FieldInfoAttribute]
        [DataMember]
        [XmlAttribute]
        public double testPressureFactor
        {
            get { return _testPressureFactor; }
            set { _testPressureFactor = value; }
        }

        public EngineeringStandards Standard
        {
            // There is no range check: any stored integer is cast, including combined values such
            // as ASME | NonCode, which has its own case in DataPoint.
            get { return (EngineeringStandards)enumValue; }
        }

        public bool ShowOnGUI
        {
            get { return showOnGUI == 1; }
        }

        public override string ToString()
        {
            // Returns description as stored, which may be null.
            return description;
        }
    }
}
