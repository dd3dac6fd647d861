/*
 * Represents a model combination for a duplicate model, whose model, channel constants and plate
 * constants live in one nested Serializeable object rather than in base fields. The constructors
 * fix the availability flags, give the combination a negative random id and fill that object. The
 * overridden Model, ChnlConstants and PlateConstants getters then read straight from it, and
 * IsDuplicate always reports true.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace HxData.Model
{
    [DataContract]
    public class DuplicateModelComb : ModelComb
    {
        [DataContract]
        public class Serializeable
        {
            [DataMember]
            public DuplicateModel Model { get; set; }

            [DataMember]
            public List<ChnlConstant> ChnlConstants { get; set; }

            [DataMember]
            public List<PlateConstant> PlateConstants { get; set; }
        }
        /// <summary>
        /// Restored through the SerializableData data member, since DataContract deserialization
        /// does not run constructors.
        /// </summary>
        private Serializeable serializableData;

        internal DuplicateModelComb()
            : base()
        {
            // Fixed flags: usable for two-phase, not DRARETRA, obsolete, alpha, beta or lite-only.
            isAvailForTwoPhase = 1;

            isDRARETRA = 0;
            isObsolete = 0;
            isBetaTesting = 0;
            isAlphaTesting = 0;
            isLiteInputOnly = 0;

            this.SerializableData = new Serializeable();
        }
        public DuplicateModelComb(DuplicateModel model, String nominalModel)
			: this()
        {
            SerializableData.Model = model;
            this.nominalModel = nominalModel;
            // Empty constant lists, which the duplicate-model dialog fills.
            SerializableData.ChnlConstants = new List<ChnlConstant>();
            SerializableData.PlateConstants = new List<PlateConstant>();
            // Random.Next() never returns a negative number, so the id is zero or negative: a draw
            // of 12345 gives -12345.
            this.modelCombId = -new Random().Next();         
        }
        public DuplicateModelComb(DuplicateModel model, String nominalModel, GasketFlowCode gasketFlowCode, List<ChnlConstant> chnlConstants, List<PlateConstant> plateConstants)
            : this()
        {
            SerializableData.Model = model;
            this.nominalModel = nominalModel;
            this.modelCombId = -new Random().Next();
            // gasketFlowCode must not be null. The constant lists are kept by reference, so later
            // changes to them show through ChnlConstants and PlateConstants.
            this.gasketFlowCodeId = gasketFlowCode.codeId;
            this.SerializableData.ChnlConstants = chnlConstants;
            this.SerializableData.PlateConstants = plateConstants;
        }

        [DataMember]
        public DuplicateModelComb.Serializeable SerializableData
        {
            get { return serializableData; }
            set { serializableData = value; }
        }
        public override Model Model
        {
            // Null until a constructor or deserialization sets the model, and throws if
            // SerializableData was set to null.
            get { return SerializableData.Model; }
        }
        public override bool IsDuplicate
        {
            get { return true; }
        }

        public override ICollection<ChnlConstant> ChnlConstants
        {
            get { return SerializableData.ChnlConstants; }
        }

        public override ICollection<PlateConstant> PlateConstants
        {
            get { return SerializableData.PlateConstants; }
        }
    }
}
