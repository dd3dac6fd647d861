namespace HxData.Model
{
    /// <summary>A row of the Company table, one of the table sets of IHxModelSource.</summary>
    [DbTable(Database = "SizingProgram")]
    public class Company : DbObject
    {
        [Column(isPrimaryKey = true)]
        public int companyId { get; set; }
    }
}
