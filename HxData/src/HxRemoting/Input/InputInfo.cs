/*
 * Carries one stored input record and its metadata through a data contract: numeric identifiers,
 * the user name, integer type and recall codes, the application version, and the input payload in
 * one of two v2 shapes. Every property is a plain pass-through to its private field, so the class
 * keeps no rules of its own. Only the [DataMember] properties travel in the contract.
 */
using System;
using System.Runtime.Serialization;
using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace HxRemoting.Input
{
    [DataContract]
    public class InputInfo
    {
        private int _inputId;
        private int _runNumber;
        private string _userName;
        private bool _isPlateCoil;
        private int _inputType;
        private int _recallStatus;
        private Version _appVersion;
        /// <summary>
        /// Each payload shape has its own field, and nothing in this class ties isPlateCoil to
        /// which one is filled, so a reader has to check the flag and the field together.
        /// </summary>
        private HxRemoting.Input.v2.Input _input;
        private HxRemoting.Input.v2.plateCoilInput _plateCoilInput;
        private bool _hasOutputAttached;

        [DataMember]
        public int InputId
        {
            get { return _inputId; }
            set { _inputId = value; }
        }

        [DataMember]
        public int RunNumber
        {
            get { return _runNumber; }
            set { _runNumber = value; }
        }

        [DataMember]
        public string UserName
        {
            get { return _userName; }
            set { _userName = value; }
        }

        [DataMember]
        public bool isPlateCoil
        {
            get { return _isPlateCoil; }
            set { _isPlateCoil = value; }
        }

        [DataMember]
        public int inputType
        {
            get { return _inputType; }
            set { _inputType = value; }
        }

        [DataMember]
        public int RecallStatus
        {
            get { return _recallStatus; }
            set { _recallStatus = value; }
        }

        [DataMember]
        public Version AppVersion
        {
            get { return _appVersion; }
            set { _appVersion = value; }
        }

        [DataMember]
        public HxRemoting.Input.v2.Input Input
        {
            get { return _input; }
            set { _input = value; }
        }

        [DataMember]
        public HxRemoting.Input.v2.plateCoilInput plateCoilInput
        {
            get { return _plateCoilInput; }
            set { _plateCoilInput = value; }
        }

        /// <summary>
        /// IsRequired = false lets a payload that omits this element still deserialize, and the
        /// property then reads false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool HasOutputAttached
        {
            get { return _hasOutputAttached; }
            set { _hasOutputAttached = value; }
        }
    }
}
