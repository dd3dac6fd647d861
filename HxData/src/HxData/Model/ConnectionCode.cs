/*
 * Wraps a Part-database connection code row as a ConnectionCodes value, from which its flange type
 * and pipe requirement are derived.
 */
namespace HxData.Model
{
    [DbTable(Database = "Part")]
    public class ConnectionCode : Code
    {
        [Column]
        public string guiDescription { get; set; }

        [Column]
        public int pipeRequired { get; set; }

        [Column]
        public int showOnGui { get; set; }

        /// <summary>
        /// Plain cast of the inherited code value, so an unmatched integer passes through
        /// unchecked.
        /// </summary>
        public ConnectionCodes Code { get { return (ConnectionCodes)code; } }

        /// <summary>
        /// A null instance throws NullReferenceException here.
        /// </summary>
        public static implicit operator ConnectionCodes(ConnectionCode code) { return code.Code; }

        public FlangeTypes GetFlangeType() { return Code.GetFlangeType(); }

        /// <summary>Studded ports carry no pipe; every other connection is welded to one.</summary>
        public bool PipeRequired { get { return this.GetFlangeType() != FlangeTypes.STUDDED; } }
    }
}
