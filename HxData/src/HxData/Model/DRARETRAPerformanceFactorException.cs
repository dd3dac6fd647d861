/*
 * Holds one performance-factor exception record: its own id, the id of a ModelComb, and five
 * double coefficients (Amax, Amin, B, Cmin, Cmax). Each value sits in a private field behind a
 * plain get/set property with no checks. The class derives from DbObject and carries a DbTable
 * attribute naming the SizingProgram database. The related ModelComb is not loaded with the
 * record; the ModelComb property fetches it through DataQuery.GetById on first read and keeps it.
 */
using HxData;

namespace HxData.Model
{
    [DbTable(DatabaseName = "SizingProgram")]
    public class DRARETRAPerformanceFactorException : DbObject
    {
        /// <summary>
        /// Cache for the ModelComb property. It stays null until the first read and is never reset,
        /// so changing modelCombId after a read still returns the object loaded for the old id.
        /// </summary>
        ModelComb modelComb;

        int draretraPerformanceFactorExceptionId_o;
        int modelCombId_o;
        double Amax_o;
        double Amin_o;
        /// <summary>
        /// Backs the CoefficientB property; the field and property names differ.
        /// </summary>
        double B_o;
        double Cmin_o;
        double Cmax_o;

        /// <summary>
        /// Parameterless constructor; every numeric value starts at 0 and the ModelComb cache at
        /// null.
        /// </summary>
        public DRARETRAPerformanceFactorException()
        {
        }

        public int draretraPerformanceFactorExceptionId
        {
            get
            {
      
                return draretraPerformanceFactorExceptionId_o;
      
            }
            set
            {
                
                draretraPerformanceFactorExceptionId_o = value;
                
            }
        }

        [ForeignKey]
        public int modelCombId
        {
            get
            {
      
                return modelCombId_o;
      
            }
            set
            {
                
                modelCombId_o = value;
                
            }
        }

        [ForeignKey]
        public double Amax
        {
            get
            {
      
                return Amax_o;
      
            }
            set
            {
                
                Amax_o = value;
                
            }
        }

        [ForeignKey]
        public double Amin
        {
            get
            {
      
                return Amin_o;
      
            }
            set
            {
                
                Amin_o = value;
                
            }
        }

        [ForeignKey]
        public double CoefficientB
        {
            get
            {
      
                return B_o;
      
            }
            set
            {
                
                B_o = value;
                
            }
        }

        [ForeignKey]
        public double Cmin
        {
            get
            {
      
                return Cmin_o;
      
            }
            set
            {
                
                Cmin_o = value;
                
            }
        }

        [ForeignKey]
        public double Cmax
        {
            get
            {
      
                return Cmax_o;
      
            }
            set
            {
                
                Cmax_o = value;
                
            }
        }

        /// <summary>
        /// Queries with the current modelCombId and stores the result. If the query returns null,
        /// nothing is cached, so the next read queries again.
        /// </summary>
        public ModelComb ModelComb { get { return modelComb ?? (modelComb = DataQuery.GetById<ModelComb>(modelCombId)); } }
    }
}
