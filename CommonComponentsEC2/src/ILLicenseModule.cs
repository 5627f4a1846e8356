/*
 * Declares a class with no members, after directives that import licence, update synchronizer,
 * configuration and logging namespaces.
 */
using System.Windows.Forms;
using CommonControls.SchemaControls.InstallControls.LicenseControls;
using CommunicationComponents.Communication.Client.UpdateLicenseSynchronizer;
using CommunicationComponents.Communication.Client.UpdateLicenseSynchronizer.ReceivedFilesSynchronizers;
using CommonComponentsEC2.Configuration;
using CommonControls.Log;
using CommonControls.Configuration;
using CommonControls;

/// <summary>
/// With no access modifier, this top-level class is internal, so only code in the same assembly can
/// see it.
/// </summary>
class ILLicenseModule
{
}
