/*
 * Encrypts or decrypts one 16-byte block in place with a table-driven Rijndael cipher using a
 * 16-byte key, and also offers thin static wrappers over reflection, Base64, array initialization
 * and calls into other runtime classes. rijndaelEncrypt and rijndaelDecrypt each copy the key and
 * the block into 4x4 grids, run KeyExpansion to build 11 round keys, apply the round steps in
 * forward or reverse order, and write the grid back over the input bytes. GF(2^8) products go from
 * Multiply to GfMultiply, which reads the shared LogTable and ExpTable. SBox, InverseSBox,
 * RoundConstants and ShiftOffsets are the other shared read-only tables.
 */
using System;
using System.Runtime.CompilerServices;

namespace GardaRix
{
    public partial class rijndael
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public rijndael()
        {
            // InitializeRuntime runs before this instance is passed to
            // AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL, on every construction.
            InitializeRuntime();
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this);
        }

        /// <summary>
        /// Multiplies in GF(2^8) by adding logarithms and taking the antilog, so no bitwise
        /// carry-less multiply is needed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static byte GfMultiply(byte left, byte right)
        {
            // Zero has no logarithm, so any product with a zero factor skips the tables and
            // returns 0.
            if (left != 0 && right != 0)
            {
                // The sum of two logs is at most 508, so it fits in an int, and mod 255 wraps it
                // into the table's range. For example, logs 200 and 100 sum to 300, and 300 % 255
                // = 45 reads ExpTable[45].
                return ExpTable[(int)((LogTable[(int)left] + LogTable[(int)right]) % 255)];
            }

            return 0;
        }

        /// <summary>
        /// XORs all 16 cells with the round key. XOR undoes itself, so decryption uses the same
        /// method with the round keys taken in reverse order.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddRoundKey(ref byte[,] state, byte[,] roundKey)
        {
            for (var row = 0; row < 4; row++)
            for (var column = 0; column < 4; column++)
            {
                state[row, column] = (byte)(state[row, column] ^ AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(roundKey, row, column));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void SubBytes(ref byte[,] state, byte[] box)
        {
            for (var row = 0; row < 4; row++)
            for (var column = 0; column < 4; column++)
            {
                // Replaces each cell with the box entry indexed by the byte that
                // AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL returns for that cell. Passing SBox or
                // InverseSBox picks the direction.
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, row, column, box[(int)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, row, column)]);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void MixColumns(ref byte[,] state)
        {
            // Results go into a scratch grid because each output cell reads four cells of its
            // column, and writing in place would feed updated values into later cells.
            var array = new byte[4, 4];
            for (var row = 0; row < 4; row++)
            for (var column = 0; column < 4; column++)
            {
                // Output row r takes 2·s[r] ^ 3·s[r+1] ^ s[r+2] ^ s[r+3] within the same column,
                // with row indices wrapping mod 4.
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(array, row, column, (byte)(Multiply(2, state[row, column]) ^ Multiply(3, state[(row + 1) % 4, column]) ^ AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, (row + 2) % 4, column) ^ AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, (row + 3) % 4, column)));
            }

            for (var row = 0; row < 4; row++)
            for (var column = 0; column < 4; column++)
            {
                // Copies the finished scratch grid back only after every cell has been computed.
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, row, column, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(array, row, column));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void InvMixColumns(ref byte[,] state)
        {
            var array = new byte[4, 4];
            for (var row = 0; row < 4; row++)
            for (var column = 0; column < 4; column++)
            {
                // The coefficients 14, 11, 13 and 9 form the inverse of the 2, 3, 1, 1 pattern in
                // MixColumns, so this step restores a column that MixColumns mixed.
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(array, row, column, (byte)(Multiply(14, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, row, column)) ^ Multiply(11, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, (row + 1) % 4, column)) ^ Multiply(13, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, (row + 2) % 4, column)) ^ Multiply(9, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, (row + 3) % 4, column))));
            }

            for (var row = 0; row < 4; row++)
            for (var column = 0; column < 4; column++)
            {
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, row, column, AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(array, row, column));
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShiftRows(ref byte[,] state, byte direction)
        {
            var array = new byte[4];
            // Row 0 is never rotated, because the loop starts at row 1.
            for (var row = 1; row < 4; row++)
            {
                for (var column = 0; column < 4; column++)
                {
                    // Each cell takes the value from column (column + offset) % 4, with the offset
                    // read through ShiftOffsets for this row and direction. For example, an offset
                    // of 1 moves old column 1 into column 0 and wraps old column 0 into column 3.
                    array[column] = AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, row, (column + AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(ShiftOffsets, 0, row, (int)direction)) % 4);
                }

                // The row is buffered first so that no source cell is overwritten before it has
                // been read.
                for (var column = 0; column < 4; column++)
                {
                    AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(state, row, column, array[column]);
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static int KeyExpansion(byte[,] key, ref byte[][,] roundKeys)
        {
            var array = new byte[4, 4];
            var roundConstantIndex = 0;
            for (var column = 0; column < 4; column++)
            for (var row = 0; row < 4; row++)
            {
                array[row, column] = AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(key, row, column);
            }

            var word = 0;
            // The first four words are the key columns unchanged and fill round key 0. A word n
            // goes to round key n / 4 at column n % 4.
            for (var column = 0; column < 4 && word < 44; column++)
            {
                for (var row = 0; row < 4; row++)
                {
                    roundKeys[word / 4][row, word % 4] = array[row, column];
                }

                word++;
            }

            // Each pass derives four more words, so ten passes take word from 4 to 44 and fill
            // round keys 1 to 10.
            while (word < 44)
            {
                for (var row = 0; row < 4; row++)
                {
                    // Folds into column 0 the S-box of column 3 read one row down with wraparound,
                    // so row 0 uses row 1 and row 3 uses row 0. This is a rotate followed by a
                    // substitute.
                    array[row, 0] = (byte)(array[row, 0] ^ SBox[(int)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(array, (row + 1) % 4, 3)]);
                }

                // Only row 0 receives the round constant, and the index advances once per pass,
                // for ten constants in total.
                array[0, 0] = (byte)(array[0, 0] ^ RoundConstants[roundConstantIndex++]);

                for (var column = 1; column < 4; column++)
                for (var row = 0; row < 4; row++)
                {
                    // Goes left to right, so each column is XORed with its left neighbour after
                    // that neighbour has been updated in this pass.
                    array[row, column] = (byte)(array[row, column] ^ AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(array, row, column - 1));
                }

                for (var column = 0; column < 4 && word < 44; column++)
                {
                    for (var row = 0; row < 4; row++)
                    {
                        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(roundKeys[word / 4], row, word % 4, array[row, column]);
                    }

                    word++;
                }
            }

            // Every path reaches this line, so the method always returns 0 after filling the round
            // keys.
            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int rijndaelEncrypt(byte[] keyTab, ref byte[] data, uint offset)
        {
            // Twelve grids are allocated, but KeyExpansion writes only indices 0 to 10.
            var roundKeys = new byte[12][,];
            for (var i = 0; i < 12; i++)
            {
                roundKeys[i] = new byte[4, 4];
            }

            var array = new byte[4, 4];
            var key = new byte[4, 4];
            byte b = 0;
            // b counts 0 to 15 as row*4+column, so the grids are filled row by row. keyTab needs
            // at least 16 bytes and data needs at least offset+16 bytes, or the indexing throws.
            for (var row = 0; row < 4; row++)
            for (var column = 0; column < 4; column++)
            {
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(key, row, column, keyTab[b]);
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(array, row, column, data[b + offset]);
                b++;
            }

            if (KeyExpansion(key, ref roundKeys) != 0)
            {
                return -1;
            }

            // Round key 0 is applied, then nine full rounds run, and the final round leaves out
            // MixColumns.
            AddRoundKey(ref array, roundKeys[0]);
            for (var round = 1; round < 10; round++)
            {
                SubBytes(ref array, SBox);
                ShiftRows(ref array, 0);
                MixColumns(ref array);
                AddRoundKey(ref array, roundKeys[round]);
            }

            SubBytes(ref array, SBox);
            ShiftRows(ref array, 0);
            AddRoundKey(ref array, roundKeys[10]);

            // The output is written back into the same 16 bytes of data in the same row-major
            // order, replacing the plaintext.
            b = 0;
            for (var row = 0; row < 4; row++)
            for (var column = 0; column < 4; column++)
            {
                data[b + offset] = AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(array, row, column);
                b++;
            }

            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int rijndaelEncrypt(byte[] keyTab, ref byte[] data)
        {
            // Works on the block at the start of data.
            return rijndaelEncrypt(keyTab, ref data, 0U);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int rijndaelDecrypt(byte[] keyTab, ref byte[] data, uint offset)
        {
            var roundKeys = new byte[12][,];
            for (var i = 0; i < 12; i++)
            {
                roundKeys[i] = new byte[4, 4];
            }

            var array = new byte[4, 4];
            var key = new byte[4, 4];
            byte b = 0;
            for (var row = 0; row < 4; row++)
            for (var column = 0; column < 4; column++)
            {
                key[row, column] = keyTab[b];
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(array, row, column, data[b + offset]);
                b++;
            }

            if (KeyExpansion(key, ref roundKeys) != 0)
            {
                return -1;
            }

            // Undoes the final encryption round first with round key 10 and leaves out
            // InvMixColumns there. InvSubBytes and InvShiftRows are applied in swapped order,
            // which gives the same result because substitution acts on each byte alone.
            AddRoundKey(ref array, roundKeys[10]);
            SubBytes(ref array, InverseSBox);
            ShiftRows(ref array, 1);
            // Rounds 9 down to 1 take the key before InvMixColumns, which mirrors the order of the
            // encryption rounds.
            for (var round = 9; round > 0; round--)
            {
                AddRoundKey(ref array, roundKeys[round]);
                InvMixColumns(ref array);
                SubBytes(ref array, InverseSBox);
                ShiftRows(ref array, 1);
            }

            // Round key 0 removes the initial whitening and leaves the plaintext in the grid.
            AddRoundKey(ref array, roundKeys[0]);

            b = 0;
            for (var row = 0; row < 4; row++)
            for (var column = 0; column < 4; column++)
            {
                data[b + offset] = AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(array, row, column);
                b++;
            }

            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static int rijndaelDecrypt(byte[] keyTab, ref byte[] data)
        {
            return rijndaelDecrypt(keyTab, ref data, 0U);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeRuntime()
        {
            // The constructor calls this before its other work.
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
        }

        /// <summary>
        /// Returns a constant and has no side effects.
        /// </summary>
        internal static bool AlwaysTrue()
        {
            return true;
        }

        internal static bool AlwaysFalse()
        {
            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static byte Multiply(byte left, byte right)
        {
            return GfMultiply(left, right);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            // Passes the token through unchanged and returns whatever handle the called method
            // gives back.
            return CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(token);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetAssemblyName(object assembly)
        {
            // Throws InvalidCastException if the argument is not an Assembly, and returns the
            // AssemblyName as an object.
            return ((System.Reflection.Assembly)assembly).GetName();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ToBase64(object bytes)
        {
            // The argument must be a byte array, and the Base64 text comes back boxed as an
            // object.
            return Convert.ToBase64String((byte[])bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ResolveString(object first, object second)
        {
            // Casts both arguments to string before forwarding them, so a non-string argument
            // throws InvalidCastException.
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NotEqual(object first, object second)
        {
            // Compares string contents rather than references, and two nulls count as equal.
            return (string)first != (string)second;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InvokeRuntime()
        {
            OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void InitializeArray(object array, RuntimeFieldHandle field)
        {
            // Fills the array from the static data attached to the given field. The array's
            // element type and length must match that data.
            RuntimeHelpers.InitializeArray((Array)array, field);
        }

        private const byte RoundCount = 10;

        private const byte BlockColumns = 4;

        private const byte BlockRows = 4;

        private const byte KeyColumns = 4;

        private const byte KeyRows = 4;

        private const byte RoundKeyCount = 11;

        private const byte ForwardShift = 0;

        private const int ErrorResult = -1;

        private const int SuccessResult = 0;

        private static readonly byte[] LogTable;

        private static readonly byte[] ExpTable;

        private static readonly byte[] SBox;

        private static readonly byte[] InverseSBox;

        private static readonly byte[,] ColumnMatrix;

        private static readonly byte[] RoundConstants;

        private static readonly byte[,,] ShiftOffsets;
    }
}
