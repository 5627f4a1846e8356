/*
 * Acts as the WCF client proxy for the IService1 licensing contract. Each public operation passes
 * its arguments and the ClientBase channel to a static Call helper, which casts them back to their
 * contract types, invokes the same operation on the channel and returns the service's reply
 * unchanged. Every instance constructor lets ClientBase read its endpoint settings first and then
 * calls EnsureRuntime. The static constructor runs before any of this: it compares a salted hash
 * of an assembly's public key token with a fixed string and, on a mismatch, never finishes, so no
 * instance can be created.
 */
using WCFServiceWebRole1;

/// <summary>
/// The debugger steps over these members rather than into them, so inspecting a call needs a
/// breakpoint set inside the proxy.
/// </summary>
[System.Diagnostics.DebuggerStepThrough()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class Service1Client : System.ServiceModel.ClientBase<IService1>, IService1
{
    /// <summary>
    /// Uses the default endpoint configuration for IService1. In every constructor EnsureRuntime
    /// runs only after the base constructor succeeds, so a configuration error throws before
    /// EnsureRuntime is reached.
    /// </summary>
    public Service1Client() :
            base()
    {
        EnsureRuntime();
    }

    /// <summary>
    /// Selects a named endpoint entry from configuration.
    /// </summary>
    public Service1Client(string endpointConfigurationName) :
            base(endpointConfigurationName)
    {
        EnsureRuntime();
    }

    /// <summary>
    /// Takes its binding from the named configuration entry but replaces that entry's address with
    /// the given string.
    /// </summary>
    public Service1Client(string endpointConfigurationName, string remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
    {
        EnsureRuntime();
    }

    public Service1Client(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) :
            base(endpointConfigurationName, remoteAddress)
    {
        EnsureRuntime();
    }

    /// <summary>
    /// Builds the client entirely from code, without reading endpoint configuration.
    /// </summary>
    public Service1Client(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) :
            base(binding, remoteAddress)
    {
        EnsureRuntime();
    }

    /// <summary>
    /// The helper returns object, so the cast restores the LicenseInfo contract type; a null reply
    /// passes through as null.
    /// </summary>
    public LicenseInfo GetLicenseInfo(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr)
    {
        return ((LicenseInfo)(CallGetLicenseInfo(Channel, productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr)));
    }

    /// <summary>
    /// Goes straight to the channel without a static helper.
    /// </summary>
    public System.Type[] GetKnownTypes()
    {
        return this.Channel.GetKnownTypes();
    }

    /// <summary>
    /// Activate, CleanLicense and Deactivate take the same six strings. Their ErrorsCodes result is
    /// not inspected here, so callers must check it themselves.
    /// </summary>
    public ErrorsCodes Activate(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr)
    {
        return CallActivate(Channel, productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }

    public ErrorsCodes CleanLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr)
    {
        return CallCleanLicense(Channel, productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }

    public ErrorsCodes Deactivate(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr)
    {
        return CallDeactivate(Channel, productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }

    /// <summary>
    /// Unlike the license operations above, this one takes no activation code.
    /// </summary>
    public LicenseTypInfo GetLicenseType(string productCode, string userCode, string in_ioStr, string in_passw, string check_ioStr)
    {
        return ((LicenseTypInfo)(CallGetLicenseType(Channel, productCode, userCode, in_ioStr, in_passw, check_ioStr)));
    }

    public ModuleInfo GetModuleStatus(string productCode, string userCode, string moduleCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr)
    {
        return ((ModuleInfo)(CallGetModuleStatus(Channel, productCode, userCode, moduleCode, activateCode, in_ioStr, in_passw, check_ioStr)));
    }

    /// <summary>
    /// Needs only in_ioStr, in_passw and check_ioStr, which every other operation also sends, and
    /// returns the service's int reply unchanged.
    /// </summary>
    public int TestService(string in_ioStr, string in_passw, string check_ioStr)
    {
        return CallTestService(Channel, in_ioStr, in_passw, check_ioStr);
    }

    /// <summary>
    /// Passes an email where the other operations pass a user code.
    /// </summary>
    public ErrorsCodes StartTrial(string productCode, string activateCode, string email, string in_ioStr, string in_passw, string check_ioStr)
    {
        return CallStartTrial(Channel, productCode, activateCode, email, in_ioStr, in_passw, check_ioStr);
    }

    public ErrorsCodes GetNetworkLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr)
    {
        return CallGetNetworkLicense(Channel, productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }

    /// <summary>
    /// Calls the channel directly instead of going through a static helper, so the call reaches the
    /// same channel operation.
    /// </summary>
    public ErrorsCodes RetNetworkLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr)
    {
        return Channel.RetNetworkLicense(productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }

    public ErrorsCodes UpdNetworkLicense(string productCode, string userCode, string activateCode, string in_ioStr, string in_passw, string check_ioStr)
    {
        return CallUpdNetworkLicense(Channel, productCode, userCode, activateCode, in_ioStr, in_passw, check_ioStr);
    }

    /// <summary>
    /// Called at the end of every instance constructor. It takes no arguments and returns nothing,
    /// so its only effect is on state kept by the member it calls.
    /// </summary>
    internal static void EnsureRuntime()
    {
        PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
    }

    /// <summary>
    /// Runs once, before the first instance is created or a static member is accessed. Read from
    /// the innermost call outward, the chain resolves a type from a fixed token, takes that type's
    /// assembly name and public key token, Base64-encodes the token, hashes it with a fixed salt
    /// and compares the result with a stored value. A mismatch enters the loop below, so type
    /// initialization never completes and threads that touch Service1Client wait on it.
    /// </summary>
    static Service1Client()
    {
        if (Differs(HashWithSalt(ToBase64(GetPublicKeyToken(GetAssemblyName(TypeFromHandle(CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(33554456)).Assembly))), "evHRkOsO7"), "MkpQ9lA/T4KxHAgUXz9e4EGg2kKRZLz07ihHZ3kKUUo="))
        {
            // The loop has no exit; the constructor leaves it only if OnTamper throws, which
            // surfaces as a TypeInitializationException.
            for (; ; )
            {
                OnTamper();
            }
        }
    }

    /// <summary>
    /// The static helpers receive every argument as object and cast it back. A non-string argument
    /// throws InvalidCastException, while null strings pass through to the service.
    /// </summary>
    internal static object CallGetLicenseInfo(object client, object productCode, object userCode, object activateCode, object inIoStr, object inPassw, object checkIoStr)
    {
        return ((IService1)(client)).GetLicenseInfo(((string)(productCode)), ((string)(userCode)), ((string)(activateCode)), ((string)(inIoStr)), ((string)(inPassw)), ((string)(checkIoStr)));
    }

    internal static WCFServiceWebRole1.ErrorsCodes CallActivate(object client, object productCode, object userCode, object activateCode, object inIoStr, object inPassw, object checkIoStr)
    {
        return ((IService1)(client)).Activate(((string)(productCode)), ((string)(userCode)), ((string)(activateCode)), ((string)(inIoStr)), ((string)(inPassw)), ((string)(checkIoStr)));
    }

    internal static WCFServiceWebRole1.ErrorsCodes CallCleanLicense(object client, object productCode, object userCode, object activateCode, object inIoStr, object inPassw, object checkIoStr)
    {
        return ((IService1)(client)).CleanLicense(((string)(productCode)), ((string)(userCode)), ((string)(activateCode)), ((string)(inIoStr)), ((string)(inPassw)), ((string)(checkIoStr)));
    }

    internal static WCFServiceWebRole1.ErrorsCodes CallDeactivate(object client, object productCode, object userCode, object activateCode, object inIoStr, object inPassw, object checkIoStr)
    {
        return ((IService1)(client)).Deactivate(((string)(productCode)), ((string)(userCode)), ((string)(activateCode)), ((string)(inIoStr)), ((string)(inPassw)), ((string)(checkIoStr)));
    }

    internal static object CallGetLicenseType(object client, object productCode, object userCode, object inIoStr, object inPassw, object checkIoStr)
    {
        return ((IService1)(client)).GetLicenseType(((string)(productCode)), ((string)(userCode)), ((string)(inIoStr)), ((string)(inPassw)), ((string)(checkIoStr)));
    }

    internal static object CallGetModuleStatus(object client, object productCode, object userCode, object moduleCode, object activateCode, object inIoStr, object inPassw, object checkIoStr)
    {
        return ((IService1)(client)).GetModuleStatus(((string)(productCode)), ((string)(userCode)), ((string)(moduleCode)), ((string)(activateCode)), ((string)(inIoStr)), ((string)(inPassw)), ((string)(checkIoStr)));
    }

    internal static int CallTestService(object client, object inIoStr, object inPassw, object checkIoStr)
    {
        return ((IService1)(client)).TestService(((string)(inIoStr)), ((string)(inPassw)), ((string)(checkIoStr)));
    }

    internal static WCFServiceWebRole1.ErrorsCodes CallStartTrial(object client, object productCode, object activateCode, object email, object inIoStr, object inPassw, object checkIoStr)
    {
        return ((IService1)(client)).StartTrial(((string)(productCode)), ((string)(activateCode)), ((string)(email)), ((string)(inIoStr)), ((string)(inPassw)), ((string)(checkIoStr)));
    }

    internal static WCFServiceWebRole1.ErrorsCodes CallGetNetworkLicense(object client, object productCode, object userCode, object activateCode, object inIoStr, object inPassw, object checkIoStr)
    {
        return ((IService1)(client)).GetNetworkLicense(((string)(productCode)), ((string)(userCode)), ((string)(activateCode)), ((string)(inIoStr)), ((string)(inPassw)), ((string)(checkIoStr)));
    }

    internal static WCFServiceWebRole1.ErrorsCodes CallUpdNetworkLicense(object client, object productCode, object userCode, object activateCode, object inIoStr, object inPassw, object checkIoStr)
    {
        return ((IService1)(client)).UpdNetworkLicense(((string)(productCode)), ((string)(userCode)), ((string)(activateCode)), ((string)(inIoStr)), ((string)(inPassw)), ((string)(checkIoStr)));
    }

    /// <summary>
    /// TypeFromHandle, GetAssemblyName, GetPublicKeyToken and ToBase64 each perform one step of the
    /// static constructor's check, casting their object argument to the type that step expects.
    /// </summary>
    internal static System.Type TypeFromHandle(System.RuntimeTypeHandle handle)
    {
        return System.Type.GetTypeFromHandle(handle);
    }

    internal static object GetAssemblyName(object assembly)
    {
        return ((System.Reflection.Assembly)(assembly)).GetName();
    }

    internal static object GetPublicKeyToken(object assemblyName)
    {
        return ((System.Reflection.AssemblyName)(assemblyName)).GetPublicKeyToken();
    }

    internal static object ToBase64(object bytes)
    {
        return System.Convert.ToBase64String(((byte[])(bytes)));
    }

    internal static object HashWithSalt(object value, object salt)
    {
        return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO(((string)(value)), ((string)(salt)));
    }

    /// <summary>
    /// The string inequality operator compares ordinally and is case-sensitive, so any difference
    /// in the hash text counts as a mismatch.
    /// </summary>
    internal static bool Differs(object left, object right)
    {
        return ((string)(left)) != ((string)(right));
    }

    /// <summary>
    /// Called repeatedly by the endless loop in the static constructor.
    /// </summary>
    internal static void OnTamper()
    {
        OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
    }
}
