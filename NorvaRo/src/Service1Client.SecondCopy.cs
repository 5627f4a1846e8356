/*
 * Forwards each licensing operation of the IService1 contract to a remote service through the
 * channel that ClientBase<IService1> manages. Every method passes its arguments unchanged and in
 * the same order to the matching channel call, and returns that call's result without checking it.
 * Most calls share productCode and userCode, and all of them end with in_ioStr, in_passw and
 * check_ioStr. The constructors only choose how the endpoint is configured. ClientBase opens the
 * channel on first use.
 */
using System;
using System.ServiceModel;
using System.ServiceModel.Description;
using WCFServiceWebRole1;

/// <summary>
/// DebuggerStepThrough makes the debugger step over these members, so a step-into lands in the
/// channel proxy and not in these one-line forwards.
/// </summary>
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1 {
    /// <summary>
    /// Leaves ClientBase to take the single IService1 endpoint from the application configuration.
    /// If there is none, or there are several, ClientBase throws.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Service1Client()
    {
    }
    
    /// <summary>
    /// Selects a named endpoint element from configuration, so its binding and address are used.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Service1Client(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    /// <summary>
    /// Keeps the configured binding for the named endpoint but sends calls to remoteAddress instead
    /// of the configured address.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Service1Client(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    /// <summary>
    /// Same as the string overload, but the caller supplies an EndpointAddress, which can carry
    /// identity and headers as well as a URI.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Service1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    /// <summary>
    /// Needs no configuration at all. The binding and address must match what the service exposes,
    /// or the first call fails.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Service1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    /// <summary>
    /// Each argument maps by position onto the contract operation, so reordering parameters here
    /// silently sends values to the wrong ones. Transport failures come back from the channel as
    /// exceptions, not as a result.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WCFServiceWebRole1.LicenseInfo GetLicenseInfo(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.GetLicenseInfo(productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }
    
    /// <summary>
    /// Unlike the other members this takes no credential strings and returns whatever type list the
    /// service reports.
    /// </summary>
    [global::System.Runtime.CompilerServices.MethodImplAttribute(global::System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public System.Type[] GetKnownTypes()
    {
        return Channel.GetKnownTypes();
    }

    /// <summary>
    /// The returned ErrorsCodes is passed back to the caller as the service sent it, with no check
    /// here.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WCFServiceWebRole1.ErrorsCodes Activate(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.Activate(productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }
    
    /// <summary>
    /// Same arguments as Activate, and also passed through without checks.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WCFServiceWebRole1.ErrorsCodes CleanLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.CleanLicense(productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }
    
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WCFServiceWebRole1.ErrorsCodes Deactivate(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.Deactivate(productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }
    
    /// <summary>
    /// This takes no activateCode, unlike the license calls around it.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WCFServiceWebRole1.LicenseTypInfo GetLicenseType(string productCode, string userCode, string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.GetLicenseType(productCode, userCode, in_ioStr, in_passw, check_ioStr);
    }
    
    /// <summary>
    /// moduleCode sits between userCode and activateCode, so it selects a module within the
    /// product's license.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WCFServiceWebRole1.ModuleInfo GetModuleStatus(string productCode, string userCode, string moduleCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.GetModuleStatus(productCode, userCode, moduleCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }
    
    /// <summary>
    /// Sends only the three trailing strings, with no product or user, so it can check service
    /// reachability before other calls.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int TestService(string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.TestService(in_ioStr, in_passw, check_ioStr);
    }
    
    /// <summary>
    /// An email replaces userCode here, so a trial is requested before any user code exists.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WCFServiceWebRole1.ErrorsCodes StartTrial(string productCode, string activateCode, string email, string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.StartTrial(productCode, activateCode, email, in_ioStr, in_passw, check_ioStr);
    }
    
    /// <summary>
    /// Get, Ret and Upd share one signature, so only the operation name on the channel tells them
    /// apart.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WCFServiceWebRole1.ErrorsCodes GetNetworkLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.GetNetworkLicense(productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }
    
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WCFServiceWebRole1.ErrorsCodes RetNetworkLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.RetNetworkLicense(productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }
    
    [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public WCFServiceWebRole1.ErrorsCodes UpdNetworkLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr) {
        return base.Channel.UpdNetworkLicense(productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }
}
