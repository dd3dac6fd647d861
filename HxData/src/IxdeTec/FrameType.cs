using HxData.Model;

namespace IxdeTec
{
    /// <summary>
    /// A frame choice of the sizing form: a support type with a pressure class. Two frame types
    /// with the same support type and pressure class are equal, so a set holds each choice once.
    /// </summary>
    public class FrameType : System.IComparable
    {
        public SupportTypeCode SupportType { get; set; }

        public PressureClassCode PressureClass { get; set; }

        public override bool Equals(object obj)
        {
            FrameType other = obj as FrameType;
            return other != null && other.GetType() == GetType()
                && object.Equals(SupportType, other.SupportType)
                && object.Equals(PressureClass, other.PressureClass);
        }

        public override int GetHashCode()
        {
            int support = SupportType == null ? 0 : SupportType.GetHashCode();
            int pressure = PressureClass == null ? 0 : PressureClass.GetHashCode();
            return support * 397 ^ pressure;
        }

        public override string ToString()
        {
            return SupportType + " " + PressureClass;
        }

        /// <summary>The sizing form lists frame types in the order of their text.</summary>
        public int CompareTo(object obj)
        {
            return string.Compare(ToString(), obj == null ? null : obj.ToString(), System.StringComparison.CurrentCulture);
        }
    }
}
