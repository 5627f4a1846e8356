namespace WCFServiceWebRole1
{
    using System.Runtime.Serialization;
    [System.Runtime.Serialization.DataContractAttribute(Name = "ErrorsCodes", Namespace = "http://schemas.datacontract.org/2004/07/WCFServiceWebRole1")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    public enum ErrorsCodes
    {
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoErrors = 0,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoActiVationCodeFind = 1,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoUserCodeFind = 2,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoProductCodeFind = 3,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ActivationCodeNoEmpty = 4,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MultipleUserCodeFind = 5,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WrongActivationCode = 6,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        WrongLicenseType = 7,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        TrialAlreadyExist = 8,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAutorized = 9,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UndefinedError = 10,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ActivationAfterStopped = 11,
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NoAvailableNetworkSites = 12,
    }
}

[System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
[System.ServiceModel.ServiceContractAttribute(ConfigurationName="IService1")]
public interface IService1
{
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/GetLicenseInfo", ReplyAction="http://tempuri.org/IService1/GetLicenseInfoResponse")]
    WCFServiceWebRole1.LicenseInfo GetLicenseInfo(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr);
    
    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/GetKnownTypes", ReplyAction="http://tempuri.org/IService1/GetKnownTypesResponse")]
    System.Type[] GetKnownTypes();

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Activate", ReplyAction="http://tempuri.org/IService1/ActivateResponse")]
    WCFServiceWebRole1.ErrorsCodes Activate(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr);

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/CleanLicense", ReplyAction="http://tempuri.org/IService1/CleanLicenseResponse")]
    WCFServiceWebRole1.ErrorsCodes CleanLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr);

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/Deactivate", ReplyAction="http://tempuri.org/IService1/DeactivateResponse")]
    WCFServiceWebRole1.ErrorsCodes Deactivate(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr);

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/GetLicenseType", ReplyAction="http://tempuri.org/IService1/GetLicenseTypeResponse")]
    WCFServiceWebRole1.LicenseTypInfo GetLicenseType(string productCode, string userCode, string in_ioStr, string in_passw, string check_ioStr);

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/GetModuleStatus", ReplyAction="http://tempuri.org/IService1/GetModuleStatusResponse")]
    WCFServiceWebRole1.ModuleInfo GetModuleStatus(string productCode, string userCode, string moduleCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr);

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/TestService", ReplyAction="http://tempuri.org/IService1/TestServiceResponse")]
    int TestService(string in_ioStr, string in_passw, string check_ioStr);

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/StartTrial", ReplyAction="http://tempuri.org/IService1/StartTrialResponse")]
    WCFServiceWebRole1.ErrorsCodes StartTrial(string productCode, string activateCode, string email, string in_ioStr, string in_passw, string check_ioStr);

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/GetNetworkLicense", ReplyAction="http://tempuri.org/IService1/GetNetworkLicenseResponse")]
    WCFServiceWebRole1.ErrorsCodes GetNetworkLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr);

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/RetNetworkLicense", ReplyAction="http://tempuri.org/IService1/RetNetworkLicenseResponse")]
    WCFServiceWebRole1.ErrorsCodes RetNetworkLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr);

    [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IService1/UpdNetworkLicense", ReplyAction="http://tempuri.org/IService1/UpdNetworkLicenseResponse")]
    WCFServiceWebRole1.ErrorsCodes UpdNetworkLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr);
}
