/*
 * Pairs a fluid name with its composition value, serializable by both binary and data-contract
 * serializers; the composition is stored as a float.
 */
using System;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [Serializable]
    [DataContract]
    public class Component
    {
        private string fluidName;
        private float composition;

        [DataMember]
        public string FluidName
        {
            get { return this.fluidName; }
            set { this.fluidName = value; }
        }

        [DataMember]
        public float Composition
        {
            get { return this.composition; }
            set { this.composition = value; }
        }
    }
}
