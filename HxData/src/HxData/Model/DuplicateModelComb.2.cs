/*
 * A ModelComb assembled in memory around a DuplicateModel, which reports IsDuplicate. Its model,
 * channel constants and plate constants live in the nested Serializeable holder. The overriding
 * Model, ChnlConstants and PlateConstants properties read through that holder, so all three travel
 * together as one data member. Each public constructor first runs the internal one, which creates
 * the holder and sets the status flags, then fills in the model, the nominal model name and a zero
 * or negative random id.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace HxData.Model
{
    [DataContract]
    public class DuplicateModelComb : ModelComb
    {
        #region Constructors

        internal DuplicateModelComb() :
            base()
        {
            // Flags are 0/1 ints: two-phase is on, while testing, obsolete, DRARETRA and lite-only are
            // off.
            this.SerializableData = new Serializeable();
            this.isBetaTesting = 0;
            this.isAvailForTwoPhase = 1;
            this.isObsolete = 0;
            this.isAlphaTesting = 0;
            this.isDRARETRA = 0;
            this.isLiteInputOnly = 0;
        }

        /// <summary>
        /// This overload leaves ChnlConstants and PlateConstants null, so those overrides return
        /// null for a comb built this way.
        /// </summary>
        public DuplicateModelComb(DuplicateModel model, string nominalModel)
            : this()
        {
            this.SerializableData.Model = model;
            this.nominalModel = nominalModel;
            this.modelCombId = -new Random().Next();
        }

        public DuplicateModelComb(DuplicateModel model, string nominalModel, GasketFlowCode gasketFlowCode, List<ChnlConstant> chnlConstants, List<PlateConstant> plateConstants)
            : this()
        {
            this.SerializableData.Model = model;
            this.nominalModel = nominalModel;
            this.modelCombId = -new Random().Next();
            // gasketFlowCode must be non-null, because its codeId is read directly.
            this.gasketFlowCodeId = gasketFlowCode.codeId;
            // The lists are stored by reference, so later changes the caller makes show through
            // ChnlConstants and PlateConstants.
            this.SerializableData.ChnlConstants = chnlConstants;
            this.SerializableData.PlateConstants = plateConstants;
        }

        #endregion

        private Serializeable _serializableData;
        [DataMember]
        public Serializeable SerializableData
        {
            get { return _serializableData; }
            set { _serializableData = value; }
        }

        public override Model Model
        {
            get { return SerializableData.Model; }
        }

        public override bool IsDuplicate
        {
            get { return true; }
        }

        public override ICollection<ChnlConstant> ChnlConstants
        {
            get { return this.SerializableData.ChnlConstants; }
        }

        public override ICollection<PlateConstant> PlateConstants
        {
            get { return this.SerializableData.PlateConstants; }
        }

        [DataContract]
        public class Serializeable
        {
            private DuplicateModel _model;
            [DataMember]
            public DuplicateModel Model
            {
                get { return _model; }
                set { _model = value; }
            }

            private List<ChnlConstant> _chnlConstants;
            [DataMember]
            public List<ChnlConstant> ChnlConstants
            {
                get { return _chnlConstants; }
                set { _chnlConstants = value; }
            }

            private List<PlateConstant> _plateConstants;
            [DataMember]
            public List<PlateConstant> PlateConstants
            {
                get { return _plateConstants; }
                set { _plateConstants = value; }
            }
        }
    }
}
