/*
 * Joins one model to one frame through their keys. Each side is loaded on its first read and then
 * kept.
 */
namespace HxData.Model
{
   [Table(Name = "Part")]
   public class ModelFrameLink : DbObject
   {
      private Model model;
      private Frame frame;

      #region ModelFrameLink Data Fields
      private int modelFrameLinkIdValue;
      [Column(isPrimaryKey = true)] public int modelFrameLinkId
      {
         get { return modelFrameLinkIdValue; }
         set { modelFrameLinkIdValue = value; }
      }

      private int modelIdValue;
      [Column]
      public int modelId
      {
         get { return modelIdValue; }
         set { modelIdValue = value; }
      }

      private int frameIdValue;
      [Column]
      public int frameId
      {
         get { return frameIdValue; }
         set { frameIdValue = value; }
      }
      #endregion ModelFrameLink Data Fields

      #region ModelFrameLink Data Objects
      /// <summary>
      /// A null lookup result is not cached, so the query repeats on the next read. Once loaded,
      /// changing the key does not affect the returned object.
      /// </summary>
      public Model Model => model ?? (model = DataQuery.GetById<Model>(modelId));
      public Frame Frame => frame ?? (frame = DataQuery.GetById<Frame>(frameId));
      #endregion
   }
}
