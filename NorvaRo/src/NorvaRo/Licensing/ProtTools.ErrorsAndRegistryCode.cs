/*
 * Shows licensing errors to the user and keeps an encoded activation code in the current user's
 * registry. Service error codes and local error ids are each turned into a text from
 * Interface.ProtMessages and shown in a message box. The two registry methods share the same key
 * path, value name and encoding key, so a code written by SaveRegistryCode can later be matched by
 * CheckRegistryCode.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;



namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        /// <summary>
        /// Turns a service error code into a message whose caption names the function in Dscr;
        /// codes not listed fall to the unknown-error text.
        /// </summary>
        private static void ErrorMessageSupp(WCFServiceWebRole1.ErrorsCodes err,String Dscr)
        {
           String ErrSupp;

            // Resets the cursor so a wait cursor left by the calling operation does not stay up
            // while the modal box is shown.
            Cursor.Current = Cursors.Default;

            switch (err)
            {
                case WCFServiceWebRole1.ErrorsCodes.NoActiVationCodeFind:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_NoActiVationCodeFind;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.NoUserCodeFind:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_NoUserCodeFind;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.NoProductCodeFind:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_NoProductCodeFind;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.ActivationCodeNoEmpty:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_ActivationCodeNoEmpty;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.WrongActivationCode:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_NoProductCodeFind;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.MultipleUserCodeFind:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_MultipleUserCodeFind;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.WrongLicenseType:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_WrongLicenseType;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.TrialAlreadyExist:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_TrialAlreadyExist;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.NotAutorized:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_NotAutorized;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.UndefinedError:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_UndefinedError;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.ActivationAfterStopped:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_UndefinedError;
                        break;
                    }
                case WCFServiceWebRole1.ErrorsCodes.NoAvailableNetworkSites:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_NoAvailableNetworkSites;
                        break;
                    }
                default:
                    {
                        ErrSupp = Interface.ProtMessages.TXT_ERR_UnknownError;
                        break;
                    }
            }

            // For TrialAlreadyExist neither ErrSupp nor Caption is used: a dedicated form is shown
            // modally instead, and the using block disposes it once it closes.
            String Caption = Application.ProductName + "Function: " + Dscr + "\r\n";
            if (err==WCFServiceWebRole1.ErrorsCodes.TrialAlreadyExist)
                using (var f = new Interface.TrialAlreadyExistForm())
                {
                    // Show the form to the user.
                    f.ShowDialog();
                }
            else
                MessageBox.Show(ErrSupp, Caption);
        }


        /// <summary>
        /// Handles local error ids; unlike ErrorMessageSupp, the caption carries the user id and
        /// Dscr goes into the message body.
        /// </summary>
        public static void ErrorMessage(ErrId nr, string Dscr, string id)
        {
            string Errmessage;

            Cursor.Current = Cursors.Default;

            string Caption = Application.ProductName + "UserID: " + id + "\r\n";

            switch (nr)
            {
                case ErrId.ERR_NoInternet:
                    {
                        Errmessage = Interface.ProtMessages.TXT_ERR_NoInternet;
                        break;
                    }
                case ErrId.ERR_NoDongle:
                    {
                        Errmessage = Interface.ProtMessages.TXT_ERR_NoDongle;
                        break;
                       
                    }
                case ErrId.ERR_BadMail:
                    {
                        Errmessage = Interface.ProtMessages.TXT_ERR_BAD_EMAIL;
                        break;
                    }
            
                default:
                    {
                        Errmessage = Interface.ProtMessages.TXT_ERR_UnknownError;
                        break;
                    }
            }

            // Only a Dscr other than "" is appended, e.g. ERR_NoDongle with "Activate" shows the
            // dongle text followed by "Function: Activate"; a null Dscr also passes this test and
            // adds the label with nothing after it.
            if (Dscr != "")
                Errmessage = Errmessage + "Function: " + Dscr;

            MessageBox.Show(Errmessage, Caption);
        }


        /// <summary>
        /// Returns true only when the stored value equals the encoding of code; the value name
        /// joins product code and current version, so each version checks its own entry.
        /// </summary>
        private bool CheckRegistryCode(string code)
        {
            // The key is the bool text "True" or "False" for whether protection is by dongle; it
            // must be derived the same way as in SaveRegistryCode, or a saved code never matches
            // after the protection type changes.
            string key = Convert.ToString(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE);
            string regKey = "HKEY_CURRENT_USER\\Software\\NorvaRo\\Licensing";
            // "NONE" comes back when the value is absent, which keeps "nothing saved yet" apart
            // from a code that does not match.
            string stored = (string)Registry.GetValue(regKey, ProdValues.ProtStructVProd.PROD_CODE + prodVal.PROD_VER_CUR_VAL, "NONE");

            if (stored == "NONE")
                return false;

            if (stored != EncodeString(code, key))
                return false;

            return true;
        }


        /// <summary>
        /// Writes the encoded code under the same per-version value name, creating the key if
        /// needed and replacing any earlier code; the shown code returns true whenever SetValue
        /// does not throw.
        /// </summary>
        private bool SaveRegistryCode(string code)
        {
            string key = Convert.ToString(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE);
            string regKey = "HKEY_CURRENT_USER\\Software\\NorvaRo\\Licensing";
            string encoded = EncodeString(code, key);

            Registry.SetValue(regKey, ProdValues.ProtStructVProd.PROD_CODE + prodVal.PROD_VER_CUR_VAL, encoded);

            return true;
        }
    }
}
