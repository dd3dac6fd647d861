/*
 * A Model built in memory rather than loaded, marked by IsDuplicate, that carries plate, pass and
 * theta code limits. The constructor gives it a zero or negative random id and stores those
 * limits. ModelControls then lazily wraps them in a single DuplicateModelControl tied to this
 * model, so the limits must be set before the first read.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace HxData.Model
{
    [DataContract]
    public class DuplicateModel : Model
    {
        public DuplicateModel()
        {
        }

        public DuplicateModel(FamilyCode familyCode, int model, int maxNoOfPlates, int maxPasses, PlateThetaCode substituteThetaCode)
            : this()
        {
            // Next() returns a value from 0 up to int.MaxValue - 1, so the id is zero or negative.
            this.modelId = -new Random().Next();
            this.model = model;
            this.familyCodeId = familyCode.codeId;
            SubstituteThetaCodeId = substituteThetaCode == null ? default(int?) : substituteThetaCode.codeId;
            this.MaxNoOfPlates = maxNoOfPlates;
            this.MaxPasses = maxPasses;
        }

        [NonSerialized]
        [IgnoreDataMember]
        private List<ModelControl> modelControls;
        [XmlIgnore]
        [IgnoreDataMember]
        public override ICollection<ModelControl> ModelControls
        {
            get
            {
                // Built once from the current limits; later changes to MaxNoOfPlates, MaxPasses or
                // SubstituteThetaCodeId do not reach the cached control.
                if (this.modelControls == null)
                    this.modelControls = new List<ModelControl>(new DuplicateModelControl[] { new DuplicateModelControl(this, this.MaxNoOfPlates, this.MaxPasses, this.SubstituteThetaCodeId) });

                return this.modelControls;
            }
        }

        private int _maxNoOfPlates;
        [XmlAttribute]
        [DataMember]
        public int MaxNoOfPlates
        {
            get { return _maxNoOfPlates; }
            set { _maxNoOfPlates = value; }
        }

        private int _maxPasses;
        [XmlAttribute]
        [DataMember]
        public int MaxPasses
        {
            get { return _maxPasses; }
            set { _maxPasses = value; }
        }

        private int? _substituteThetaCodeId;
        [DataMember]
        public int? SubstituteThetaCodeId
        {
            get { return _substituteThetaCodeId; }
            set { _substituteThetaCodeId = value; }
        }

        public override bool IsDuplicate
        {
            get { return true; }
        }
    }
}
