using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;

namespace WCFServiceWebRole1
{
    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0"), DebuggerStepThrough, DataContract(Name="LicenseInfo", Namespace="http://schemas.datacontract.org/2004/07/WCFServiceWebRole1")]
    public class LicenseInfo : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataObjectValue;
        private ErrorsCodes LicenseInfoErrorsCode1;
        private string licensetype1;
        private string sVersion;
        private string time1;
        private string userName1;
        private bool virtualmachine1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseInfo()
        {
        }

        [DataMember]
        public ErrorsCodes LicenseInfoErrorsCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.LicenseInfoErrorsCode1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.LicenseInfoErrorsCode1 = value;
            }
        }

        [DataMember]
        public string license_type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.licensetype1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.licensetype1 = value;
            }
        }

        [DataMember]
        public string time
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.time1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.time1 = value;
            }
        }

        [DataMember]
        public string user_name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.userName1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.userName1 = value;
            }
        }

        [DataMember]
        public string version
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.sVersion;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.sVersion = value;
            }
        }

        [DataMember]
        public bool virtual_machine
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.virtualmachine1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.virtualmachine1 = value;
            }
        }
        
        public ExtensionDataObject ExtensionData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.extensionDataObjectValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.extensionDataObjectValue = value;
            }
        }
    }

    [DataContract(Name="LicenseTypInfo", Namespace="http://schemas.datacontract.org/2004/07/WCFServiceWebRole1"), DebuggerStepThrough, GeneratedCode("System.Runtime.Serialization", "3.0.0.0")]
    public class LicenseTypInfo : IExtensibleDataObject
    {
        private int check1;
        private ExtensionDataObject extensionDataObjectValue;
        private ErrorsCodes LicenseInfoErrorsCode1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LicenseTypInfo()
        {
        }
        
        [DataMember]
        public ErrorsCodes LicenseInfoErrorsCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.LicenseInfoErrorsCode1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.LicenseInfoErrorsCode1 = value;
            }
        }
        
        [DataMember]
        public int type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.check1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.check1 = value;
            }
        }
        
        public ExtensionDataObject ExtensionData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.extensionDataObjectValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.extensionDataObjectValue = value;
            }
        }
    }

    [GeneratedCode("System.Runtime.Serialization", "3.0.0.0"), DebuggerStepThrough, DataContract(Name="ModuleInfo", Namespace="http://schemas.datacontract.org/2004/07/WCFServiceWebRole1")]
    public class ModuleInfo : IExtensibleDataObject
    {
        private ExtensionDataObject extensionDataObjectValue;
        private ErrorsCodes ModuleInfoErrorsCode1;
        private string status1;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ModuleInfo()
        {
        }
        
        [DataMember]
        public ErrorsCodes ModuleInfoErrorsCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.ModuleInfoErrorsCode1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.ModuleInfoErrorsCode1 = value;
            }
        }
        
        [DataMember]
        public string status
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.status1;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.status1 = value;
            }
        }
        
        public ExtensionDataObject ExtensionData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.extensionDataObjectValue;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.extensionDataObjectValue = value;
            }
        }
    }
}
