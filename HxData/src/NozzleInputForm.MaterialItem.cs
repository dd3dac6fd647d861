/*
 * Pairs a metal material code with an engineering standard so a list control can show the code's
 * label under that standard. Equality and hashing depend only on the wrapped code, so an item can
 * be matched against a bare code or another wrapper.
 */
using HxData.Model;

public partial class NozzleInputForm
{
    private sealed class MaterialItem
    {
        private MetalMatlCode metalMatlCode;
        private EngineeringStandards engineeringStandard;

        public MaterialItem(MetalMatlCode metalMatlCode, EngineeringStandards engineeringStandard)
        {
            MetalMatlCode = metalMatlCode;
            EngineeringStandard = engineeringStandard;
        }

        public MetalMatlCode MetalMatlCode
        {
            get { return metalMatlCode; }
            private set { metalMatlCode = value; }
        }

        public EngineeringStandards EngineeringStandard
        {
            get { return engineeringStandard; }
            private set { engineeringStandard = value; }
        }

        /// <summary>
        /// The display text comes from the code's label for the stored standard.
        /// </summary>
        public override string ToString()
        {
            return MetalMatlCode.GetLabel(EngineeringStandard);
        }

        /// <summary>
        /// The standard is ignored: a MaterialItem, a GuiMetalMatlCode or any other object matches
        /// when the wrapped codes are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is MaterialItem)
            {
                return MetalMatlCode.Equals((obj as MaterialItem).MetalMatlCode);
            }
            if (obj is GuiMetalMatlCode)
            {
                return MetalMatlCode.Equals((obj as GuiMetalMatlCode).MetalMatlCode);
            }
            return MetalMatlCode.Equals(obj);
        }

        /// <summary>
        /// Hashes the code alone, consistent with Equals ignoring the standard.
        /// </summary>
        public override int GetHashCode()
        {
            return MetalMatlCode.GetHashCode();
        }
    }
}
