/*
 * Builds a machine identity string from either a dongle code or a network adapter's physical
 * address, and uses it to check the active protection type. The checks also cover a network
 * license service. ValidateProtection resets the shared protection state held in ProtStruct,
 * protData and prodVal before a new evaluation. CheckDongle and CheckProtectionType compare
 * hardware codes against stored values. CheckNetworkLicense asks the remote service only when the
 * protection type is network-active. RunLicenseCheck2 chains the local validation, the network
 * check and a second ValidateLicense call.
 */
using System;
using System.Net.NetworkInformation;
using System.ServiceModel;
using WCFServiceWebRole1;

namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        /// <summary>
        /// When feature flag 4 is not set, nothing is reset and earlier state stays. Otherwise
        /// every result flag, module flag and the protection type are cleared to their failed or
        /// empty values, so a later check must set them again explicitly.
        /// </summary>
        private void ValidateProtection()
        {
            if (!FeatureChecker.FeatureSet.IsFlagSet(4))
            {
                return;
            }
            // Replacing null with an empty string lets later text comparisons on the user code run
            // without a null check.
            if (ProtStruct.USER_CODE_VAL == null)
            {
                ProtStruct.USER_CODE_VAL = "";
            }
            protData.GLOBAL_INIT_OK = false;
            protData.USER_NAME_VAL = "";
            ProtStruct.PROD_PROTTYP_VAL = ProtStruct.PROT_TYP.PROT_TYP_ERROR;
            protData.PROD_DATE_VAL = "";
            protData.PROD_VER_MAX_VAL = "";
            for (int i = 0; i < prodVal.MOD_NUM; i++)
            {
                prodVal.MOD_CODE_VAL[i] = false;
            }
            protData.VERSION_IS_OK = false;
            protData.DATE_IS_OK = false;
            protData.DATE_REV = false;
            protData.WRITE_INCORRECT = false;
        }

        /// <summary>
        /// With useDongle true, the result is a prefix plus the dongle code, or a fixed string when
        /// the code is empty or reading throws. Otherwise adapters are scanned and one adapter's
        /// address is kept by type preference, then a suffix is appended.
        /// </summary>
        private static string GetMacAddress(bool useDongle)
        {
            string address = "";
            try
            {
                if (useDongle)
                {
                    address = ReadDongleCode();
                    if (TextEquals(address, ""))
                    {
                        return FeatureChecker.FeatureSet.GetString(682);
                    }
                    return string.Concat(FeatureChecker.FeatureSet.GetString(672), address);
                }
            }
            catch (Exception ex)
            {
                ReportError(ErrId.ERR_NoDongle, GetErrorText(ex), FeatureChecker.FeatureSet.GetString(692));
                return FeatureChecker.FeatureSet.GetString(700);
            }

            // If useDongle is false, or no adapter matches a handled type, address stays empty and
            // only the suffix is returned.
            PrepareAdapterScan();
            NetworkInterface[] adapters = GetAdapters();
            NetworkInterfaceType chosenType = NetworkInterfaceType.Unknown;
            // Preference runs Ethernet3Megabit > Ethernet > GigabitEthernet > Wireless80211, and
            // other types are ignored. For adapters [Wireless80211, Ethernet, GigabitEthernet],
            // the wireless address is taken first, then Ethernet replaces it, and gigabit is
            // skipped.
            foreach (NetworkInterface adapter in adapters)
            {
                adapter.GetIPProperties();
                NetworkInterfaceType adapterType = adapter.NetworkInterfaceType;
                switch (adapterType)
                {
                    case NetworkInterfaceType.Ethernet3Megabit:
                        address = string.Concat(FeatureChecker.FeatureSet.GetString(710), adapter.GetPhysicalAddress().ToString());
                        chosenType = adapterType;
                        break;
                    case NetworkInterfaceType.Ethernet:
                        // A later Ethernet adapter replaces an earlier Ethernet choice unless its
                        // adapter text matches both configured strings. Nothing replaces a
                        // 3-megabit choice.
                        if (chosenType != NetworkInterfaceType.Ethernet3Megabit
                            && (chosenType != NetworkInterfaceType.Ethernet
                                || !TextMatches(GetAdapterText(adapter), FeatureChecker.FeatureSet.GetString(720))
                                || !TextMatches(GetAdapterText(adapter), FeatureChecker.FeatureSet.GetString(732))))
                        {
                            address = string.Concat(FeatureChecker.FeatureSet.GetString(748), GetAdapterAddress(adapter).ToString());
                            chosenType = adapterType;
                        }
                        break;
                    case NetworkInterfaceType.GigabitEthernet:
                        if (chosenType != NetworkInterfaceType.Ethernet3Megabit
                            && chosenType != NetworkInterfaceType.Ethernet)
                        {
                            address = string.Concat(FeatureChecker.FeatureSet.GetString(758), GetAdapterAddress(adapter).ToString());
                            chosenType = adapterType;
                        }
                        break;
                    case NetworkInterfaceType.Wireless80211:
                        if (chosenType != NetworkInterfaceType.Ethernet3Megabit
                            && chosenType != NetworkInterfaceType.Ethernet
                            && chosenType != NetworkInterfaceType.GigabitEthernet)
                        {
                            address = string.Concat(FeatureChecker.FeatureSet.GetString(768), GetAdapterAddress(adapter).ToString());
                            chosenType = adapterType;
                        }
                        break;
                }
            }
            return string.Concat(address, GetAddressSuffix());
        }

        /// <summary>
        /// Protection types other than dongle pass without touching hardware. For a dongle, the
        /// dongle-based hardware code must satisfy IsValidCode.
        /// </summary>
        internal bool CheckDongle(bool showError)
        {
            if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_DONGLE)
            {
                return true;
            }
            if (IsValidCode(GetHardwareCode(true), FeatureChecker.FeatureSet.GetString(778)))
            {
                return true;
            }
            if (showError)
            {
                ReportError(ErrId.ERR_NoDongle, FeatureChecker.FeatureSet.GetString(788), FeatureChecker.FeatureSet.GetString(896));
            }
            return false;
        }

        internal bool CheckProtectionType(bool showError)
        {
            // NONE and FLOAT_INACTIVE always fail. Other non-dongle types pass. A dongle passes
            // only when the stored computer code equals the current dongle-based hardware code.
            if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_NONE
                && ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_FLOAT_INACTIVE)
            {
                if (ProtStruct.PROD_PROTTYP_VAL != ProtStruct.PROT_TYP.PROT_TYP_DONGLE)
                {
                    return true;
                }
                if (TextEquals(ProtStruct.COMP_CODE_VAL, GetHardwareCode(true)))
                {
                    return true;
                }
            }
            if (showError)
            {
                ReportError(ErrorsCodes.NotAutorized, FeatureChecker.FeatureSet.GetString(904));
            }
            return false;
        }

        internal bool CheckNetworkLicense()
        {
            // LicenseVerified is true only while a check is in progress. Every return path sets it
            // back to false.
            LicenseVerified = true;
            // Only the network-active type contacts the service. Every other type returns true
            // with no call.
            if (ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_NETWORK_ACTIVE)
            {
                ShowStatus(StatusBeforeConnect());
                try
                {
                    IService1 client = CreateServiceClient();
                    string hardwareInfo;
                    string systemInfo;
                    GetSystemInfo(out hardwareInfo, out systemInfo);
                    LogBegin(LogInfo, FeatureChecker.FeatureSet.GetString(912));
                    ErrorsCodes result = CheckServiceLicense(client, ProdValues.ProtStructVProd.PROD_CODE, ProtStruct.USER_CODE_VAL, ProtStruct.COMP_CODE_VAL, hardwareInfo, GetHardwareCode(false), systemInfo);
                    // The channel is closed before the result is inspected, so it is released on
                    // both the success path and the error-result path.
                    CloseChannel((IClientChannel)client);
                    if (result != ErrorsCodes.NoError)
                    {
                        LogText(LogInfo, result.ToString());
                        HandleLicenseError(result, FeatureChecker.FeatureSet.GetString(950));
                        LicenseVerified = false;
                        return false;
                    }
                    EndLog(LogInfo);
                    ShowStatus(StatusAfterCheck());
                }
                catch (Exception ex)
                {
                    LogInfo.EndError(GetErrorText(ex));
                    ReportError(ErrId.ERR_NoInternet, ex.Message, FeatureChecker.FeatureSet.GetString(958));
                    LicenseVerified = false;
                    return false;
                }
            }
            LicenseVerified = false;
            return true;
        }

        /// <summary>
        /// The network check runs for its side effects, and its return value does not affect the
        /// result. The second ValidateLicense call decides the outcome only when the first
        /// validation passed.
        /// </summary>
        internal bool RunLicenseCheck2()
        {
            bool valid = ValidateLicense(false);
            CheckNetworkLicense();
            if (valid)
            {
                return ValidateLicense(1, 0);
            }
            // When the first validation failed but WRITE_INCORRECT is set, the second validation
            // still runs, yet the method returns false regardless.
            if (protData.WRITE_INCORRECT)
            {
                ValidateLicense(1, 0);
            }
            return false;
        }
    }
}
