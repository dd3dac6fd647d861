/*
 * A Model whose IsDuplicate is always true and which stores a plate limit, a pass limit and an
 * optional substitute theta code id. Its control list is built on first read as one
 * DuplicateModelControl from those values.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace HxData.Model
{
    [DataContract]
    public class DuplicateModel : Model
    {
        [XmlIgnore]
        [IgnoreDataMember]
        public override ICollection<ModelControl> ModelControls
        {
            get
            {
                if (modelControls == null)
                {
                    // Built once with the current limits; later changes to MaxNoOfPlates,
                    // MaxPasses or SubstituteThetaCodeId do not reach the cached control.
                    modelControls = new List<ModelControl>(new DuplicateModelControl[]{
                        new DuplicateModelControl(this, MaxNoOfPlates, MaxPasses,SubstituteThetaCodeId )
                    });
                }
                return modelControls;
            }
        }
        [DataMember][XmlAttribute]
        public int MaxNoOfPlates { get; set; }
        [DataMember][XmlAttribute]
        public int MaxPasses { get; set; }
        [DataMember]
        public int? SubstituteThetaCodeId { get; set; }
        [NonSerialized]
        [IgnoreDataMember]
        private List<ModelControl> modelControls;

        public DuplicateModel() { }

        public DuplicateModel(FamilyCode familyCode, int model, int maxNoOfPlates, int maxPasses, PlateThetaCode substituteThetaCode) : this()
        {
            // Random.Next returns a non-negative value, so the id is zero or negative.
            modelId = -new Random().Next();
            this.model = model;
            familyCodeId = familyCode.codeId;
            // A null theta code stores null rather than an id.
            SubstituteThetaCodeId = substituteThetaCode == null ? null : new int?(substituteThetaCode.codeId);
            MaxNoOfPlates = maxNoOfPlates;
            MaxPasses = maxPasses;
        }

        public override bool IsDuplicate
        {
            get
            {
                return true;
            }
        }
    }

}
