/*
 * Keeps a per-product license file in a subfolder of the machine-wide application-data folder and
 * moves its contents to and from the shared protData, ProtStruct and prodVal state.
 * ValidateLicense picks its work from auskz: 0 reads and checks the file, 1 writes the current
 * state to it, and 2 deletes it. The file holds XOR-encoded text of '#'-terminated fields: one T/F
 * flag per module, then thirteen fixed fields. Both the read and the write tie the license to the
 * machine by building the same MAC-address, user-name and product-code string.
 */
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;
using System.Management;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using AuxEncrypt;
using AuxTools;
using NorvaRo.Licensing.ProdValues;
using CodeGen;
using Core;
using Hardlock;
using Hardlock.Basic;
using System.Security.Cryptography;

namespace NorvaRo.Licensing {
    public partial class ProtTools
    {
        /// <summary>
        /// auskz selects the mode; pol only matters when writing, where a nonzero value stores an
        /// empty user-code field. Any auskz other than 0, 1 or 2 returns true without touching the
        /// file.
        /// </summary>
        internal bool ValidateLicense(int auskz, int pol = 0)
        {
            string protDir = System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData) + "\\QuavaRia\\";
            string protPath = protDir + "sekr_" + NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE + ".dat";
            int mauskz = auskz;

            switch (mauskz)
            {
                case 0:
                    ValidateProtection();
                    if (!File.Exists(protPath))
                    {
                        SetCurrentDateParts();
                        return false;
                    }

                    // A missing file returns false after SetCurrentDateParts, so the read path
                    // only runs on an existing file.
                    BinaryReader mBinaryReaderProgPath = new BinaryReader(File.Open(protPath, FileMode.Open));
                    try
                    {
                        byte[] mbyteApplicationPath;
                        try
                        {
                            // The whole stream is read in one call, so the decoded text covers
                            // every byte in the file.
                            int mBytesApplicationPath = (int)mBinaryReaderProgPath.BaseStream.Length;
                            mbyteApplicationPath = mBinaryReaderProgPath.ReadBytes(mBytesApplicationPath);
                        }
                        catch (Exception e)
                        {
                            // After a failed read the file is deleted, so the next read with mode
                            // 0 finds no file.
                            mBinaryReaderProgPath.Close();
                            File.Delete(protPath);
                            ReportError(ProtTools.ErrId.ERR_NoInternet, e.Message, "Reading the license file failed.");
                            return false;
                        }

                        string dec1;
                        DecodeXor(mbyteApplicationPath, out dec1);

                        string[] m_stringcode = dec1.Split('#');
                        int index;

                        // All module flags are cleared first, so a module whose flag is missing
                        // from the file stays off.
                        for (index = 0; index < prodVal.MOD_NUM; index++) 
                            prodVal.MOD_CODE_VAL[index] = false;

                        // Leading tokens that are exactly "T" or "F" are module flags, and the
                        // loop stops at the first other token. Flags past the end of MOD_CODE_VAL
                        // are counted but not stored.
                        for (index = 0; index < m_stringcode.Length; index++)
                        {
                            if ((m_stringcode[index] != "T") && (m_stringcode[index] != "F"))
                                break;

                            if (index < prodVal.MOD_CODE_VAL.Length)
                                prodVal.MOD_CODE_VAL[index] = m_stringcode[index] == "T";
                        }
                        // After the flags come thirteen named fields, and the last field's '#'
                        // leaves one empty token at the end, so 14 + index tokens are required.
                        // For example, three flags need 3 + 13 + 1 = 17 tokens, and any other
                        // count rejects the file.
                        if (m_stringcode.Length != 14 + index)
                            return false;

                        protData.USER_NAME_VAL = m_stringcode[index++];
                        ProtStruct.USER_CODE_VAL = m_stringcode[index++];
                        protData.PROD_VER_MAX_VAL = m_stringcode[index++];
                        protData.PROD_DATE_VAL = m_stringcode[index++];
                        string sx = m_stringcode[index++];
                        // The protection type is stored as its numeric value, so text that is not
                        // a number throws out of this method.
                        ProtStruct.PROD_PROTTYP_VAL = (ProtStruct.PROT_TYP)Convert.ToUInt32(sx);

                        protData.PROD_DAT_YEAR_L = m_stringcode[index++];
                        protData.PROD_DAT_MONTH_L = m_stringcode[index++];
                        protData.PROD_DAT_DAY_L = m_stringcode[index++];

                        protData.PROD_DAT_YEAR_0 = m_stringcode[index++];
                        protData.PROD_DAT_MONTH_0 = m_stringcode[index++];
                        protData.PROD_DAT_DAY_0 = m_stringcode[index++];
                        protData.PROD_VIRTUAL_MACHINE = m_stringcode[index++] == "T" ? true : false;
                        ProtStruct.COMP_CODE_VAL = m_stringcode[index++];
                        // CheckProductValidity is given the same MAC, user-name and product-code
                        // string that the write path passes to SaveProductRegistration.
                        if (!CheckProductValidity(GetMacAddress(false) + protData.USER_NAME_VAL + NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE))
                            return false;
                        // The stored computer code must equal the current MAC address, read the
                        // dongle way when the protection type is dongle, so a file copied to
                        // another machine is rejected.
                        if (ProtStruct.COMP_CODE_VAL != GetMacAddress(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE))
                            return false;

                        if (ProtStruct.COMP_CODE_VAL == "T")
                            return false;

                        // An empty first-use year means no first date was recorded yet, so both
                        // the first date and the last date are set to today.
                        if (protData.PROD_DAT_YEAR_0 == "")
                        {
                            DateTime mDateTimeLokalVirtuell = DateTime.Now;
                            protData.PROD_DAT_YEAR_0 = protData.PROD_DAT_YEAR_L = mDateTimeLokalVirtuell.Year.ToString();
                            protData.PROD_DAT_MONTH_0 = protData.PROD_DAT_MONTH_L = mDateTimeLokalVirtuell.Month.ToString();
                            protData.PROD_DAT_DAY_0 = protData.PROD_DAT_DAY_L = mDateTimeLokalVirtuell.Day.ToString();
                        }
                    }
                    finally
                    {
                        if (mBinaryReaderProgPath != null)
                            mBinaryReaderProgPath.Dispose();
                    }
                    break;
                case 1:
                    // Writing needs either a pending write (WRITE_INCORRECT) or a completed
                    // initialisation (GLOBAL_INIT_OK), and it also needs a passing dongle check.
                    if (!protData.WRITE_INCORRECT && !protData.GLOBAL_INIT_OK)
                        return false;
                    if (!CheckDongle(true))
                        return false;
                    try
                    {
                        if (!File.Exists(protPath))
                        {
                            System.Security.Principal.SecurityIdentifier sid = new System.Security.Principal.SecurityIdentifier(WellKnownSidType.WorldSid, null);
                            FileSystemAccessRule fsAccessRule = new FileSystemAccessRule(sid, FileSystemRights.FullControl, InheritanceFlags.None, PropagationFlags.None, AccessControlType.Allow);

                            string[] subPaths = Path.GetDirectoryName(protPath).Split('\\');
                            // The loop starts at index 1 so that the drive root is never created.
                            // Each missing folder receives its parent's access rules plus full
                            // control for the world SID, so any user can reach the file later.
                            for (int i = 1; i < subPaths.Length; i++)
                            {
                                var subPath = string.Join("\\", subPaths.Take(i + 1));
                                if (!Directory.Exists(subPath))
                                {
                                    Directory.CreateDirectory(subPath);
                                    DirectorySecurity ds = (DirectorySecurity)new DirectoryInfo(Path.GetDirectoryName(subPath)).GetAccessControl();
                                    ds.AddAccessRule(fsAccessRule);
                                    new DirectoryInfo(subPath).SetAccessControl(ds);
                                }
                            }
                            // An empty file is created first so that the same world full-control
                            // rule can be set on it before it is opened for writing.
                            File.Open(protPath, FileMode.OpenOrCreate).Close();
                            var fileSecurity = new System.IO.FileInfo(protPath).GetAccessControl();
                            fileSecurity.SetAccessRule(fsAccessRule);
                            new FileInfo(protPath).SetAccessControl(fileSecurity);
                        }

                        BinaryWriter mBinaryWriterProgPath = new BinaryWriter(File.Open(protPath, FileMode.Open));
                        try
                        {
                            // The fields are written in the order the read path expects, and each
                            // one ends with '#'. A nonzero pol adds a bare '#', which keeps the
                            // field count intact with an empty user code.
                            var decText = "";
                            for (int i = 0; i < prodVal.MOD_NUM; i++)
                                decText += (prodVal.MOD_CODE_VAL[i] ? "T" : "F") + "#";
                            decText += protData.USER_NAME_VAL + "#";
                            if (pol != 0)
                                decText += "#";
                            else
                                decText += ProtStruct.USER_CODE_VAL + "#";
                            decText += protData.PROD_VER_MAX_VAL + "#";
                            decText += protData.PROD_DATE_VAL + "#";
                            decText += (int)ProtStruct.PROD_PROTTYP_VAL + "#";
                            decText += protData.PROD_DAT_YEAR_L + "#";
                            decText += protData.PROD_DAT_MONTH_L + "#";
                            decText += protData.PROD_DAT_DAY_L + "#";
                            decText += protData.PROD_DAT_YEAR_0 + "#";
                            decText += protData.PROD_DAT_MONTH_0 + "#";
                            decText += protData.PROD_DAT_DAY_0 + "#";
                            decText += (protData.PROD_VIRTUAL_MACHINE ? "T" : "F") + "#";
                            // The computer code is the current MAC address, read the same way the
                            // read path compares it, not the value loaded earlier.
                            decText += GetMacAddress(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE) + "#";
                            EncodeXor(decText, out byte[] encText);

                            // A length prefix is written before the encoded bytes.
                            mBinaryWriterProgPath.Write(encText.Length);
                            mBinaryWriterProgPath.Write(encText);

                            SaveProductRegistration(GetMacAddress(false) + protData.USER_NAME_VAL + NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE);
                            // The pending-write flag is cleared only after the file and the
                            // registration have both been written.
                            protData.WRITE_INCORRECT = false;
                        }
                        finally
                        {
                            if (mBinaryWriterProgPath != null)
                                mBinaryWriterProgPath.Dispose();
                        }
                    }
                    catch
                    {
                        // Any failure while creating, securing or writing the file is reported
                        // only as false.
                        return false;
                    }
                    break;
                case 2:
                    ValidateProtection();
                    // Deleting a file that does not exist does not throw, so the result reports
                    // whether the file is gone afterwards.
                    File.Delete(protPath);
                    return !File.Exists(protPath);
            }

            return true;
        }
    }
}
