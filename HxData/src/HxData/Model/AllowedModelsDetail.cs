namespace HxData.Model
{
    [DbTable(Database = "SizingProgram")]
    public class AllowedModelsDetail : DbObject
    {
        [Column(isPrimaryKey = true)]
        public int allowedModelsDetailId { get; set; }

        [Column]
        public int modelCombId { get; set; }

        /// <summary>Bit mask of the ModelOptionType values the model is selected by default for.</summary>
        [Column]
        public int isDefaultSelected { get; set; }
    }
}
