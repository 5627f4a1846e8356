/*
 * Stores and checks the licence record in an encrypted file under the common application data
 * folder, using one method whose mode argument picks the action: 0 reads and checks, 1 writes, 2
 * deletes. Mode 0 decrypts the file into shared licence fields on ProtStruct, prodVal and
 * FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL. It then checks the result against the current machine code
 * and a stored user key. Mode 1 builds the same '#'-separated record from those fields, encrypts
 * it and stores the user key that mode 0 later checks, so both modes must keep the same field
 * order.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using NorvaRo.Licensing.ProdValues;

namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool FileProt(int mode)
        {
            // Every mode uses the same folder and file path, which depends only on the common
            // application data folder and ProtStructVProd.PROD_CODE.
            string sPath = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + Strings.Get(966);
            string sFilePath = string.Concat(sPath, Strings.Get(1006), ProtStructVProd.PROD_CODE, Strings.Get(1012));

            switch (mode)
            {
                case 0:
                    InitProtection();
                    if (!File.Exists(sFilePath))
                    {
                        OnProtFileMissing();
                        return false;
                    }
                    // The file holds a 32-bit length followed by that many encrypted bytes, the
                    // same layout mode 1 writes with BinaryWriter.
                    using (BinaryReader reader = new BinaryReader(File.Open(sFilePath, FileMode.Open)))
                    {
                        byte[] bytCrypt;
                        try
                        {
                            int lenRead = reader.ReadInt32();
                            bytCrypt = reader.ReadBytes(lenRead);
                        }
                        catch (Exception ex)
                        {
                            // The reader is closed before File.Delete so that this method's own
                            // open handle does not block the deletion of the unreadable file.
                            reader.Close();
                            File.Delete(sFilePath);
                            ShowError(ProtTools.ErrId.ERR_NoInternet, ex.Message, Strings.Get(1024));
                            return false;
                        }

                        string str;
                        DecryptProtString(bytCrypt, out str);
                        string[] strRecv = str.Split('#');

                        int idx;
                        // All module flags are cleared first, so any module without a token in the
                        // file stays off.
                        for (idx = 0; idx < prodVal.MOD_NUM; idx++)
                        {
                            prodVal.MOD_CODE_VAL[idx] = false;
                        }
                        // Leading tokens count as module flags while each one equals one of two
                        // marker strings, and the first other token stops the loop. idx then holds
                        // the number of flag tokens. Only one marker turns a flag on, and the
                        // guard below ignores tokens beyond the flag array.
                        for (idx = 0; idx < strRecv.Length; idx++)
                        {
                            if (strRecv[idx] != Strings.Get(1032) && strRecv[idx] != Strings.Get(1038))
                                break;
                            if (idx < prodVal.MOD_CODE_VAL.Length)
                                prodVal.MOD_CODE_VAL[idx] = (strRecv[idx] == Strings.Get(1044));
                        }
                        // After the flags there must be exactly 14 more elements, and the code
                        // reads 13 of them. For example, 5 flag tokens require 19 elements in
                        // total, and any other count rejects the file before a field is assigned.
                        if (strRecv.Length != 14 + idx)
                            return false;

                        FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.USER_NAME_VAL = strRecv[idx++];
                        ProtStruct.USER_CODE_VAL = strRecv[idx++];
                        FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VER_MAX_VAL = strRecv[idx++];
                        FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DATE_VAL = strRecv[idx++];
                        string sAux = strRecv[idx++];
                        // The protection type is stored as its integer value, the same value mode
                        // 1 writes with the (int) cast.
                        ProtStruct.PROD_PROTTYP_VAL = (ProtStruct.PROT_TYP)Convert.ToInt32(sAux);
                        FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_L = strRecv[idx++];
                        FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_L = strRecv[idx++];
                        FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_L = strRecv[idx++];
                        FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_0 = strRecv[idx++];
                        FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_0 = strRecv[idx++];
                        FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_0 = strRecv[idx++];
                        FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VIRTUAL_MACHINE = (strRecv[idx++] != Strings.Get(1050));
                        ProtStruct.COMP_CODE_VAL = strRecv[idx++];

                        // The key checked here is built from the non-dongle machine code, the user
                        // name and the product code, the same string mode 1 passes to
                        // StoreUserKey.
                        if (!CheckUserKey(GetCompCode(false) + FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.USER_NAME_VAL + ProtStructVProd.PROD_CODE))
                            return false;

                        // The machine code saved in the file must match the one computed now. It
                        // is computed in dongle form only when the protection type is
                        // PROT_TYP_DONGLE, which mirrors how mode 1 computed it on write.
                        if (ProtStruct.COMP_CODE_VAL != GetCompCode(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE))
                            return false;

                        if (ProtStruct.COMP_CODE_VAL == Strings.Get(1056))
                            return false;

                        // An empty start year means no dates were recorded, so both date sets are
                        // set to today. For example, on a date with year 2024, month 3 and day 9,
                        // each of the six fields gets "2024", "3" or "9".
                        if (FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_0 == "")
                        {
                            DateTime cDate = DateTime.Now;
                            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_0 = FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_L = cDate.Year.ToString();
                            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_0 = FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_L = cDate.Month.ToString();
                            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_0 = FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_L = cDate.Day.ToString();
                        }
                    }
                    return true;

                case 1:
                    // Writing goes ahead only when WRITE_INCORRECT or GLOBAL_INIT_OK is set, and
                    // IsHardDongle(true) must also succeed.
                    if (!FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.WRITE_INCORRECT && !FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.GLOBAL_INIT_OK)
                        return false;
                    if (!IsHardDongle(true))
                        return false;
                    try
                    {
                        if (!File.Exists(sFilePath))
                        {
                            SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
                            FileSystemAccessRule everyoneFileSystemAccessRule = new FileSystemAccessRule(everyone,
                                FileSystemRights.FullControl,
                                InheritanceFlags.None,
                                PropagationFlags.None,
                                AccessControlType.Allow);

                            // Each missing folder on the path is created in turn and given an
                            // allow rule for Everyone. The loop starts at 1 and takes i + 1
                            // segments, so the first segment is never created on its own. For
                            // example, three segments give two candidate paths of two and three
                            // segments.
                            String[] pathArray = Path.GetDirectoryName(sFilePath).Split('\\');
                            for (int i = 1; i < pathArray.Length; i++)
                            {
                                String dirpath = String.Join(Strings.Get(1066), pathArray.Take(i + 1));
                                if (!Directory.Exists(dirpath))
                                {
                                    Directory.CreateDirectory(dirpath);
                                    DirectorySecurity directoryInfo = new DirectoryInfo(dirpath).GetAccessControl();
                                    directoryInfo.AddAccessRule(everyoneFileSystemAccessRule);
                                    new DirectoryInfo(dirpath).SetAccessControl(directoryInfo);
                                }
                            }

                            // File.Create returns an open stream, which is closed at once so the
                            // access rule can be added and the file reopened below.
                            File.Create(sFilePath).Close();
                            FileSecurity fSecurity = new FileInfo(sFilePath).GetAccessControl();
                            fSecurity.AddAccessRule(everyoneFileSystemAccessRule);
                            //Setting new access control rule to existing file
                            FileInfo fileInfo = new FileInfo(sFilePath);
                            fileInfo.SetAccessControl(fSecurity);
                        }

                        // FileMode.Open writes from the start of the existing file.
                        using (BinaryWriter writer = new BinaryWriter(File.Open(sFilePath, FileMode.Open)))
                        {
                            string str = "";
                            // Each module flag becomes one token followed by a separator, in index
                            // order, which is the layout the mode 0 loop parses.
                            for (int i_prod_num = 0; i_prod_num < prodVal.MOD_NUM; i_prod_num++)
                            {
                                str += (prodVal.MOD_CODE_VAL[i_prod_num] ? Strings.Get(1078) : Strings.Get(1072)) + Strings.Get(1084);
                            }
                            str += FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.USER_NAME_VAL + Strings.Get(1090);
                            str += ProtStruct.USER_CODE_VAL + Strings.Get(1096);
                            str += FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VER_MAX_VAL + Strings.Get(1102);
                            str += FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DATE_VAL + Strings.Get(1108);
                            str += ((int)ProtStruct.PROD_PROTTYP_VAL).ToString() + Strings.Get(1114);
                            str += FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_L + Strings.Get(1120);
                            str += FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_L + Strings.Get(1126);
                            str += FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_L + Strings.Get(1132);
                            str += FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_YEAR_0 + Strings.Get(1138);
                            str += FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_MONTH_0 + Strings.Get(1144);
                            str += FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_DAT_DAY_0 + Strings.Get(1150);
                            str += (FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.PROD_VIRTUAL_MACHINE ? Strings.Get(1162) : Strings.Get(1156)) + Strings.Get(1168);
                            // The current machine code is written in the same form that mode 0
                            // compares it against.
                            str += GetCompCode(ProtStruct.PROD_PROTTYP_VAL == ProtStruct.PROT_TYP.PROT_TYP_DONGLE) + Strings.Get(1174);

                            byte[] bytCrypt;
                            EncryptProtString(str, out bytCrypt);
                            writer.Write(bytCrypt.Length);
                            writer.Write(bytCrypt);

                            // The stored key is what mode 0 later checks with CheckUserKey.
                            // Clearing WRITE_INCORRECT afterwards means a later write needs
                            // GLOBAL_INIT_OK to be set.
                            StoreUserKey(GetCompCode(false) + FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.USER_NAME_VAL + ProtStructVProd.PROD_CODE);
                            FKCKEDBGEFJBCFFDMGNPADKFDMGJJAILHCHL.WRITE_INCORRECT = false;
                        }
                    }
                    catch
                    {
                        // Any exception during folder creation, access-rule changes or writing
                        // makes the method return false.
                        return false;
                    }
                    return true;

                case 2:
                    InitProtection();
                    // The result reports whether the file is gone after the delete, and
                    // File.Delete does not throw when the file is already missing.
                    File.Delete(sFilePath);
                    return !File.Exists(sFilePath);

                default:
                    // Unknown modes do nothing and return true.
                    return true;
            }
        }
    }
}
