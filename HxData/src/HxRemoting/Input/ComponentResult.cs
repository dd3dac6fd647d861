/*
 * Adds a molecular weight to Component; it is serialized alongside the inherited name and
 * composition.
 */
using System;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [Serializable, DataContract]
    public class ComponentResult : Component
    {
        private double molecularWeight;

        [DataMember]
        public double MolecularWeight
        {
            get { return molecularWeight; }
            set { molecularWeight = value; }
        }
    }
}
