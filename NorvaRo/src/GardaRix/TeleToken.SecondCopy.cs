using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace GardaRix
{
    /// <summary>
    /// Class TeleToken.
    /// </summary>
    public class TeleToken
    {
        /// <summary>
        /// Block A
        /// </summary>
        public const byte TVTT_BLOCK_A = 0;
        /// <summary>
        /// Block B
        /// </summary>
        public const byte TVTT_BLOCK_B = 1;
        /// <summary>
        /// PC to token
        /// </summary>
        public const byte DirectionPcToToken = 0;
        /// <summary>
        /// Token to PC
        /// </summary>
        public const byte DirectionTokenToPc = 1;
        /// <summary>
        /// Rand. Table size
        /// </summary>
        public const byte TVTT_RAND_INIT_TBL_SIZE = 64;

        /// <summary>
        /// Error code:  OK
        /// </summary>
        public const byte StatusOk = 0x00;
        /// <summary>
        /// Error code:  Invalid handle
        /// </summary>
        public const UInt16 TVTTS_INVALID_HANDLE = 0x0100;
        /// <summary>
        /// Error code:  Null pointer
        /// </summary>
        public const UInt16 TVTTS_NULL_PTR = 0x0200;
        /// <summary>
        /// Error code:  Bad paramter
        /// </summary>
        public const UInt16 TVTTS_BAD_PARAM = 0x0300;
        /// <summary>
        /// Error code:  Too many open tokens
        /// </summary>
        public const UInt16 TVTTS_TOO_MANY_OPEN_TOKENS = 0x400;
        /// <summary>
        /// Error code:  No USB device
        /// </summary>
        public const UInt16 TVTTS_USB_DOES_NOT_EXIST = 0x0500;
        /// <summary>
        /// Error code:  Token not found
        /// </summary>
        public const UInt16 TVTTS_TOKEN_NOT_FOUND = 0x0600;
        /// <summary>
        /// Error code:  Time out
        /// </summary>
        public const UInt16 TVTTS_TIME_OUT = 0x0700;
        /// <summary>
        /// Error code:  Max. Sequences exceeded
        /// </summary>
        public const UInt16 TVTTS_SEQ_EXPIRED = 0x0800;
        /// <summary>
        /// Error code:  Token already opened
        /// </summary>
        public const UInt16 TVTTS_ALREADY_OPENED = 0x0900;
        /// <summary>
        /// Error code:  Unknown Error (maybe open protocol)
        /// </summary>
        public const UInt16 TVTTS_UNKNOWN_ERROR = 0x1000;
        /// <summary>
        /// Error code:  DLL Init
        /// </summary>
        public const UInt16 TVTTS_DLL_INIT_FAILED = 0xff00;

        /// <summary>
        /// Token state:  Token not opened
        /// </summary>
        public const byte TVTTS_NO_OPEN = 0x11;
        /// <summary>
        /// Token state:  Max. Sequences exceeded
        /// </summary>
        public const byte TVTTS_EXPIRED = 0x12;
        /// <summary>
        /// Token state:  NV memory damaged
        /// </summary>
        public const byte TVTTS_DAMAGED = 0x13;
        /// <summary>
        /// Token state:  Command not supported
        /// </summary>
        public const byte TVTTS_NOT_SUPPORTED = 0x21;
        /// <summary>
        /// Token state:  NV memory addresss out of ramge.
        /// </summary>
        public const byte TVTTS_OUT_OF_RANGE = 0x22;
        /// <summary>
        /// Token state:  Command not supported in current protection level
        /// </summary>
        public const byte TVTTS_PROTECTION_NOT_SUPPORTED = 0x23;
        /// <summary>
        /// Token state:  Wrong pass
        /// </summary>
        public const byte TVTTS_PASS_NOT_PERMITTED = 0x31;
        /// <summary>
        /// Token state:  Action not permitted
        /// </summary>
        public const byte TVTTS_NOT_PERMITTED = 0x32;
        /// <summary>
        /// Token state:  Action expired for this sequence
        /// </summary>
        public const byte TVTTS_ACCESS_EXPIRED = 0x33;

        /// <summary>
        /// Token info memeber:  Token ID
        /// </summary>
        public const byte InfoId = 0x00;
        /// <summary>
        /// Token info memeber:  NV memory size in byte
        /// </summary>
        public const byte TVTTTI_NV_MEM_SIZE = 0x01;
        /// <summary>
        /// Token info memeber:  RAM size in byte
        /// </summary>
        public const byte TVTTTI_RAM_SIZE = 0x02;
        /// <summary>
        /// Token info memeber:  Max protect memeber
        /// </summary>
        public const byte TVTTTI_PROTECT_MEM_SIZE = 0x03;
        /// <summary>
        /// Token info memeber:  Pass table size
        /// </summary>
        public const byte TVTTTI_PASS_TABLE_SIZE = 0x04;
        /// <summary>
        /// Token info memeber:  Bits per pass
        /// </summary>
        public const byte TVTTTI_BITS_PER_PASS = 0x05;
        /// <summary>
        /// Token info memeber:  Counter size
        /// </summary>
        public const byte TVTTTI_COUNTERS = 0x06;
        /// <summary>
        /// Token info memeber:  Bits per counter
        /// </summary>
        public const byte TVTTTI_BITS_PER_COUNTER = 0x07;
        /// <summary>
        /// Token info memeber:  Ext. protocol version
        /// </summary>
        public const byte TVTTTI_EXT_VERSION = 0x08;
        /// <summary>
        /// Token info memeber:  Entries to TVTT_GetInfo function
        /// </summary>
        public const byte TVTTTI_TABLE_SIZE = 0x09;

        /// <summary>
        ///Tele toke data eleement:  Command
        /// </summary>
        public const byte DataCommand = 0x00;
        /// <summary>
        /// Tele toke data eleement:  Status
        /// </summary>
        public const byte TVTTD_STATUS = 0x00;
        /// <summary>
        /// Tele toke data eleement:  Param1
        /// </summary>
        public const byte TVTTD_PARAM1 = 0x01;
        /// <summary>
        /// Tele toke data eleement:  Param2
        /// </summary>
        public const byte TVTTD_PARAM2 = 0x02;
        /// <summary>
        /// Tele toke data eleement:  Param3
        /// </summary>
        public const byte TVTTD_PARAM3 = 0x03;
        /// <summary>
        /// Tele toke data eleement:  Authentification
        /// </summary>
        public const byte TVTTD_AUTH =	0x04;

        /// <summary>
        /// Command:  TVTT_Open
        /// </summary>
        public const byte TVTTC_OPEN =                  0x01;
        /// <summary>
        /// Command:  TVTT_Close
        /// </summary>
        public const byte TVTTC_CLOSE =                 0x02;
        /// <summary>
        /// Command:  TVTT_Format
        /// </summary>
        public const byte TVTTC_FORMAT =                0x0f;
        /// <summary>
        /// Command:  TVTT_NvMemRead
        /// </summary>
        public const byte TVTTC_NVMEM_READ =	        0x11;
        /// <summary>
        /// Command:  TVTT_NvMemWrite
        /// </summary>
        public const byte TVTTC_NVMEM_WRITE =           0x12;
        /// <summary>
        /// Command:  TVTT_NvMemWriteProtect
        /// </summary>
        public const byte TVTTC_NVMEM_WRITE_PROTECT =   0x13;
        /// <summary>
        /// Command:  TVTT_NvMemProtect
        /// </summary>
        public const byte TVTTC_NVMEM_PROTECT =	        0x14;
        /// <summary>
        /// Command:  TVTT_NvMemDecryptWrite
        /// </summary>
        public const byte TVTTC_NVMEM_DECRYPT_WRITE =   0x15;
        /// <summary>
        /// Command:  TVTT_VMemRead
        /// </summary>
        public const byte TVTTC_VMEM_READ =             0x91;
        /// <summary>
        /// Command:  TVTT_VMemWrite
        /// </summary>
        public const byte TVTTC_VMEM_WRITE =            0x92;
        /// <summary>
        /// Command:  TVTT_Encrypt
        /// </summary>
        public const byte TVTTC_ENCRYPT =               0x21;
        /// <summary>
        /// Command:  TVTT_Decrypt
        /// </summary>
        public const byte TVTTC_DECRYPT =               0x22;
        /// <summary>
        /// Command:  TVTT_CntRead
        /// </summary>
        public const byte TVTTC_CNT_READ =              0x31;
        /// <summary>
        /// Command:  TVTT_CntIncRead
        /// </summary>
        public const byte TVTTC_CNT_INC_READ =          0x32;
        /// <summary>
        /// Command:  TVTT_CntDecRead
        /// </summary>
        public const byte TVTTC_CNT_DEC_READ =          0x33;
        /// <summary>
        /// Command:  TVTT_CntWrite
        /// </summary>
        public const byte TVTTC_CNT_WRITE =	            0x34;
        /// <summary>
        /// Command:  TVTT_CntIncEncryptRead
        /// </summary>
        public const byte TVTTC_CNT_INC_ENCRYPT_READ =  0x35;
        /// <summary>
        /// Command:  TVTT_CntWriteConfig
        /// </summary>
        public const byte TVTTC_CNT_WRITE_CONFIG =      0x36;
        /// <summary>
        /// Command:  TVTT_CntSetConfig
        /// </summary>
        public const byte TVTTC_CNT_SET_CONFIG =        0x37;
        /// <summary>
        /// Command:  TVTT_CntClrConfig
        /// </summary>
        public const byte TVTTC_CNT_CLR_CONFIG =        0x38;
        /// <summary>
        /// Command:  TVTT_CntDecryptWrite
        /// </summary>
        public const byte TVTTC_CNT_DECRYPT_WRITE =     0x39;
        /// <summary>
        /// Command:  TVTT_PassWrite
        /// </summary>
        public const byte TVTTC_PASS_WRITE =	        0x41;
        /// <summary>
        /// Command:  TVTT_PassWriteConfig
        /// </summary>
        public const byte TVTTC_PASS_WRITE_CONFIG =     0x42;
        /// <summary>
        /// Command:  TVTT_PassSetConfig
        /// </summary>
        public const byte TVTTC_PASS_SET_CONFIG =       0x43;
        /// <summary>
        /// Command:  TVTT_PassClrConfig
        /// </summary>
        public const byte TVTTC_PASS_CLR_CONFIG =       0x44;

        /// <summary>
        /// Command:  TVTT_CounterSetConfig
        /// </summary>
        public const byte TVTTCS_CNT_WRITE =	0x00;
        /// <summary>
        /// Command:  TVTT_CounterIncSetConfig
        /// </summary>
        public const byte TVTTCS_CNT_INC =	    0x01;
        /// <summary>
        /// Command:  TVTT_CounterDecSetConfig
        /// </summary>
        public const byte TVTTCS_CNT_DEC =	    0x02;

        /// <summary>
        /// TVTTPC0 mask:  Token write enabled
        /// </summary>
        public const byte TVTTPC0_TOKEN =			    0x01;
        /// <summary>
        /// TVTTPC0 mask:  Pass table write enabled
        /// </summary>
        public const byte TVTTPC0_PASS_WRITE =		    0x02;
        /// <summary>
        /// TVTTPC0 mask:  Pass table configuration enabled
        /// </summary>
        public const byte TVTTPC0_PASS_CONFIG =		    0x04;
        /// <summary>
        /// TVTTPC0 mask:  Memory read command enabled
        /// </summary>
        public const byte TVTTPC0_MEM_READ =		    0x08;
        /// <summary>
        /// TVTTPC0 mask:  Memory write command enabled
        /// </summary>
        public const byte TVTTPC0_MEM_WRITE =		    0x10;
        /// <summary>
        /// TVTTPC0 mask:  Encryption command enabled
        /// </summary>
        public const byte TVTTPC0_ENCRYPT =   		    0x20;
        /// <summary>
        /// TVTTPC0 mask:  Decryption enabled
        /// </summary>
        public const byte TVTTPC0_DECRYPT = 		    0x40;
        /// <summary>
        /// TVTTPC0 mask:  Decrypted memory write enabled
        /// </summary>
        public const byte TVTTPC0_DECRYPT_WRITE =	    0x80;

        /// <summary>
        /// TVTTPC1 mask:  Counter read enabled
        /// </summary>
        public const byte TVTTPC1_CNT_READ = 		    0x01;
        /// <summary>
        /// TVTTPC1 mask:  Counter write enabled
        /// </summary>
        public const byte TVTTPC1_CNT_WRITE =		    0x02;
        /// <summary>
        /// TVTTPC1 mask:  Counter configuration enabled
        /// </summary>
        public const byte TVTTPC1_CNT_CONFIG = 	        0x04;
        /// <summary>
        /// TVTTPC1 mask:  Encryption with pass enabled
        /// </summary>
        public const byte TVTTPC1_ENCRYPT_PASS = 	    0x08;
        /// <summary>
        /// TVTTPC1 mask:  Decryption with pass enabled
        /// </summary>
        public const byte TVTTPC1_DECRYPT_PASS = 	    0x10;
        /// <summary>
        /// TVTTPC1 mask:  Counter enabling decryption
        /// </summary>
        public const byte TVTTPC1_CNT_ENCRYPT_PASS =    0x20;
        /// <summary>
        /// TVTTPC1 mask:  Memory writing enabled
        /// </summary>
        public const byte TVTTPC1_WRITE_ENABLED =	    0x40;
        /// <summary>
        /// TVTTPC1 mask:  Sequence configuration enabled
        /// </summary>
        public const byte TVTTPC1_CONFIG_ENABLED = 	0x80;

        /// <summary>
        /// TVTTCC0 mask: Write allowed
        /// </summary>
        public const byte TVTTCC0_WRITE =		        0x01;
        /// <summary>
        /// TVTTCC0 mask: Read allowed
        /// </summary>
        public const byte TVTTCC0_READ =		        0x02;
        /// <summary>
        /// TVTTCC0 mask: Increment after read
        /// </summary>
        public const byte TVTTCC0_INC_READ =		    0x04;
        /// <summary>
        /// TVTTCC0 mask:  Decrement after read
        /// </summary>
        public const byte TVTTCC0_DEC_READ =		    0x08;
        /// <summary>
        /// TVTTCC0 mask:  Increment after encryption
        /// </summary>
        public const byte TVTTCC0_INC_ENCRYPT_READ =    0x10;
        /// <summary>
        /// TVTTCC0 mask:  No decrement to negative values
        /// </summary>
        public const byte TVTTCC0_STOP_AT_ZERO	=       0x20;
        /// <summary>
        /// TVTTCC0 mask:  NV memory read allowed
        /// </summary>
        public const byte TVTTCC0_NVMEM_READ = 	        0x40;
        /// <summary>
        /// TVTTCC0 mask:  NV memory write allowed
        /// </summary>
        public const byte TVTTCC0_NVMEM_WRITE =         0x80;

        /// <summary>
        /// TVTTCC1 mask: Password allowed
        /// </summary>
        public const byte TVTTCC1_PASS =		        0x01;
        /// <summary>
        /// TVTTCC1 mask: The command TVTT_NvMemDecryptWrite is enabled
        /// </summary>
        public const byte TVTTCC1_NVMEM_DECRYPT_WRITE = 0x02;
        /// <summary>
        /// TVTTCC1 mask: Token write enabled
        /// </summary>
        public const byte TVTTCC1_CONFIG_ENABLED =      0x80;



        /// <summary>
        /// Random generator key A.
        /// </summary>
        public static byte[] RandKeyA;
        /// <summary>
        /// Random generator key B.
        /// </summary>
        public static byte[] RandKeyB;
        /// <summary>
        /// Random generator counter.
        /// </summary>
        public static byte[] RandCnt;
        /// <summary>
        /// Random generator entropy pool (32 slots of 16 bytes).
        /// </summary>
        public static byte[] RandRand;
        /// <summary>
        /// Current pool slot per source.
        /// </summary>
        public static byte[] RandomPoolIndices;
        /// <summary>
        /// Number of inputs per pool slot.
        /// </summary>
        public static uint[] RandRandCnt;


        /// <summary>
        /// Initializes a new instance of the <see cref="TeleToken"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TeleToken()
        {
            
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        static TeleToken()
        {
            // Keys and counter are 16 bytes each. The pool has 32 slots of 16 bytes (512 bytes).
            // There is one slot number for each possible source byte (256), and one input count
            // per slot (32).
            RandKeyA = new byte[16];
            RandKeyB = new byte[16];

            RandCnt = new byte[16];
            RandRand = new byte[512];
            RandomPoolIndices = new byte[256];
            RandRandCnt = new uint[32];
        }

        /// <summary>
        /// Fills the check area of a data block from the given data.
        /// </summary>
        /// <param name="DataA">The data a.</param>
        /// <param name="DataB">The data b.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TVTT_Calc(byte[] DataA, ref byte[] DataB)
        {
            int index;

            // The check area is bytes 4 to 15 of DataB and is preset to 0xFF before folding in;
            // bytes 0 to 3 are left untouched and are folded in below. DataA and DataB must each
            // hold at least 16 bytes.
            for (index = 0; index < 12; index++)
                DataB[4 + index] = 0xFF;

            index = 0;

            // The 16 DataA bytes fold cyclically into the 12 check bytes: DataA[0..11] land on
            // positions 0..11 and DataA[12..15] land again on positions 0..3, leaving index at 4.
            for (int i = 0; i < 16; i++)
            {
                DataB[4 + index] ^= DataA[i];
                index = (index + 1) % 12;
            }

            // The first four bytes of DataB then fold onto check positions 4..7, so a change to
            // them also changes the check area.
            for (int i = 0; i < 4; i++)
            {
                DataB[4 + index] ^= DataB[i];
                index = (index + 1) % 12;
            }
        }

        /// <summary>
        /// Verifies the check area of a data block.
        /// </summary>
        /// <param name="DataA">The data a.</param>
        /// <param name="DataB">The data b.</param>
        /// <returns>0 if the check area is valid, otherwise 1.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static byte TVTT_Check(byte[] DataA, ref byte[] DataB)
        {
            int index;

            index = 0;

            // This repeats the folding from TVTT_Calc without the 0xFF preset. XOR applied twice
            // cancels, so the check area comes back to all 0xFF only if it was built by TVTT_Calc
            // over the same DataA and DataB[0..3].
            for (int i = 0; i < 16; i++)
            {
                DataB[4 + index] ^= DataA[i];
                index = (index + 1) % 12;
            }

            for (int i = 0; i < 4; i++)
            {
                DataB[4 + index] ^= DataB[i];
                index = (index + 1) % 12;
            }

            // DataB is changed in place: on success its check area reads all 0xFF afterwards, and
            // on failure it holds the residue, so the caller must not reuse the block's check
            // bytes after this call.
            for (index = 0; index < 12; index++)
            {
                if (DataB[4 + index] != 0xFF)
                    return (0x01);
            }

            return (0x00);
        }

        /// <summary>
        /// Calculates the session key from both passes and random values.
        /// </summary>
        /// <param name="SessionKey">The session key.</param>
        /// <param name="PassPC">The pass pc.</param>
        /// <param name="RandPC">The rand pc.</param>
        /// <param name="PassT">The pass t.</param>
        /// <param name="RandT">The rand t.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TVTT_CalcSessionKey(ref byte[] SessionKey, byte[] PassPC, byte[] RandPC, byte[] PassT, byte[] RandT)
        {
            byte[] temp;

            temp = new byte[16];

            // Each side's random value is encrypted under the other side's pass, and the two
            // results are XOR-ed, so both passes and both random values are needed to form the
            // key. All inputs must hold at least 16 bytes, and SessionKey must already hold 16
            // bytes.
            for (int i = 0; i < 16; i++)
                temp[i] = RandPC[i];

            Cipher.rijndaelEncrypt(PassT, ref temp);

            for (int i = 0; i < 16; i++)
                SessionKey[i] = temp[i];

            for (int i = 0; i < 16; i++)
                temp[i] = RandT[i];

            Cipher.rijndaelEncrypt(PassPC, ref temp);

            for (int i = 0; i < 16; i++)
                SessionKey[i] ^= temp[i];

            // The intermediate value is wiped so only SessionKey holds key material.
            for (int i = 0; i < 16; i++)
                temp[i] = 0x00;
        }

        /// <summary>
        /// Encrypts or decrypts a block with the given key, pass, block number and direction.
        /// </summary>
        /// <param name="Block">The block.</param>
        /// <param name="Key">The key.</param>
        /// <param name="Pass">The pass.</param>
        /// <param name="BlockNr">The block nr.</param>
        /// <param name="Direction">The direction.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TVTT_CryptBlock(ref byte[] Block, UInt32 Key, byte[] Pass, byte BlockNr, byte Direction)
        {
            byte[] temp;

            temp = new byte[16];

            // A Key of zero leaves Block unchanged.
            if (Key != 0)
            {
                for (int i = 0; i < 16; i++)
                    temp[i] = 0;

                // Only the low 24 bits of Key enter the block; for example Key 0x12345678 gives
                // bytes 78 56 34 and the top byte 0x12 is dropped.
                temp[0] = (byte)Key; Key >>= 8;
                temp[1] = (byte)Key; Key >>= 8;
                temp[2] = (byte)Key;
                // BlockNr and Direction make the keystream differ per block and per direction, so
                // block A and block B, and PC-to-token and token-to-PC traffic, never share a
                // keystream under the same Key.
                temp[3] = BlockNr;
                temp[4] = Direction;

                // The encrypted counter block acts as a keystream, so XOR-ing it into Block both
                // encrypts and decrypts; the same call with the same Key, Pass, BlockNr and
                // Direction undoes itself.
                Cipher.rijndaelEncrypt(Pass, ref temp);

                for (int i = 0; i < 16; i++)
                {
                    Block[i] ^= temp[i];
                    // The keystream is wiped as it is used so it does not stay in the buffer.
                    temp[i] = 0;
                }
            }
        }

        /// <summary>
        /// Initializes the random generator from an init table.
        /// </summary>
        /// <param name="Init">The initialize.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TVTT_RandInit(ref byte[][] Init)
        {
            uint index;

            // Init is a table of four 16-byte rows (64 bytes, TVTT_RAND_INIT_TBL_SIZE). Row 0 is
            // used as the key for rows 1 to 3 and is itself left as it is.
            for (index = 1; index < 4; index++)
            {
                Cipher.rijndaelDecrypt(Init[0], ref Init[index]);
            }

            // Each byte of rows 1 to 3 is XOR-ed with its position in the 64-byte table; for
            // example Init[2][5] is XOR-ed with 37. This must run after the decryption above, and
            // Init is changed in place.
            for (index = 16; index < 64; index++)
                Init[index / 16][index % 16] ^= (byte)index;

            // Row 1 becomes key A, row 2 key B and row 3 the counter, replacing any earlier
            // generator state.
            for (index = 0; index < 16; index++)
            {
                RandKeyA[index] = Init[1][index];
                RandKeyB[index] = Init[2][index];

                RandCnt[index] = Init[3][index];
            }
        }

        /// <summary>
        /// Fills an init table with random values.
        /// </summary>
        /// <param name="Init">The initialize.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TVTT_RandGetInit(ref byte[][] Init)
        {
            // Each row is filled by a separate generator call, so the four rows are distinct
            // outputs and the generator state moves on four times.
            TeleToken.TVTT_Rand(ref Init[0]);
            TeleToken.TVTT_Rand(ref Init[1]);
            TeleToken.TVTT_Rand(ref Init[2]);
            TeleToken.TVTT_Rand(ref Init[3]);
        }

        /// <summary>
        /// Mixes a value from the given source into the random pool.
        /// </summary>
        /// <param name="SrcNr">The source nr.</param>
        /// <param name="Data">The data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TVTT_Randomize(byte SrcNr, uint Data)
        {
            byte[] plainText, chipherText;
            byte index;
            uint skip;

            plainText = new byte[16];
            chipherText = new byte[16];

            // Each source byte has its own rotating slot number, masked to 0..31. The slot's input
            // count saturates at 0xFFFFFFFF instead of wrapping back to zero.
            if (RandRandCnt[RandomPoolIndices[SrcNr & 0xFF] & 0x1F] != 0xFFFFFFFF)
                RandRandCnt[RandomPoolIndices[SrcNr & 0xFF] & 0x1F]++;

            // Slot n covers pool bytes n*16 to n*16+15; for example slot 3 gives skip 48. The slot
            // number is read before it is advanced, so this input goes into the current slot and
            // the next input from the same source goes into the following one, wrapping from 31 to
            // 0.
            skip = (uint)((RandomPoolIndices[SrcNr & 0xFF] & 0x1F) * 16);
            RandomPoolIndices[SrcNr] = (byte)((RandomPoolIndices[SrcNr] + 1) & 0x1F);

            for (index = 0; index < 16; index++)
            {
                plainText[index] = 0x00;
            }

            // The block holds the source number followed by Data in little-endian order; for
            // example Data 0x0A0B0C0D gives bytes 0D 0C 0B 0A, and bytes 5 to 15 stay zero.
            plainText[0] = SrcNr;
            plainText[1] = (byte)Data;
            Data >>= 8;
            plainText[2] = (byte)Data;
            Data >>= 8;
            plainText[3] = (byte)Data;
            Data >>= 8;
            plainText[4] = (byte)Data;

            for (index = 0; index < 16; index++)
            {
                chipherText[index] = RandRand[index + skip];
            }

            // The slot's previous content is passed as the key, and the result replaces the slot,
            // so every input depends on all earlier inputs to that slot.
            Cipher.rijndaelEncrypt(chipherText, ref plainText);

            for (index = 0; index < 16; index++)
            {
                RandRand[index + skip] = plainText[index];
                // The plain block is wiped after use.
                plainText[index] = 0x00;
            }
        }

        /// <summary>
        /// Generates 16 random bytes at the given offset.
        /// </summary>
        /// <param name="Rand">The rand.</param>
        /// <param name="offset">The offset.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TVTT_Rand(ref byte[] Rand, Int32 offset)
        {
            int index, index1;
            byte[] temp1, temp2;

            temp1 = new byte[16];
            temp2 = new byte[16];

            for (index = 0; index < 32; index++)
            {
                // Slot i is folded into the keys only once its input count exceeds 2^i: slot 0
                // after more than 1 input, slot 5 after more than 32. Higher slots collect many
                // more inputs before they are used. The count is not reset here, so once past the
                // threshold the slot is folded in on every call.
                if (RandRandCnt[index] > (ulong)(1L << index))
                {
                    for (index1 = 0; index1 < 8; index1++)
                    {
                        // Only the first eight bytes of each half of the slot are taken, with the
                        // upper eight bytes of each temp zeroed. The slot is cleared as it is
                        // read, so the same pool content is never applied twice.
                        temp1[index1] = RandRand[index1 + index * 16];
                        temp2[index1] = RandRand[index1 + 8 + index * 16];
                        temp1[index1 + 8] = 0x00;
                        temp2[index1 + 8] = 0x00;
                        RandRand[index1 + index * 16] = 0x00;
                        RandRand[index1 + 8 + index * 16] = 0x00;
                    }

                    // Key A is replaced by its half encrypted under the old key A, and key B
                    // likewise under the old key B.
                    Cipher.rijndaelEncrypt(RandKeyA, ref temp1);
                    Cipher.rijndaelEncrypt(RandKeyB, ref temp2);

                    for (index1 = 0; index1 < 16; index1++)
                    {
                        RandKeyA[index1] = temp1[index1];
                        RandKeyB[index1] = temp2[index1];
                        temp1[index1] = 0x00;
                        temp2[index1] = 0x00;
                    }
                }
            }

            // Rand needs at least offset + 16 bytes. The output starts as the current counter
            // value, which is then encrypted under key A and then key B.
            for (index = 0; index < 16; index++)
                Rand[index + offset] = RandCnt[index];

            // The counter is a 128-bit little-endian number incremented by one. The carry moves to
            // the next byte only while the previous byte has wrapped to zero; for example FF FF 00
            // … becomes 00 00 01 ….
            RandCnt[0]++;
            for (index = 1; index < 16; index++)
            {
                if (RandCnt[index - 1] != 0)
                    break;
                RandCnt[index]++;
            }

            Cipher.rijndaelEncrypt(RandKeyA, ref Rand);
            Cipher.rijndaelEncrypt(RandKeyB, ref Rand);

            // Two further counter values are encrypted under the current keys and become the new
            // key A and key B, so both keys are replaced after every output block and the counter
            // advances three times per call.
            for (index = 0; index < 16; index++)
                temp1[index] = RandCnt[index];

            RandCnt[0]++;
            for (index = 1; index < 16; index++)
            {
                if (RandCnt[index - 1] != 0)
                    break;
                RandCnt[index]++;
            }

            Cipher.rijndaelEncrypt(RandKeyA, ref temp1);
            Cipher.rijndaelEncrypt(RandKeyB, ref temp1);

            for (index = 0; index < 16; index++)
                temp2[index] = RandCnt[index];

            RandCnt[0]++;
            for (index = 1; index < 16; index++)
            {
                if (RandCnt[index - 1] != 0)
                    break;
                RandCnt[index]++;
            }

            Cipher.rijndaelEncrypt(RandKeyA, ref temp2);
            Cipher.rijndaelEncrypt(RandKeyB, ref temp2);

            // The new keys are copied out before the temporary buffers are wiped.
            for (index = 0; index < 16; index++)
            {
                RandKeyA[index] = temp1[index];
                RandKeyB[index] = temp2[index];
                temp1[index] = 0x00;
                temp2[index] = 0x00;
            }
        }

        /// <summary>
        /// Generates 16 random bytes.
        /// </summary>
        /// <param name="Rand">The rand.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void TVTT_Rand(ref byte[] Rand)
        {
            // Writes the 16 bytes at the start of Rand.
            TVTT_Rand(ref Rand, 0);
        }

        /// <summary>
        /// Gets the last error.
        /// </summary>
        /// <returns>System.UInt32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 GetLastError()
        {
            // Passes through to the native library.
            return LibWrap.GetLastError();
        }

        /// <summary>
        /// Sets the last error.
        /// </summary>
        /// <param name="dwErrCode">The dw error code.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void SetLastError(UInt32 dwErrCode)
        {
            LibWrap.SetLastError(dwErrCode);
        }

        /// <summary>
        /// Gets the version.
        /// </summary>
        /// <param name="Ver">The version.</param>
        /// <param name="SubVer">The sub version.</param>
        /// <param name="ApiVer">The API version.</param>
        /// <returns>System.UInt32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 TVTT_GetVersion(ref UInt32 Ver, ref UInt32 SubVer, ref UInt32 ApiVer)
        {
            // Returns the native status. Ver, SubVer and ApiVer are written by the native call.
            return LibWrap.TVTT_GetVersion(ref Ver, ref SubVer, ref ApiVer);
        }

        /// <summary>
        /// Talks the specified tokenh.
        /// </summary>
        /// <param name="TokenH">The tokenh.</param>
        /// <param name="TimeOut">The time out.</param>
        /// <param name="OutKey">The out key.</param>
        /// <param name="OutDataA">The out data a.</param>
        /// <param name="OutDataB">The out data b.</param>
        /// <param name="InKey">The in key.</param>
        /// <param name="InDataA">The in data a.</param>
        /// <param name="InDataB">The in data b.</param>
        /// <returns>System.UInt32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 TVTT_Talk(UInt32 TokenH, UInt32 TimeOut, UInt32 OutKey, ref byte OutDataA, ref byte OutDataB, ref UInt32 InKey, ref byte InDataA, ref byte InDataB)
        {
            // OutDataA, OutDataB, InDataA and InDataB are passed by reference to their first byte,
            // so the caller must pass the first element of buffers large enough for the protocol's
            // data blocks.
            return LibWrap.TVTT_Talk(TokenH, TimeOut, OutKey, ref OutDataA, ref OutDataB, ref InKey, ref InDataA, ref InDataB);
        }

        /// <summary>
        /// Finds the token.
        /// </summary>
        /// <param name="TokenH">The tokenh.</param>
        /// <param name="TimeOut">The time out.</param>
        /// <param name="OwnerID">The owner identifier.</param>
        /// <param name="OwnerMsk">The owner MSK.</param>
        /// <param name="Skip">The skip.</param>
        /// <param name="FeatureTblSize">Size of the feature TBL.</param>
        /// <param name="FeatureTbl">The feature TBL.</param>
        /// <returns>System.UInt32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 TVTT_FindToken(ref UInt32 TokenH, UInt32 TimeOut, UInt32 OwnerID, byte OwnerMsk, byte Skip, ref UInt32 FeatureTblSize, ref UInt32 FeatureTbl)
        {
            // TokenH is written by the native call. SerialNr is handled the same way below, passed
            // as a reference to the first byte of its buffer.
            return LibWrap.TVTT_FindToken(ref TokenH, TimeOut, OwnerID, OwnerMsk, Skip, ref FeatureTblSize, ref FeatureTbl);
        }

        /// <summary>
        /// Starts the session.
        /// </summary>
        /// <param name="TokenH">The tokenh.</param>
        /// <param name="TimeOut">The time out.</param>
        /// <returns>System.UInt32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 TVTT_StartSession(UInt32 TokenH, UInt32 TimeOut)
        {
            // Returns the native status. TimeOut is passed on unchanged.
            return LibWrap.TVTT_StartSession(TokenH, TimeOut);
        }

        /// <summary>
        /// Ends the session.
        /// </summary>
        /// <param name="TokenH">The tokenh.</param>
        /// <returns>System.UInt32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 TVTT_EndSession(UInt32 TokenH)
        {
            // Returns the native status for the given handle.
            return LibWrap.TVTT_EndSession(TokenH);
        }

        /// <summary>
        /// Frees the token.
        /// </summary>
        /// <param name="TokenH">The tokenh.</param>
        /// <returns>System.UInt32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 TVTT_FreeToken(UInt32 TokenH)
        {
            // Returns the native status for the given handle.
            return LibWrap.TVTT_FreeToken(TokenH);
        }

        /// <summary>
        /// Gets the serial nr.
        /// </summary>
        /// <param name="TokenH">The tokenh.</param>
        /// <param name="TimeOut">The time out.</param>
        /// <param name="SerialNr">The serial nr.</param>
        /// <returns>System.UInt32.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static UInt32 TVTT_GetSerialNr(UInt32 TokenH, UInt32 TimeOut, ref byte SerialNr)
        {
            // SerialNr is passed as a reference to its first byte, so the caller must pass the
            // first element of a buffer large enough for the serial number.
            return LibWrap.TVTT_GetSerialNr(TokenH, TimeOut, ref SerialNr);
        }
    }
}
