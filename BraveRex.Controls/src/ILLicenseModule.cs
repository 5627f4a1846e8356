/// <summary>
/// An internal class that declares no members, so it holds no state or behavior.
/// </summary>
internal class ILLicenseModule
{
}
