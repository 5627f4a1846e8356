/*
 * Host-side helpers for a hardware token: a checksum that fills and verifies bytes 4 to 15 of a
 * 16-byte block, a session key built from two Rijndael encryptions, an XOR pad for block
 * encryption, and a pool-based random generator, plus thin wrappers that forward to LibWrap. The
 * block and key routines keep no state and work in place on the caller's arrays. The random
 * generator keeps its keys, counter and 32 entropy pools in static fields. TVTT_RandInit loads
 * that state from an init table, TVTT_Randomize folds entropy into the pools, and TVTT_Rand
 * reseeds from pools with enough entropy, emits a block and rolls its keys forward.
 */
namespace GardaRix
{
    /// <summary>
    /// Managed helper for the USB hardware token: block checks, session keys,
    /// block encryption, random numbers and wrappers around the native library.
    /// </summary>
    public class TeleToken
    {
        public const byte TVTT_BLOCK_A = 0;
        public const byte TVTT_BLOCK_B = 1;
        public const byte TVTT_PC2T = 0;
        public const byte TVTT_T2PC = 1;
        /// <summary>
        /// A value of 64 equals the four 16-byte blocks that TVTT_RandInit and TVTT_RandGetInit
        /// work on.
        /// </summary>
        public const byte TVTT_RAND_INIT_TBL_SIZE = 64;

        /// <summary>
        /// Status codes fall into two ranges: ushort multiples of 256 from 256 to 4096 plus 65280,
        /// and small byte values from 17 to 51.
        /// </summary>
        public const byte TVTTS_OK = 0;
        public const ushort TVTTS_INVALID_HANDLE = 256;
        public const ushort TVTTS_NULL_PTR = 512;
        public const ushort TVTTS_BAD_PARAM = 768;
        public const ushort TVTTS_TOO_MANY_OPEN_TOKENS = 1024;
        public const ushort TVTTS_USB_DOES_NOT_EXIST = 1280;
        public const ushort TVTTS_TOKEN_NOT_FOUND = 1536;
        public const ushort TVTTS_TIME_OUT = 1792;
        public const ushort TVTTS_SEQ_EXPIRED = 2048;
        public const ushort TVTTS_ALREADY_OPENED = 2304;
        public const ushort TVTTS_UNKNOWN_ERROR = 4096;
        public const ushort TVTTS_DLL_INIT_FAILED = 65280;
        public const byte TVTTS_NO_OPEN = 17;
        public const byte TVTTS_EXPIRED = 18;
        public const byte TVTTS_DAMAGED = 19;
        public const byte TVTTS_NOT_SUPPORTED = 33;
        public const byte TVTTS_OUT_OF_RANGE = 34;
        public const byte TVTTS_PROTECTION_NOT_SUPPORTED = 35;
        public const byte TVTTS_PASS_NOT_PERMITTED = 49;
        public const byte TVTTS_NOT_PERMITTED = 50;
        public const byte TVTTS_ACCESS_EXPIRED = 51;

        /// <summary>
        /// Indices run from 0 to 8, and TVTTTI_TABLE_SIZE is one past the last, so a table indexed
        /// by them has 9 entries.
        /// </summary>
        public const byte TVTTTI_ID = 0;
        public const byte TVTTTI_NV_MEM_SIZE = 1;
        public const byte TVTTTI_RAM_SIZE = 2;
        public const byte TVTTTI_PROTECT_MEM_SIZE = 3;
        public const byte TVTTTI_PASS_TABLE_SIZE = 4;
        public const byte TVTTTI_BITS_PER_PASS = 5;
        public const byte TVTTTI_COUNTERS = 6;
        public const byte TVTTTI_BITS_PER_COUNTER = 7;
        public const byte TVTTTI_EXT_VERSION = 8;
        public const byte TVTTTI_TABLE_SIZE = 9;

        /// <summary>
        /// TVTTD_CMD and TVTTD_STATUS share index 0.
        /// </summary>
        public const byte TVTTD_CMD = 0;
        public const byte TVTTD_STATUS = 0;
        public const byte TVTTD_PARAM1 = 1;
        public const byte TVTTD_PARAM2 = 2;
        public const byte TVTTD_PARAM3 = 3;
        public const byte TVTTD_AUTH = 4;

        public const byte TVTTC_OPEN = 1;
        public const byte TVTTC_CLOSE = 2;
        public const byte TVTTC_FORMAT = 15;
        public const byte TVTTC_NVMEM_READ = 17;
        public const byte TVTTC_NVMEM_WRITE = 18;
        public const byte TVTTC_NVMEM_WRITE_PROTECT = 19;
        public const byte TVTTC_NVMEM_PROTECT = 20;
        public const byte TVTTC_NVMEM_DECRYPT_WRITE = 21;
        public const byte TVTTC_VMEM_READ = 145;
        public const byte TVTTC_VMEM_WRITE = 146;
        public const byte TVTTC_ENCRYPT = 33;
        public const byte TVTTC_DECRYPT = 34;
        public const byte TVTTC_CNT_READ = 49;
        public const byte TVTTC_CNT_INC_READ = 50;
        public const byte TVTTC_CNT_DEC_READ = 51;
        public const byte TVTTC_CNT_WRITE = 52;
        public const byte TVTTC_CNT_INC_ENCRYPT_READ = 53;
        public const byte TVTTC_CNT_WRITE_CONFIG = 54;
        public const byte TVTTC_CNT_SET_CONFIG = 55;
        public const byte TVTTC_CNT_CLR_CONFIG = 56;
        public const byte TVTTC_CNT_DECRYPT_WRITE = 57;
        public const byte TVTTC_PASS_WRITE = 65;
        public const byte TVTTC_PASS_WRITE_CONFIG = 66;
        public const byte TVTTC_PASS_SET_CONFIG = 67;
        public const byte TVTTC_PASS_CLR_CONFIG = 68;

        public const byte TVTTCS_CNT_WRITE = 0;
        public const byte TVTTCS_CNT_INC = 1;
        public const byte TVTTCS_CNT_DEC = 2;

        /// <summary>
        /// Each TVTTPC0, TVTTPC1, TVTTCC0 and TVTTCC1 value is a single bit, so values from one
        /// group can be combined with | and tested with &amp;.
        /// </summary>
        public const byte TVTTPC0_TOKEN = 1;
        public const byte TVTTPC0_PASS_WRITE = 2;
        public const byte TVTTPC0_PASS_CONFIG = 4;
        public const byte TVTTPC0_MEM_READ = 8;
        public const byte TVTTPC0_MEM_WRITE = 16;
        public const byte TVTTPC0_ENCRYPT = 32;
        public const byte TVTTPC0_DECRYPT = 64;
        public const byte TVTTPC0_DECRYPT_WRITE = 128;

        public const byte TVTTPC1_CNT_READ = 1;
        public const byte TVTTPC1_CNT_WRITE = 2;
        public const byte TVTTPC1_CNT_CONFIG = 4;
        public const byte TVTTPC1_ENCRYPT_PASS = 8;
        public const byte TVTTPC1_DECRYPT_PASS = 16;
        public const byte TVTTPC1_CNT_ENCRYPT_PASS = 32;
        public const byte TVTTPC1_WRITE_ENABLED = 64;
        public const byte TVTTPC1_CONFIG_ENABLED = 128;

        public const byte TVTTCC0_WRITE = 1;
        public const byte TVTTCC0_READ = 2;
        public const byte TVTTCC0_INC_READ = 4;
        public const byte TVTTCC0_DEC_READ = 8;
        public const byte TVTTCC0_INC_ENCRYPT_READ = 16;
        public const byte TVTTCC0_STOP_AT_ZERO = 32;
        public const byte TVTTCC0_NVMEM_READ = 64;
        public const byte TVTTCC0_NVMEM_WRITE = 128;

        public const byte TVTTCC1_PASS = 1;
        public const byte TVTTCC1_NVMEM_DECRYPT_WRITE = 2;
        public const byte TVTTCC1_CONFIG_ENABLED = 128;

        /// <summary>
        /// These fields hold generator state shared by every caller. RandKeyA and RandKeyB are the
        /// two 16-byte keys, RandCnt is a 128-bit little-endian counter and RandRand holds 32 pools
        /// of 16 bytes. RandRandNr gives each of the 256 possible source numbers its next pool, and
        /// RandRandCnt counts feeds per pool.
        /// </summary>
        public static byte[] RandKeyA = new byte[16];
        public static byte[] RandKeyB = new byte[16];
        public static byte[] RandCnt = new byte[16];
        public static byte[] RandRand = new byte[512];
        public static byte[] RandRandNr = new byte[256];
        public static uint[] RandRandCnt = new uint[32];

        /// <summary>
        /// Fills the check area of a data block from the given data.
        /// </summary>
        /// <param name="DataA">Source data (16 bytes).</param>
        /// <param name="DataB">Block whose check area (bytes 4 to 15) is filled.</param>
        public static void TVTT_Calc(byte[] DataA, ref byte[] DataB)
        {
            int pos;
            int index;

            // The 12-byte check area starts at all 255, so TVTT_Check, which XORs the same inputs
            // again, returns it to all 255 when nothing has changed.
            for (pos = 0; pos < 12; pos++)
            {
                DataB[4 + pos] = 255;
            }

            pos = 0;
            // The 16 data bytes wrap around the 12 check bytes. DataA[0] and DataA[12] both land
            // in DataB[4], and pos ends at 4.
            for (index = 0; index < 16; index++)
            {
                DataB[4 + pos] ^= DataA[index];
                pos = (pos + 1) % 12;
            }

            // The block's own first four bytes are folded in at check positions 4 to 7 (DataB[8]
            // to DataB[11]), so the check also covers them.
            for (index = 0; index < 4; index++)
            {
                DataB[4 + pos] ^= DataB[index];
                pos = (pos + 1) % 12;
            }
        }

        /// <summary>
        /// Verifies the check area of a data block.
        /// </summary>
        /// <param name="DataA">Source data (16 bytes).</param>
        /// <param name="DataB">Block whose check area is verified.</param>
        /// <returns>0 when the block is valid, 1 otherwise.</returns>
        public static byte TVTT_Check(byte[] DataA, ref byte[] DataB)
        {
            int pos = 0;
            int index;

            // This repeats the XOR sequence of TVTT_Calc in place, and equal inputs cancel. A
            // block built by TVTT_Calc from the same DataA and first four bytes therefore ends
            // with every check byte at 255. DataB's check bytes stay overwritten with this result
            // whether the check passes or fails.
            for (index = 0; index < 16; index++)
            {
                DataB[4 + pos] ^= DataA[index];
                pos = (pos + 1) % 12;
            }

            for (index = 0; index < 4; index++)
            {
                DataB[4 + pos] ^= DataB[index];
                pos = (pos + 1) % 12;
            }

            // Any byte other than 255 means the data, the first four bytes or the check area
            // differ from what TVTT_Calc used.
            for (pos = 0; pos < 12; pos++)
            {
                if (DataB[4 + pos] != 255)
                {
                    return 1;
                }
            }

            return 0;
        }

        /// <summary>
        /// Derives the session key from the passwords and random values of both sides.
        /// </summary>
        public static void TVTT_CalcSessionKey(ref byte[] SessionKey, byte[] PassPC, byte[] RandPC, byte[] PassT, byte[] RandT)
        {
            byte[] buffer = new byte[16];
            int index;

            // RandPC is copied into the scratch buffer before encryption under PassT, so the
            // caller's RandPC array is not changed by the in-place call.
            for (index = 0; index < 16; index++)
            {
                buffer[index] = RandPC[index];
            }
            rijndael.rijndaelEncrypt(PassT, ref buffer);

            for (index = 0; index < 16; index++)
            {
                SessionKey[index] = buffer[index];
            }

            // The second half uses the other pairing, RandT under PassPC. The XOR of both results
            // gives SessionKey = E(PassT, RandPC) XOR E(PassPC, RandT), and SessionKey needs at
            // least 16 bytes.
            for (index = 0; index < 16; index++)
            {
                buffer[index] = RandT[index];
            }
            rijndael.rijndaelEncrypt(PassPC, ref buffer);

            for (index = 0; index < 16; index++)
            {
                SessionKey[index] ^= buffer[index];
            }

            // Clears the scratch buffer so the last intermediate value does not stay in it.
            for (index = 0; index < 16; index++)
            {
                buffer[index] = 0;
            }
        }

        /// <summary>
        /// Encrypts or decrypts a block with a pad derived from key, block number and direction.
        /// </summary>
        public static void TVTT_CryptBlock(ref byte[] Block, uint Key, byte[] Pass, byte BlockNr, byte Direction)
        {
            byte[] pad = new byte[16];
            int index;

            // A zero Key leaves the block unchanged. Any non-zero Key is processed, even one whose
            // low 24 bits are zero.
            if (Key == 0u)
            {
                return;
            }

            for (index = 0; index < 16; index++)
            {
                pad[index] = 0;
            }

            // Only the low three bytes of Key go into the pad, least significant first. Key
            // 0x00ABCDEF gives pad bytes EF CD AB, and the top byte is dropped.
            pad[0] = (byte)Key;
            Key >>= 8;
            pad[1] = (byte)Key;
            Key >>= 8;
            pad[2] = (byte)Key;
            // Block number and direction give a different pad for each block and each direction
            // under the same Key and Pass.
            pad[3] = BlockNr;
            pad[4] = Direction;
            rijndael.rijndaelEncrypt(Pass, ref pad);

            // XOR with the pad is its own inverse, so a second call with the same Key, Pass,
            // BlockNr and Direction restores the block. The pad is zeroed as it is used.
            for (index = 0; index < 16; index++)
            {
                Block[index] ^= pad[index];
                pad[index] = 0;
            }
        }

        /// <summary>
        /// Initialises the random generator from an init table.
        /// </summary>
        /// <param name="Init">Four 16 byte init blocks.</param>
        public static void TVTT_RandInit(ref byte[][] Init)
        {
            uint index;

            // Init[0] acts as the key and stays unchanged. Init[1] to Init[3] are decrypted in
            // place, so the caller's table is modified.
            for (index = 1u; index < 4u; index++)
            {
                rijndael.rijndaelDecrypt(Init[0], ref Init[index]);
            }

            // Each byte of Init[1] to Init[3] is XORed with its flat position in the 64-byte
            // table: index 37 gives Init[2][5] ^= 37.
            for (index = 16u; index < 64u; index++)
            {
                Init[index / 16u][index % 16u] ^= (byte)index;
            }

            // The three blocks become key A, key B and the counter. The pools and their counts are
            // left as they are.
            for (index = 0u; index < 16u; index++)
            {
                RandKeyA[index] = Init[1][index];
                RandKeyB[index] = Init[2][index];
                RandCnt[index] = Init[3][index];
            }
        }

        /// <summary>
        /// Fills an init table with random data.
        /// </summary>
        public static void TVTT_RandGetInit(ref byte[][] Init)
        {
            // Each call advances the generator, so the four blocks differ. Init must hold four
            // arrays of at least 16 bytes.
            TVTT_Rand(ref Init[0]);
            TVTT_Rand(ref Init[1]);
            TVTT_Rand(ref Init[2]);
            TVTT_Rand(ref Init[3]);
        }

        /// <summary>
        /// Feeds entropy from a source into the random pool.
        /// </summary>
        /// <param name="SrcNr">Number of the entropy source.</param>
        /// <param name="Data">Entropy value.</param>
        public static void TVTT_Randomize(byte SrcNr, uint Data)
        {
            byte[] buffer = new byte[16];
            byte[] key = new byte[16];
            int index;

            // Raises the feed count of the pool this source writes next, stopping at uint.MaxValue
            // instead of wrapping to zero.
            if (RandRandCnt[RandRandNr[SrcNr] & 31] != uint.MaxValue)
            {
                RandRandCnt[RandRandNr[SrcNr] & 31]++;
            }

            // Each source walks the 32 pools in turn. On its first call, source 5 writes pool 0 at
            // offset 0, next pool 1 at offset 16, and it wraps after pool 31.
            int offset = (RandRandNr[SrcNr] & 31) * 16;
            RandRandNr[SrcNr] = (byte)((RandRandNr[SrcNr] + 1) & 31);

            for (index = 0; index < 16; index++)
            {
                buffer[index] = 0;
            }

            // The block holds the source number in byte 0 and Data in little-endian order in bytes
            // 1 to 4; the rest stays zero.
            buffer[0] = SrcNr;
            buffer[1] = (byte)Data;
            Data >>= 8;
            buffer[2] = (byte)Data;
            Data >>= 8;
            buffer[3] = (byte)Data;
            Data >>= 8;
            buffer[4] = (byte)Data;

            for (index = 0; index < 16; index++)
            {
                key[index] = RandRand[index + offset];
            }

            // The pool's current contents serve as the key, and the encrypted block replaces the
            // pool, so each new pool value depends on every earlier value fed to it.
            rijndael.rijndaelEncrypt(key, ref buffer);

            for (index = 0; index < 16; index++)
            {
                RandRand[index + offset] = buffer[index];
                buffer[index] = 0;
            }
        }

        /// <summary>
        /// Produces 16 random bytes.
        /// </summary>
        /// <param name="Rand">Target buffer.</param>
        /// <param name="offset">Position in the buffer where the counter is copied.</param>
        public static void TVTT_Rand(ref byte[] Rand, int offset)
        {
            byte[] newKeyA = new byte[16];
            byte[] newKeyB = new byte[16];
            int index;
            byte pos;

            // Reseed the keys from every pool that gathered enough entropy
            for (index = 0; index < 32; index++)
            {
                // Pool i is used only once its feed count exceeds 2 to the power i: pool 0 needs 2
                // feeds and pool 3 needs 9. The count is not reset here, so from then on every
                // call uses that pool.
                if (RandRandCnt[index] > (ulong)(1L << index))
                {
                    // The pool's first 8 bytes seed key A and its last 8 seed key B, with the
                    // upper halves zero. The pool is then cleared so the same bytes are not
                    // reused.
                    for (pos = 0; pos < 8; pos++)
                    {
                        newKeyA[pos] = RandRand[pos + index * 16];
                        newKeyB[pos] = RandRand[pos + 8 + index * 16];
                        newKeyA[pos + 8] = 0;
                        newKeyB[pos + 8] = 0;
                        RandRand[pos + index * 16] = 0;
                        RandRand[pos + 8 + index * 16] = 0;
                    }

                    // Each new key is its seed encrypted under the current key, so the earlier key
                    // still shapes the result.
                    rijndael.rijndaelEncrypt(RandKeyA, ref newKeyA);
                    rijndael.rijndaelEncrypt(RandKeyB, ref newKeyB);

                    for (pos = 0; pos < 16; pos++)
                    {
                        RandKeyA[pos] = newKeyA[pos];
                        RandKeyB[pos] = newKeyB[pos];
                        newKeyA[pos] = 0;
                        newKeyB[pos] = 0;
                    }
                }
            }

            // Output block from the counter
            for (index = 0; index < 16; index++)
            {
                // The output block starts as the current counter value.
                Rand[index + offset] = RandCnt[index];
            }

            // This is a 128-bit little-endian increment. Byte 0 always increases, and a carry
            // moves on only while the lower byte has wrapped to 0: bytes 255,3 become 0,4.
            RandCnt[0]++;
            for (index = 1; index < 16; index++)
            {
                if (RandCnt[index - 1] != 0)
                {
                    break;
                }
                RandCnt[index]++;
            }

            // Encrypting under key A and then key B turns the copied counter into the output.
            rijndael.rijndaelEncrypt(RandKeyA, ref Rand);
            rijndael.rijndaelEncrypt(RandKeyB, ref Rand);

            // New key A from the counter
            for (index = 0; index < 16; index++)
            {
                // Two further counter values, each encrypted under both keys, become the next
                // keys. Each call therefore advances the counter by three and replaces both keys
                // before returning.
                newKeyA[index] = RandCnt[index];
            }

            RandCnt[0]++;
            for (index = 1; index < 16; index++)
            {
                if (RandCnt[index - 1] != 0)
                {
                    break;
                }
                RandCnt[index]++;
            }

            rijndael.rijndaelEncrypt(RandKeyA, ref newKeyA);
            rijndael.rijndaelEncrypt(RandKeyB, ref newKeyA);

            // New key B from the counter
            for (index = 0; index < 16; index++)
            {
                newKeyB[index] = RandCnt[index];
            }

            RandCnt[0]++;
            for (index = 1; index < 16; index++)
            {
                if (RandCnt[index - 1] != 0)
                {
                    break;
                }
                RandCnt[index]++;
            }

            rijndael.rijndaelEncrypt(RandKeyA, ref newKeyB);
            rijndael.rijndaelEncrypt(RandKeyB, ref newKeyB);

            // Both keys are swapped in only after both are computed, because newKeyB must still be
            // made with the old keys.
            for (index = 0; index < 16; index++)
            {
                RandKeyA[index] = newKeyA[index];
                RandKeyB[index] = newKeyB[index];
                newKeyA[index] = 0;
                newKeyB[index] = 0;
            }
        }

        /// <summary>
        /// Produces 16 random bytes at the start of the buffer.
        /// </summary>
        public static void TVTT_Rand(ref byte[] Rand)
        {
            // Writes from index 0, so Rand needs at least 16 bytes.
            TVTT_Rand(ref Rand, 0);
        }

        /// <summary>
        /// Returns LibWrap's value unchanged. The wrappers below do the same, passing their
        /// arguments straight through.
        /// </summary>
        public static uint GetLastError()
        {
            return LibWrap.GetLastError();
        }

        public static void SetLastError(uint dwErrCode)
        {
            LibWrap.SetLastError(dwErrCode);
        }

        public static uint TVTT_GetVersion(ref uint Ver, ref uint SubVer, ref uint ApiVer)
        {
            return LibWrap.TVTT_GetVersion(ref Ver, ref SubVer, ref ApiVer);
        }

        /// <summary>
        /// InKey, InDataA and InDataB are passed by ref, so LibWrap can return results through them
        /// alongside the status.
        /// </summary>
        public static uint TVTT_Talk(uint TokenH, uint TimeOut, uint OutKey, ref byte OutDataA, ref byte OutDataB, ref uint InKey, ref byte InDataA, ref byte InDataB)
        {
            return LibWrap.TVTT_Talk(TokenH, TimeOut, OutKey, ref OutDataA, ref OutDataB, ref InKey, ref InDataA, ref InDataB);
        }

        /// <summary>
        /// TokenH, FeatureTblSize and FeatureTbl are passed by ref and can be filled in by LibWrap.
        /// </summary>
        public static uint TVTT_FindToken(ref uint TokenH, uint TimeOut, uint OwnerID, byte OwnerMsk, byte Skip, ref uint FeatureTblSize, ref uint FeatureTbl)
        {
            return LibWrap.TVTT_FindToken(ref TokenH, TimeOut, OwnerID, OwnerMsk, Skip, ref FeatureTblSize, ref FeatureTbl);
        }

        public static uint TVTT_StartSession(uint TokenH, uint TimeOut)
        {
            return LibWrap.TVTT_StartSession(TokenH, TimeOut);
        }

        public static uint TVTT_EndSession(uint TokenH)
        {
            return LibWrap.TVTT_EndSession(TokenH);
        }

        public static uint TVTT_FreeToken(uint TokenH)
        {
            return LibWrap.TVTT_FreeToken(TokenH);
        }

        /// <summary>
        /// SerialNr is passed by ref so LibWrap can write the result into it.
        /// </summary>
        public static uint TVTT_GetSerialNr(uint TokenH, uint TimeOut, ref byte SerialNr)
        {
            return LibWrap.TVTT_GetSerialNr(TokenH, TimeOut, ref SerialNr);
        }
    }
}
