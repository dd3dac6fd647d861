/*
 * Extends Component with a molecular weight, keeping the inherited fluid name and composition, for
 * both serializers.
 */
using System;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [Serializable]
    [DataContract]
    public class ComponentResult : Component
    {
        private double molecularWeight;

        [DataMember]
        public double MolecularWeight
        {
            get { return this.molecularWeight; }
            set { this.molecularWeight = value; }
        }
    }
}
