internal partial class ILLicenseModule {
    public ILLicenseModule() {
        // Hands each new instance to the partial Register hook.
        Register(this);
    }

    partial void Register(ILLicenseModule module);
}
