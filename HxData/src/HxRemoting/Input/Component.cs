/*
 * Pairs a fluid name with a single-precision composition; nothing checks its range or that
 * compositions add up.
 */
using System;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [Serializable, DataContract]
    public class Component
    {
        private string fluidName;
        /// <summary>
        /// A float here, unlike the double compositions in ComponentComposition.
        /// </summary>
        private float composition;

        [DataMember]
        public string FluidName
        {
            get { return fluidName; }
            set { fluidName = value; }
        }

        [DataMember]
        public float Composition
        {
            get { return composition; }
            set { composition = value; }
        }
    }
}
