/*
 * Encrypts or decrypts one 16-byte block in place with a ten-round Rijndael-style cipher that
 * works on a 4×4 byte state. Each public entry point loads the key and block into state matrices
 * and expands the key into eleven round keys. It then runs the round steps (byte substitution, row
 * shifting, column mixing, key addition) forward or in reverse. Field multiplication goes through
 * shared static log and exp tables. The file ends with thin helpers that cast object arguments and
 * forward to reflection, metadata, string and array-initialisation calls.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using Bootstrap;
using Metadata;
using StringTable;

namespace GardaRix
{
	public partial class Cipher
	{
		private const byte RoundCount = 10;

		private const byte BlockWords = 4;

		private const byte KeyWords = 4;

		private const byte RowCount = 4;

		private const byte ColumnCount = 4;

		private const byte RoundKeyCount = 11;

		private const byte ForwardDirection = 0;

		private const int ErrorResult = -1;

		private const int SuccessResult = 0;

		/// <summary>
		/// Discrete-log table for GF(2^8), read together with ExpTable by GaloisMultiply.
		/// </summary>
		private static readonly byte[] LogTable;

		private static readonly byte[] ExpTable;

		/// <summary>
		/// Substitution table used both by the encryption rounds and by the key schedule;
		/// decryption uses InverseSBox instead.
		/// </summary>
		private static readonly byte[] SBox;

		private static readonly byte[] InverseSBox;

		private static readonly byte[,] ConstantMatrix;

		/// <summary>
		/// Read one entry per key-schedule step, in order from index 0; a full expansion takes ten
		/// entries.
		/// </summary>
		private static readonly byte[] RoundConstants;

		/// <summary>
		/// Indexed as [0, row, direction]; ShiftRows reads one offset per row, direction 0 for
		/// encryption and 1 for decryption.
		/// </summary>
		private static readonly byte[,,] ShiftOffsets;

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public Cipher()
		{
			Bootstrapper.DoNothing();
			InitializeInstance(this);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static byte GaloisMultiply(byte left, byte right)
		{
			// Zero has no logarithm, so a zero operand must return 0 before the tables are read.
			if (left != 0 && right != 0)
			{
				// The product is exp(log a + log b), with the exponent wrapped into 0..254.
				// Example: logs 200 and 100 sum to 300, and 300 % 255 = 45 selects ExpTable[45].
				return ExpTable[(LogTable[left] + LogTable[right]) % 255];
			}
			return 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void AddRoundKey(ref byte[,] state, byte[,] roundKey)
		{
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					// XOR makes this step its own inverse, so decryption reuses it unchanged with
					// the round keys taken in reverse order.
					state[row, column] = (byte)(state[row, column] ^ GetCell(roundKey, row, column));
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void SubstituteBytes(ref byte[,] state, byte[] box)
		{
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					// Each cell is replaced by the table entry it indexes; the table passed in
					// decides whether this is the forward or the inverse substitution.
					SetCell(state, row, column, box[GetCell(state, row, column)]);
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void MixColumns(ref byte[,] state)
		{
			// Results go into a scratch matrix because every new cell reads four old cells in its
			// column; writing in place would feed already-mixed values into later rows.
			byte[,] mixed = new byte[4, 4];
			for (int column = 0; column < 4; column++)
			{
				for (int row = 0; row < 4; row++)
				{
					// For row r the new cell is 2·s[r] ^ 3·s[r+1] ^ s[r+2] ^ s[r+3], with rows
					// wrapping mod 4. For row 3 this reads rows 0, 1 and 2.
					SetCell(mixed, row, column, (byte)(Multiply(2, GetCell(state, row, column)) ^ GaloisMultiply(3, state[(row + 1) % 4, column]) ^ GetCell(state, (row + 2) % 4, column) ^ GetCell(state, (row + 3) % 4, column)));
				}
			}
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					SetCell(state, row, column, GetCell(mixed, row, column));
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void InverseMixColumns(ref byte[,] state)
		{
			byte[,] mixed = new byte[4, 4];
			for (int column = 0; column < 4; column++)
			{
				for (int row = 0; row < 4; row++)
				{
					// Uses the coefficients 14, 11, 13 and 9 in the same rotating pattern, so a
					// column mixed by MixColumns is mapped back to its original bytes.
					SetCell(mixed, row, column, (byte)(Multiply(14, GetCell(state, row, column)) ^ Multiply(11, GetCell(state, (row + 1) % 4, column)) ^ Multiply(13, GetCell(state, (row + 2) % 4, column)) ^ Multiply(9, GetCell(state, (row + 3) % 4, column))));
				}
			}
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					SetCell(state, row, column, GetCell(mixed, row, column));
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static void ShiftRows(ref byte[,] state, byte direction)
		{
			byte[] shifted = new byte[4];
			// Row 0 is never moved. Each later row is rotated through a temporary copy, so a
			// source cell is not overwritten before it is read.
			for (int row = 1; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					// New column c takes old column (c + offset) % 4. For example, with offset 1,
					// column 3 takes column 0.
					shifted[column] = GetCell(state, row, (column + GetShift(ShiftOffsets, 0, row, direction)) % 4);
				}
				for (int column = 0; column < 4; column++)
				{
					SetCell(state, row, column, shifted[column]);
				}
			}
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private static int ExpandKey(byte[,] key, ref byte[][,] roundKeys)
		{
			int roundConstant = 0;
			// Holds the four most recent schedule words as columns and is updated in place each
			// step.
			byte[,] words = new byte[4, 4];
			for (int column = 0; column < 4; column++)
			{
				for (int row = 0; row < 4; row++)
				{
					SetCell(words, row, column, GetCell(key, row, column));
				}
			}
			int index = 0;
			// The first round key is the cipher key itself: index 0..3 fills roundKeys[0].
			for (int column = 0; column < 4 && index < 44; column++, index++)
			{
				for (int row = 0; row < 4; row++)
				{
					SetCell(roundKeys[index / 4], row, index % 4, GetCell(words, row, column));
				}
			}
			// Ten passes of four words each take index from 4 to 44, filling roundKeys[1] through
			// roundKeys[10].
			while (index < 44)
			{
				for (int row = 0; row < 4; row++)
				{
					// Row r takes row r+1 of the last column, which rotates that word by one byte,
					// and passes it through the S-box before XORing it into the first word.
					words[row, 0] = (byte)(words[row, 0] ^ SBox[GetCell(words, (row + 1) % 4, 3)]);
				}
				words[0, 0] = (byte)(words[0, 0] ^ RoundConstants[roundConstant++]);
				for (int column = 1; column < 4; column++)
				{
					for (int row = 0; row < 4; row++)
					{
						// Goes left to right, so each word is XORed with the previous word after
						// that word has already been updated in this pass.
						words[row, column] = (byte)(words[row, column] ^ GetCell(words, row, column - 1));
					}
				}
				for (int column = 0; column < 4 && index < 44; column++, index++)
				{
					for (int row = 0; row < 4; row++)
					{
						// index / 4 picks the round key and index % 4 picks its column.
						roundKeys[index / 4][row, index % 4] = GetCell(words, row, column);
					}
				}
			}
			return 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int rijndaelEncrypt(byte[] keyTab, ref byte[] data, uint offset)
		{
			// Twelve slots are allocated, but the schedule fills only indices 0 to 10.
			byte[][,] roundKeys = new byte[12][,];
			for (int i = 0; i < 12; i++)
			{
				roundKeys[i] = new byte[4, 4];
			}
			byte[,] state = new byte[4, 4];
			byte[,] key = new byte[4, 4];
			byte index = 0;
			// Key bytes and block bytes are both read row by row: byte k lands at row k / 4,
			// column k % 4. data must hold at least offset + 16 bytes, and keyTab at least 16.
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					SetCell(key, row, column, keyTab[index]);
					SetCell(state, row, column, data[index + offset]);
					index++;
				}
			}
			if (ExpandKey(key, ref roundKeys) != 0)
			{
				// Returns -1 before the block is written, so data is unchanged on this path.
				return -1;
			}
			// An initial key addition, nine full rounds, then a final round without MixColumns,
			// using eleven round keys in all.
			AddRoundKey(ref state, roundKeys[0]);
			for (int round = 1; round < 10; round++)
			{
				SubstituteBytes(ref state, SBox);
				ShiftRows(ref state, 0);
				MixColumns(ref state);
				AddRoundKey(ref state, roundKeys[round]);
			}
			SubstituteBytes(ref state, SBox);
			ShiftRows(ref state, 0);
			AddRoundKey(ref state, roundKeys[10]);
			index = 0;
			// The state is written back in the same row-major order it was read, overwriting the
			// 16 input bytes in place.
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					data[index + offset] = GetCell(state, row, column);
					index++;
				}
			}
			return 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int rijndaelEncrypt(byte[] keyTab, ref byte[] data)
		{
			return rijndaelEncrypt(keyTab, ref data, 0u);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int rijndaelDecrypt(byte[] keyTab, ref byte[] data, uint offset)
		{
			byte[][,] roundKeys = new byte[12][,];
			for (int i = 0; i < 12; i++)
			{
				roundKeys[i] = new byte[4, 4];
			}
			byte[,] state = new byte[4, 4];
			byte[,] key = new byte[4, 4];
			byte index = 0;
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					key[row, column] = keyTab[index];
					SetCell(state, row, column, data[index + offset]);
					index++;
				}
			}
			if (ExpandKey(key, ref roundKeys) != 0)
			{
				return -1;
			}
			// Undoes the encryption steps in reverse: the last round key comes first, and each
			// round adds its key before inverse-mixing.
			AddRoundKey(ref state, roundKeys[10]);
			SubstituteBytes(ref state, InverseSBox);
			// Direction 1 selects the reverse shift offsets.
			ShiftRows(ref state, 1);
			for (int round = 9; round > 0; round--)
			{
				AddRoundKey(ref state, roundKeys[round]);
				InverseMixColumns(ref state);
				SubstituteBytes(ref state, InverseSBox);
				ShiftRows(ref state, 1);
			}
			AddRoundKey(ref state, roundKeys[0]);
			index = 0;
			for (int row = 0; row < 4; row++)
			{
				for (int column = 0; column < 4; column++)
				{
					data[index + offset] = GetCell(state, row, column);
					index++;
				}
			}
			return 0;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static int rijndaelDecrypt(byte[] keyTab, ref byte[] data)
		{
			return rijndaelDecrypt(keyTab, ref data, 0u);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static byte Multiply(byte left, byte right)
		{
			// Internal entry point for the same log/exp table multiplication.
			return GaloisMultiply(left, right);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return MetadataResolver.TypeHandleFromToken(token);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static Type ToType(RuntimeTypeHandle handle)
		{
			return Type.GetTypeFromHandle(handle);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetAssemblyName(object assembly)
		{
			// Each helper casts its object argument to the expected type, so an argument of
			// another type throws InvalidCastException.
			return ((Assembly)assembly).GetName();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object GetPublicKeyToken7(object assemblyName)
		{
			return ((AssemblyName)assemblyName).GetPublicKeyToken();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object ToBase64(object bytes)
		{
			// The result is the token bytes encoded as a Base64 string.
			return Convert.ToBase64String((byte[])bytes);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static object CompareText(object left, object right)
		{
			return StringHelper.Compare((string)left, (string)right);
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static bool NotEqualStrings(object left, object right)
		{
			// String inequality in C# compares by value, so two null arguments count as equal.
			return (string)left != (string)right;
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void InitializeHelper()
		{
			StringHelper.Initialize();
		}

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		internal static void LoadArrayData(object array, RuntimeFieldHandle field)
		{
			// Fills the given array from the static data blob of the field handle; the array's
			// element type and length must match that data.
			RuntimeHelpers.InitializeArray((Array)array, field);
		}
	}
}
