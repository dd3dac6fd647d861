/*
 * Gives one component's composition in the vapor and the liquid phase, as held in
 * BulkRawProperty's list; the two values are not checked against each other.
 */
using System;
using System.Runtime.Serialization;

namespace HxRemoting.Input
{
    [Serializable, DataContract]
    public class ComponentComposition
    {
        /// <summary>
        /// Components are identified only by this string; duplicates are not rejected.
        /// </summary>
        private string componentName;
        private double vaporComposition;
        private double liquidComposition;

        [DataMember]
        public string ComponentName
        {
            get { return componentName; }
            set { componentName = value; }
        }

        [DataMember]
        public double VaporComposition
        {
            get { return vaporComposition; }
            set { vaporComposition = value; }
        }

        [DataMember]
        public double LiquidComposition
        {
            get { return liquidComposition; }
            set { liquidComposition = value; }
        }
    }
}
