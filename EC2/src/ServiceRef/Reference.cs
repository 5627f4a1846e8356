namespace EC2.ServiceRef {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://licensing.example/ver2_0", ConfigurationName="XfP.ServiceRef.LicenseInfoPortType")]
    public interface LicenseInfoPortType {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://licensing.example/ver2_0/LicenseInfoService/getLicenseVersionRequest", ReplyAction="http://licensing.example/ver2_0/LicenseInfoService/getLicenseVersionResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="success")]
        bool getLicenseVersion(out string LicVer, string login, string password, string order);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://licensing.example/ver2_0/LicenseInfoService/getFeaturesVersionRequest", ReplyAction="http://licensing.example/ver2_0/LicenseInfoService/getFeaturesVersionResponse")]
        [return: System.ServiceModel.MessageParameterAttribute(Name="success")]
        bool getFeaturesVersion(out string FeatureVer, string login, string password, string order);
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public interface LicenseInfoPortTypeChannel : EC2.ServiceRef.LicenseInfoPortType, System.ServiceModel.IClientChannel {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
    public class LicenseInfoPortTypeClient : System.ServiceModel.ClientBase<LicenseInfoPortType>, LicenseInfoPortType {
        
        public LicenseInfoPortTypeClient() {
        }
        
        public LicenseInfoPortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public LicenseInfoPortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseInfoPortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public LicenseInfoPortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public bool getLicenseVersion(out string LicVer, string login, string password, string order) {
            return base.Channel.getLicenseVersion(out LicVer, login, password, order);
        }
        
        public bool getFeaturesVersion(out string FeatureVer, string login, string password, string order) {
            return base.Channel.getFeaturesVersion(out FeatureVer, login, password, order);
        }
    }
}
