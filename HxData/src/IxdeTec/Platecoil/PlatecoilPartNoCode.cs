/*
 * Pairs a metal material code with a display label. The integer code is copied once, when the
 * object is built.
 */
using HxData.Model;

namespace IxdeTec.Platecoil {
    internal sealed class PlatecoilPartNoCode 
    {
        internal PlatecoilPartNoCode(MetalMatlCode metalMatlCode, string label)
        {
            MetalMatlCode = metalMatlCode;
            // Code takes its value at construction and is not updated if MetalMatlCode is later
            // replaced through its internal setter.
            Code = metalMatlCode.code;
            Label = label;
        }

        internal int Code { get; private set; }
        internal string Label { get; private set; }
        internal MetalMatlCode MetalMatlCode { get; set; }
    }
}
