/*
 * Maps a row of the Part database to an integer key plus two text values, flag and message, with
 * no behavior beyond plain get/set properties.
 */
namespace HxData.Model
{
    [DbTable(Database = "Part")] public class FrameAssyFlag : DbObject
    {
        #region Fields

        private int _frameAssyFlagId;
        private string _flag;
        private string _message;

        #endregion

        #region Properties

        /// <summary>
        /// Primary key; the other two columns carry the ForeignKey attribute, though both are
        /// strings.
        /// </summary>
        [Column(isPrimaryKey = true)] public int frameAssyFlagId { get { return _frameAssyFlagId; } set { _frameAssyFlagId = value; } }
        [ForeignKey] public string flag { get { return _flag; } set { _flag = value; } }
        [ForeignKey] public string message { get { return _message; } set { _message = value; } }

        #endregion
    }
}
