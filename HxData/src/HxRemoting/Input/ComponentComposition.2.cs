/*
 * Holds one component's name with separate vapor-phase and liquid-phase composition values, stored
 * as doubles. The class is marked for both binary and data-contract serialization, and every
 * property simply wraps a backing field.
 */
using System;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [Serializable]
    [DataContract]
    public class ComponentComposition
    {
        private string componentName;
        private double vaporComposition;
        private double liquidComposition;

        [DataMember]
        public string ComponentName
        {
            get { return this.componentName; }
            set { this.componentName = value; }
        }

        [DataMember]
        public double VaporComposition
        {
            get { return this.vaporComposition; }
            set { this.vaporComposition = value; }
        }

        [DataMember]
        public double LiquidComposition
        {
            get { return this.liquidComposition; }
            set { this.liquidComposition = value; }
        }
    }
}
