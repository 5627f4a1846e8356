/*
 * Builds a machine identifier and uses it with the protection type configured in ProtStruct to
 * decide whether the product may run. GetPCid either takes the identifier from GetPCid_Old or
 * picks one network adapter's physical address by a fixed preference and appends the machine name.
 * IsHardDongle and IsDongle compare that identifier with stored codes, and RetNetProt asks a
 * license service over a client channel when network protection is active. Finalize runs a hard
 * check and the network check, then calls FileProt(1). RetNetProt sets
 * HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO to true on entry and back to false before each of its
 * returns.
 */
using System;
using System.Linq;
using System.Management;
using System.Net.NetworkInformation;
using OOO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Forms;

using NorvaRo.Licensing.Prod1Values;
using NorvaRo.Licensing.ProdValues;
using System.ServiceModel;
using NorvaRo.Licensing.ProtNET;
using System.Security.Cryptography.X509Certificates;

namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        #region ---------------------- private -----------------------
        #region ===== Public Get =====
        //-------------------------------------------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        static string GetPCid(bool l)
        {
            // Assignments below replace idProd rather than append to it, so only the last chosen
            // adapter counts. If no adapter qualifies, the result is just the machine name.
            string idProd = "";
            try
            {
                // When l is true the method returns inside this block or in the catch. IniProt and
                // the adapter scan run only when l is false.
                if (l)
                {
                    idProd = GetPCid_Old();
                    if (idProd == "")
                    {
                        return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(682);
                    }
                    return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(672) + idProd;
                }
            }
            catch (Exception ex)
            {
                // Any exception from the old lookup is reported under ERR_NoDongle, and the caller
                // gets an empty identifier.
                ShowError(ErrId.ERR_NoDongle, ex.ToString(), "1");
                return "";
            }
            IniProt();
            //-----------
            // получить параметры
            //-----------
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

            // Records the rank of the adapter chosen so far. The order is Ethernet3Megabit, then
            // Ethernet, then GigabitEthernet, then Wireless80211. For example, with
            // [Wireless80211, GigabitEthernet, Wireless80211] the gigabit address is kept, because
            // the second wireless adapter is refused once GigabitEthernet is set.
            NetworkInterfaceType bestAdapterType = NetworkInterfaceType.Unknown;


            for (int i = 0; i < nics.Length; i++)
            {
                NetworkInterfaceType currentType = nics[i].NetworkInterfaceType;

                switch (currentType)
                {
                    case NetworkInterfaceType.Ethernet:
                        if (bestAdapterType != NetworkInterfaceType.Ethernet3Megabit)
                        {
                            // A later Ethernet adapter normally replaces an earlier one. It is
                            // skipped only when an Ethernet adapter is already chosen and the
                            // current adapter's description contains both fixed substrings.
                            if (bestAdapterType == NetworkInterfaceType.Ethernet
                                && nics[i].Description.Contains(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(720))
                                && nics[i].Description.Contains(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(732)))
                            {
                                // This break leaves only the switch, so the loop goes on to the
                                // next adapter.
                                break;
                            }

                            // The identifier is a type-specific prefix followed by the adapter's
                            // physical address as a hex string.
                            idProd = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(748) + nics[i].GetPhysicalAddress().ToString();
                            bestAdapterType = currentType;
                            break;
                        }
                        break;

                    // Ethernet3Megabit has no guard, so it replaces any earlier choice, including
                    // an earlier adapter of the same type.
                    case NetworkInterfaceType.Ethernet3Megabit:
                        idProd = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(710) + nics[i].GetPhysicalAddress().ToString();
                        bestAdapterType = currentType;
                        break;

                    case NetworkInterfaceType.GigabitEthernet:
                        // Gigabit is accepted only when neither of the two higher-ranked Ethernet
                        // types has been chosen.
                        if (bestAdapterType != NetworkInterfaceType.Ethernet3Megabit)
                        {
                            if (bestAdapterType != NetworkInterfaceType.Ethernet)
                            {
                                idProd = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(758) + nics[i].GetPhysicalAddress().ToString();
                                bestAdapterType = currentType;
                                break;
                            }
                            break;
                        }
                        break;

                    case NetworkInterfaceType.Wireless80211:
                        if (bestAdapterType != NetworkInterfaceType.Ethernet3Megabit)
                        {
                            // Wireless is taken only when no wired type has been chosen yet.
                            if (bestAdapterType != NetworkInterfaceType.Ethernet && bestAdapterType != NetworkInterfaceType.GigabitEthernet)
                            {
                                idProd = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(768) + nics[i].GetPhysicalAddress().ToString();
                                bestAdapterType = currentType;
                                break;
                            }
                            break;
                        }
                        break;
                    // Other adapter types, such as loopback or tunnel, never change the choice.
                    default:
                        break;
                }
            }

            // The machine name is appended in every case that reaches this point.
            idProd += Environment.MachineName;


            return idProd;
        }

        //-------------------------
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsHardDongle(bool showMsg)
        {
            // Every protection type other than dongle passes this check without looking at the
            // hardware.
            if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_DONGLE)
            {
                return true;
            }

            string s = GetPCid(true);
            // Uses a current-culture comparison against PLC_CODE, so any difference in the
            // dongle-based identifier fails.
            if (String.Compare(ProtStruct.PLC_CODE, s, StringComparison.CurrentCulture) != 0)
            {
                if (showMsg) ShowError(ErrId.ERR_NoDongle, "dongle with other HASP ID", "9");
                return false;
            }
            return true;
        }

        //-------------------------
        [MethodImpl(MethodImplOptions.NoInlining)] //           
        public bool IsDongle(bool showMsg)
        {
            // проверить наличие протектора

            if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_NONE
                && ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE)
            {
                // NONE and FLOAT_INACTIVE skip this block and fall through to the failure message.
                // Any other non-dongle type passes.
                if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_DONGLE)
                {
                    return true;
                }

                // The dongle type passes only when COMP_CODE_VAL equals the dongle-based
                // identifier. Note that this compares with COMP_CODE_VAL, not PLC_CODE as in
                // IsHardDongle.
                if (ProtStruct.COMP_CODE_VAL == GetPCid(true))
                {
                    return true;
                }
            }

            if (showMsg) ShowError(WCFServiceWebRole1.ErrorsCodes.NotAutorized, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(904));

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool RetNetProt()
        {
            HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = true;
            // Only NETWORK_ACTIVE contacts the service. Every other type succeeds at once.
            if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_NETWORK_ACTIVE)
            {
                HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                return true;
            }

            Cursor.Current = Cursors.WaitCursor;
            try
            {
                IService1 service = CreateServiceChannel();
                string endp1, endp2;
                // GetEndp fills two endpoint strings, which are passed as the fourth and sixth
                // arguments of CheckLicense.
                GetEndp(out endp1, out endp2);

                // Пытаемся повесить лицензию...
                LogInfo.LogInfo(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(912));
                // The request sends the adapter-based identifier from GetPCid(false), not the
                // dongle identifier.
                WCFServiceWebRole1.ErrorsCodes result = service.CheckLicense(ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, endp1, GetPCid(false), endp2);

                // Any result other than Success closes the channel, logs the code, shows it and
                // reports failure.
                if (result != WCFServiceWebRole1.ErrorsCodes.Success)
                {
                    ((IClientChannel)service).Close();
                    LogInfo.LogInfo(result.ToString());
                    ShowError(result, OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(950));
                    HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
                    return false;
                }

                ((IClientChannel)service).Close();
                LogInfo.Flush();
                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Any exception, including one raised by CheckLicense, is logged and shown as
                // ERR_NoInternet.
                LogInfo.LogInfo((ex.ToString()));
                ShowError(ErrId.ERR_NoInternet, ex.ToString(), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(958));
                HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;

                return false;
            }

            HNNBCDGGLDNOIMABGBFAKBFEBCINNOKKJLNO = false;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Finalize()
        {
            // Passing false suppresses the message. RetNetProt runs whatever hardOk is, and its
            // result is ignored.
            bool hardOk = IsDongle_Hard(false);
            RetNetProt();

            if (hardOk)
            {
                // Success depends only on FileProt(1) once the hard check has passed.
                return FileProt(1);
            }

            // After a failed hard check, FileProt(1) still runs when WRITE_INCORRECT is set, but
            // the method returns false either way.
            if (FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.WRITE_INCORRECT)
            {
                FileProt(1);
            }

            return false;
        }
        #endregion
        #endregion
    }
}
