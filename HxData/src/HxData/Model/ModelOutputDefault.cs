/*
 * Joins a model to an output default record through their keys. Both related objects are fetched
 * on first read and kept for later reads.
 */
namespace HxData.Model
{
   [Table(Name = "Part")]
   public class ModelOutputDefault : DbObject
   {
      private Model model;
      private OutputDefault outputDefault;

      #region ModelOutputDefault Data Fields
      private int modelOutputDefaultIdValue;
      [Column(isPrimaryKey = true)] public int modelOutputDefaultId
      {
         get { return modelOutputDefaultIdValue; }
         set { modelOutputDefaultIdValue = value; }
      }

      private int modelIdValue;
      [Column]
      public int modelId
      {
         get { return modelIdValue; }
         set { modelIdValue = value; }
      }

      private int outputDefaultIdValue;
      [Column]
      public int outputDefaultId
      {
         get { return outputDefaultIdValue; }
         set { outputDefaultIdValue = value; }
      }
      #endregion ModelOutputDefault Data Fields

      #region ModelOutputDefault Data Objects
      /// <summary>
      /// Cached only after a non-null result. Later changes to modelId do not refresh it.
      /// </summary>
      public Model Model => model ?? (model = DataQuery.GetById<Model>(modelId));

      /// <summary>
      /// Same lazy pattern, keyed by outputDefaultId.
      /// </summary>
      public OutputDefault OutputDefault => outputDefault ?? (outputDefault = DataQuery.GetById<OutputDefault>(outputDefaultId));

      #endregion
   }
}
