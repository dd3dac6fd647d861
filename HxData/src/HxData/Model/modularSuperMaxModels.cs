/*
 * Holds a model row keyed by modularModelId and loads two related things through DataQuery, both
 * driven by modelCombId. These are the ModularPlate rows whose modelCombId matches, and the single
 * ModelComb with that id. Each is fetched on the first read of its property and kept in a private
 * field for later reads.
 */
using System.Linq;
using System.Collections.Generic;

namespace HxData.Model
{
    [DbTable(Name = "Part")]
    public class ModularSuperMaxModels : DbObject
    {
        private int _id;
        private string _modelName;
        private int _modelNo;
        private int _modelComb;
        private double _plateDiameter;
       
        /// <summary>
        /// Both caches start null and are filled only by their getters. Setting modelCombId
        /// afterwards does not clear them.
        /// </summary>
        private List<ModularPlate> _modularPlates;
        private ModelComb _modelCombObject;
        

        public ModularSuperMaxModels()
        {
            
        }
        [Column(isPrimaryKey = true)] public int modularModelId
        {
            get { return _id; }
            set { _id = value; }
        }
        [ForeignKey]
        public string modelName
        {
            get { return _modelName; }
            set { _modelName = value; }
        }
        [ForeignKey]
        public int modularModelNo
        {
            get { return _modelNo; }
            set { _modelNo = value; }
        }
        [ForeignKey]
        public int modelCombId
        {
            get { return _modelComb; }
            set { _modelComb = value; }
        }
        [ForeignKey]
        public double plateDiameterId
        {
            get { return _plateDiameter; }
            set { _plateDiameter = value; }
        }
       
        
        /// <summary>
        /// The ? placeholder receives modelCombId when ModularPlates is first read.
        /// </summary>
        private const string readMethod = "SELECT * FROM ModularPlate WHERE modelCombId = ?";

        /// <summary>
        /// Runs the query and ToList once, then keeps the List. An empty result is still a non-null
        /// list, so it is not queried again. Callers receive the cached list itself, so changes
        /// they make to it stay on this object.
        /// </summary>
        public ICollection<ModularPlate> ModularPlates
        {
            get { return _modularPlates ?? (_modularPlates = DataQuery.GetWhereIn<ModularPlate>(readMethod, modelCombId).ToList()); }
        }

        
        /// <summary>
        /// If GetById returns null, the ?? leaves the field null, so the next read queries again; a
        /// non-null result is reused for the object's lifetime.
        /// </summary>
        public ModelComb ModelComb
        {
            get { return _modelCombObject ?? (_modelCombObject = DataQuery.GetById<ModelComb>(modelCombId)); }
        }
    }
}
