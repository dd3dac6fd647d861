using Measurements;

namespace HxData.Model
{
    [DbTable(Database = "Part")]
    public class BoltDiameterCode : Code
    {
        /// <summary>Bolt diameter in the database unit.</summary>
        [Column]
        public double boltDiameter { get; set; }

        public Length GetBoltDiameter()
        {
            // The raw column carries no unit of its own, so it is read as the database unit of
            // measure.
            return new Length(Measurement<LengthType, Length>.GetDatabaseUOM(), boltDiameter);
        }
    }
}
