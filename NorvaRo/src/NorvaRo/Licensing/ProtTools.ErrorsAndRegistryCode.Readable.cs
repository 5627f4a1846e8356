/*
 * Shows licensing-server and local protection errors as modal messages, and checks or stores a
 * per-product activation value in the registry. HandleLicenseError and ErrorMessage follow the
 * same pattern: reset the cursor, build a caption from the error title with string-table fragments
 * around extra text, pick a message by code, then show a message box. CheckProductValidity and
 * SaveProductRegistration both decrypt the activation code using the MAC address. They both name
 * the registry value by joining the product code with the current version value.
 */
using System.Windows.Forms;
using Microsoft.Win32;
using NorvaRo.Licensing.ProdValues;
using NorvaRo.Licensing.Interface;

namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void HandleLicenseError(WCFServiceWebRole1.ErrorsCodes code, string details)
        {
            // When feature 16 is not enabled, the method returns at once with no cursor change or
            // UI, so the error goes unreported.
            if (!FeatureChecker.FeatureSet.IsEnabled(16))
            {
                return;
            }

            // The cursor is reset before any modal UI so the dialog does not appear under a busy
            // cursor.
            ApplyCursor(GetDefaultCursor());
            string caption = string.Concat(ErrorTitleText(), StringTable.StringHelper.GetString(1632), details, StringTable.StringHelper.GetString(1640));

            // TrialAlreadyExist gets its own modal form instead of a message box and returns
            // straight after it closes.
            if (code == WCFServiceWebRole1.ErrorsCodes.TrialAlreadyExist)
            {
                using (TrialAlreadyExistForm form = new TrialAlreadyExistForm())
                {
                    form.ShowDialog();
                }
                return;
            }

            string message;
            switch (code)
            {
                // Several codes share texts: NoProductCodeFind and WrongActivationCode both use
                // the product-code text, ActivationAfterStopped falls through to the
                // undefined-error text, and any unlisted code gets the generic text.
                case WCFServiceWebRole1.ErrorsCodes.NoActiVationCodeFind:
                    message = NoActivationCodeText();
                    break;
                case WCFServiceWebRole1.ErrorsCodes.NoUserCodeFind:
                    message = NoUserCodeText();
                    break;
                case WCFServiceWebRole1.ErrorsCodes.NoProductCodeFind:
                    message = ProductCodeErrorText();
                    break;
                case WCFServiceWebRole1.ErrorsCodes.ActivationCodeNoEmpty:
                    message = EmptyActivationCodeText();
                    break;
                case WCFServiceWebRole1.ErrorsCodes.MultipleUserCodeFind:
                    message = MultipleUserCodeText();
                    break;
                case WCFServiceWebRole1.ErrorsCodes.WrongActivationCode:
                    message = ProductCodeErrorText();
                    break;
                case WCFServiceWebRole1.ErrorsCodes.WrongLicenseType:
                    message = WrongLicenseTypeText();
                    break;
                case WCFServiceWebRole1.ErrorsCodes.TrialAlreadyExist:
                    message = TrialExistsText();
                    break;
                case WCFServiceWebRole1.ErrorsCodes.NotAutorized:
                    message = NotAuthorizedText();
                    break;
                case WCFServiceWebRole1.ErrorsCodes.UndefinedError:
                case WCFServiceWebRole1.ErrorsCodes.ActivationAfterStopped:
                    message = UndefinedErrorText();
                    break;
                case WCFServiceWebRole1.ErrorsCodes.NoAvailableNetworkSites:
                    // This is the only case that takes its text from ProtMessages instead of a
                    // text helper.
                    message = ProtMessages.TXT_ERR_NoNetworkLic;
                    break;
                default:
                    message = GenericErrorText();
                    break;
            }

            MessageBox.Show(message, caption);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public static void ErrorMessage(ProtTools.ErrId nr, string Dscr, string id)
        {
            ApplyCursor(GetDefaultCursor());
            // The id is inserted between two fragments as given; string.Concat treats a null id as
            // empty.
            string caption = string.Concat(ErrorTitleText(), StringTable.StringHelper.GetString(1646), id, StringTable.StringHelper.GetString(1654));

            string message;
            switch (nr)
            {
                case ProtTools.ErrId.ERR_BadMail:
                    message = BadMailText();
                    break;
                case ProtTools.ErrId.ERR_NoInternet:
                    message = NoInternetText();
                    break;
                case ProtTools.ErrId.ERR_NoDongle:
                    message = NoDongleText();
                    break;
                default:
                    message = GenericErrorText();
                    break;
            }

            // Only the exact empty string skips the suffix; a null Dscr still appends the
            // separator fragment.
            if (Dscr != "")
            {
                message = string.Concat(message, StringTable.StringHelper.GetString(1660), Dscr);
            }

            MessageBox.Show(message, caption);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool CheckProductValidity(string activationCode)
        {
            // The flag passed to the MAC lookup is true only when the product's protection type is
            // the dongle type.
            string macAddress = GetMacAddress(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE);
            string keyName = StringTable.StringHelper.GetString(1666);
            // Registry.GetValue returns the string-table default when the value is missing, and
            // null when the key itself does not exist.
            string storedValue = (string)Registry.GetValue(keyName, string.Concat(ProtStructVProd.PROD_CODE, prodVal.PROD_VER_CUR_VAL), StringTable.StringHelper.GetString(1738));

            // A stored value equal to string-table entry 1748 is rejected before any decryption is
            // done.
            if (storedValue == StringTable.StringHelper.GetString(1748))
            {
                return false;
            }
            // The check passes only when the stored value equals, by ordinal comparison, the
            // activation code decrypted with this machine's MAC address.
            if (storedValue != DecryptString(activationCode, macAddress))
            {
                return false;
            }
            return true;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool SaveProductRegistration(string activationCode)
        {
            string macAddress = GetMacAddress(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE);
            string keyName = StringTable.StringHelper.GetString(1758);
            // The decrypted form is stored, not the raw activation code, because that is what
            // CheckProductValidity compares against.
            string value = DecryptString(activationCode, macAddress);
            Registry.SetValue(keyName, string.Concat(ProtStructVProd.PROD_CODE, prodVal.PROD_VER_CUR_VAL), value);
            // The method returns true whenever it gets here; a failed registry write surfaces as
            // an exception from SetValue, not as false.
            return true;
        }
    }
}
