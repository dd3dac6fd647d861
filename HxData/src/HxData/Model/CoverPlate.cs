/*
 * A cover-plate row with a material, a thickness, a description and a production-location mask.
 * CalculateWeight turns a plate diameter and the area taken by nozzles into a mass, using this
 * plate's thickness and the density of its material. The material is fetched through DataQuery on
 * first use.
 */
using System;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace HxData.Model
{
    [DataContract]
    public class CoverPlate : DbObject, IProductionLocation
    {
        public CoverPlate() { }

        /// <summary>
        /// Caches the material after the first lookup by matlCodeId.
        /// </summary>
        private MetalMatlCode matlCode;
        [XmlAttribute, DataMember]
        [Column(isPrimaryKey = true)] public Int32 coverPlateId { get; set; }
        [XmlAttribute, DataMember, Column()]
        public Int32 matlCodeId { get; set; }
        [XmlAttribute, DataMember, Column()]
        public Double thickness { get; set; }
        [XmlAttribute, DataMember, Column()]
        public String description { get; set; }
        [XmlAttribute, DataMember, Column()]
        public Int32 productionLocationBitMask { get; set; }

        public MetalMatlCode MatlCode { get { return matlCode ?? (MetalMatlCode)(matlCode = DataQuery.GetById<MetalMatlCode>(matlCodeId)); } }
        /// <summary>
        /// thickness is stored in the database unit that Length.GetDatabaseUOM reports, and the
        /// weight calculation converts it to metres.
        /// </summary>
        public Measurements.Length Thickness { get { return new Measurements.Length(Measurements.Length.GetDatabaseUOM(), thickness); } }


        /// <summary>
        /// The weight in kg is the area of a disc of the given diameter less the nozzles' area, times
        /// the thickness, times the material density. For example, 1 m² × 0.01 m × 8000 kg/m³ = 80 kg.
        /// </summary>
        public Measurements.Mass CalculateWeight(Measurements.Length diameter, Measurements.Area areaOfNozzles)
        {
            Double coverPlateSurfaceArea = Measurements.Area.CalculateArea(diameter).Convert(Measurements.AreaType.MeterSqrd);
            // Nothing stops this from going below zero, so nozzle area larger than the plate gives
            // a negative mass.
            coverPlateSurfaceArea -= areaOfNozzles.Convert(Measurements.AreaType.MeterSqrd);

            Double coverPlateVolume = coverPlateSurfaceArea * Thickness.Convert(Measurements.LengthType.Meter);

            // The volume in m³ times a density in kg/m³ gives kilograms.
            return new Measurements.Mass(Measurements.MassType.KiloGrams, coverPlateVolume * this.MatlCode.Density.Convert(Measurements.DensityType.KG_MT3));
        }

        public override string ToString() { return description; }
    }
}
