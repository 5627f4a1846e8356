/*
 * Decrypts two embedded manifest resources on first use into static byte tables and answers
 * lookups against them. CheckIntegrity reads a 4-byte position from one table and tests the byte
 * at that position in this assembly's own file image. ReadLicenseString reads a length-prefixed
 * UTF-16 string from the other table. Both tables and the file image are cached in static fields
 * and reloaded only while they are still empty. GetAssemblyPath finds the file on disk through
 * three fallbacks, and ReadAllBytes loads it. Most of the remaining static members are one-call
 * wrappers over stream, reflection, encoding and cipher APIs that take and return object.
 */
namespace BraveRex.Common.Licensing
{
	using System;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;
	using System.IO;
	using System.Security.Cryptography;
	using System.Text;
	using System.Collections;

	/// <summary>
	/// Licensing encryption / decryption class.
	/// </summary>
	internal partial class LicenseProtector
	{
		/// <summary>
		/// Full on-disk bytes of this assembly, filled lazily by CheckIntegrity; an empty array
		/// means not yet loaded.
		/// </summary>
		static byte[] assemblyImage;
		/// <summary>
		/// Plaintext of the first embedded resource, read as 4-byte integers at caller-supplied
		/// byte offsets.
		/// </summary>
		static byte[] integrityTable;
		/// <summary>
		/// Plaintext of the second embedded resource, holding length-prefixed UTF-16 strings
		/// addressed by byte offset.
		/// </summary>
		static byte[] licenseTable;
		static byte[] spareBuffer;
		static IntPtr processHandle;
		static IntPtr moduleHandle;
		static object spareStrings;
		static int[] spareValues;
		static int runMode;
		static bool verified;

		static System.Collections.SortedList checkList;
		static int checkCounter;
		static long checkTimestamp;

		#region WIN32 API declarations

		/// <summary>
		/// OpenProcess returns IntPtr.Zero on failure, and any handle it returns is released with
		/// CloseHandle; the other imports return a nonzero Win32 BOOL on success.
		/// </summary>
		[DllImport("kernel32.dll")]
		private static extern int WriteProcessMemory(IntPtr hProcess,IntPtr baseAddress, [In,Out]byte[] buffer, uint size, out IntPtr numberOfBytesWritten);
		[DllImport("kernel32.dll")]
		private static extern int ReadProcessMemory(IntPtr hProcess,IntPtr baseAddress, [In,Out]byte[] buffer, uint size, out IntPtr numberOfBytesRead);
		[DllImport("kernel32.dll")]
		private static extern IntPtr OpenProcess(uint dwDesiredAccess,int bInheritHandle,uint dwProcessId);
		[DllImport("kernel32.dll")]
		private static extern int CloseHandle(IntPtr hObject);
		#endregion

		/// <summary>
		/// Every array starts empty rather than null, because the lazy loaders test Length==0; with
		/// null fields, the first call would throw NullReferenceException instead of decrypting.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static LicenseProtector()
		{

			assemblyImage = new byte[]{};
			integrityTable = new byte[]{};
			licenseTable = new byte[]{};
			spareBuffer = new byte[]{};
			processHandle = IntPtr.Zero;
			moduleHandle = IntPtr.Zero;
			spareStrings = new string[0];
			spareValues = new int[0];
			runMode = 1;
			verified = false;
			checkList = new SortedList();
			checkCounter = 0;
			checkTimestamp = 0L;


		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		void RunStartupCheck()
		{
		}

		/// <summary>
		/// Returns true only when the image byte at the stored position equals 128. A bad offset
		/// leaves position at 0, so byte 0 of the image is tested; a bad position returns false.
		/// Example: bytes 10 00 00 00 at offset give position 16 on a little-endian machine, so
		/// assemblyImage[16] is compared with 128.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool CheckIntegrity(int offset)
		{
			// Decryption runs on the first call only; later calls reuse the cached table.
			if(integrityTable.Length==0)
			{
				Assembly assembly=typeof(LicenseProtector).Assembly;
				// GetManifestResourceStream returns null for an unknown name, and the BinaryReader
				// constructor then throws ArgumentNullException out of this method.
				BinaryReader reader=new BinaryReader(assembly.GetManifestResourceStream("e990aae6-19d7-41e3-bc4d-93a256a6f14e"));
				reader.BaseStream.Position=0L;
				// The whole resource is read in one call; the int cast limits it to under 2 GB.
				byte[] buffer=reader.ReadBytes((int)reader.BaseStream.Length);

				// A 32-byte key selects a 256-bit Rijndael key, and the 16-byte IV matches the
				// 128-bit block size.
				byte[] key=new byte[32]; // key placeholder
				byte[] iv=new byte[16]; // IV placeholder
				byte[] token=assembly.GetName().GetPublicKeyToken();
				if(token!=null&&token.Length>0)
				{
					// Token byte i goes to IV index 2i+1, so token[0] lands in iv[1] and token[7]
					// in iv[15], which ties decryption to the strong-name token. An unsigned
					// assembly yields an empty token, and this loop is skipped.
					for(int i=0;i<8;i++)
					{
						iv[i*2+1]=token[i];
					}
				}

				System.Security.Cryptography.RijndaelManaged rijndaelManaged;
				System.Security.Cryptography.ICryptoTransform cryptoTransform;
				System.IO.MemoryStream memoryStream;
				System.Security.Cryptography.CryptoStream cryptoStream;
				rijndaelManaged=new System.Security.Cryptography.RijndaelManaged();
				// Padding stays at the default PKCS7, so a wrong key or IV usually surfaces as a
				// CryptographicException at FlushFinalBlock.
				rijndaelManaged.Mode=System.Security.Cryptography.CipherMode.CBC;
				cryptoTransform=rijndaelManaged.CreateDecryptor(key,iv);
				memoryStream=new System.IO.MemoryStream();
				// In Write mode, ciphertext is written in and plaintext accumulates in
				// memoryStream.
				cryptoStream=new System.Security.Cryptography.CryptoStream(memoryStream,cryptoTransform,System.Security.Cryptography.CryptoStreamMode.Write);
				cryptoStream.Write(buffer,0,buffer.Length);
				// This must precede ToArray; otherwise the last block stays buffered and the table
				// comes out short.
				cryptoStream.FlushFinalBlock();
				integrityTable=memoryStream.ToArray();
				memoryStream.Close();
				cryptoStream.Close();
				reader.Close();
			}

			// GetAssemblyPath returns "" when no path exists, and the FileStream in ReadAllBytes
			// then throws ArgumentException to the caller.
			if(assemblyImage.Length==0)
			{
				assemblyImage=ReadAllBytes(GetAssemblyPath(typeof(LicenseProtector).Assembly).ToString());
			}

			int position=0;
			try
			{
				// The bytes are copied one by one inside the try, so an offset near the end throws
				// before ToInt32 and position keeps 0.
				byte[] rawPosition=new byte[4];
				rawPosition[0]=integrityTable[offset];
				rawPosition[1]=integrityTable[offset+1];
				rawPosition[2]=integrityTable[offset+2];
				rawPosition[3]=integrityTable[offset+3];
				position=System.BitConverter.ToInt32(rawPosition,0);
			}
			catch
			{
			}
			try
			{
				if(assemblyImage[position]==128)
				{
					return true;
				}
			}
			catch
			{
			}
			return false;
		}

		/// <summary>
		/// Layout at offset: a 4-byte length N, then N bytes of UTF-16LE text. Example: 06 00 00 00
		/// 41 00 42 00 43 00 gives N=6 and returns "ABC". A negative N or a copy past the end is
		/// caught and returns "".
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ReadLicenseString(int offset)
		{
			// Same decryption steps as CheckIntegrity, applied to a different resource and stored
			// in licenseTable.
			if(licenseTable.Length==0)
			{
				Assembly assembly=typeof(LicenseProtector).Assembly;
				BinaryReader reader=new BinaryReader(assembly.GetManifestResourceStream("e58caecd-1a65-4bb0-96e8-b7fa891ad7bf"));
				reader.BaseStream.Position=0L;
				byte[] buffer=reader.ReadBytes((int)reader.BaseStream.Length);

				byte[] key=new byte[32]; // key placeholder
				byte[] iv=new byte[16]; // IV placeholder
				byte[] token=assembly.GetName().GetPublicKeyToken();
				if(token!=null&&token.Length>0)
				{
					for(int i=0;i<8;i++)
					{
						iv[i*2+1]=token[i];
					}
				}

				System.Security.Cryptography.RijndaelManaged rijndaelManaged;
				System.Security.Cryptography.ICryptoTransform cryptoTransform;
				System.IO.MemoryStream memoryStream;
				System.Security.Cryptography.CryptoStream cryptoStream;
				rijndaelManaged=new System.Security.Cryptography.RijndaelManaged();
				rijndaelManaged.Mode=System.Security.Cryptography.CipherMode.CBC;
				cryptoTransform=rijndaelManaged.CreateDecryptor(key,iv);
				memoryStream=new System.IO.MemoryStream();
				cryptoStream=new System.Security.Cryptography.CryptoStream(memoryStream,cryptoTransform,System.Security.Cryptography.CryptoStreamMode.Write);
				cryptoStream.Write(buffer,0,buffer.Length);
				cryptoStream.FlushFinalBlock();
				licenseTable=memoryStream.ToArray();
				memoryStream.Close();
				cryptoStream.Close();
				reader.Close();
			}

			// This read sits outside the try, so an offset within four bytes of the end throws
			// ArgumentException to the caller instead of returning "".
			int length=System.BitConverter.ToInt32(licenseTable,offset);
			try
			{
				byte[] text=new byte[length];
				System.Array.Copy(licenseTable,offset+4,text,0,length);
				return System.Text.Encoding.Unicode.GetString(text,0,text.Length);
			}
			catch
			{
				return "";
			}
		}

		/// <summary>
		/// Base64 text is decoded to bytes, then read as UTF-16LE. Example: "QQBCAA==" gives 41 00
		/// 42 00 and returns "AB". Invalid base64 throws FormatException, which is not caught.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string DecodeBase64Unicode(string value)
		{
			byte[] bytes=System.Convert.FromBase64String(value);
			return System.Text.Encoding.Unicode.GetString(bytes,0,bytes.Length);
		}

		/// <summary>
		/// Tries three sources in turn, each inside its own try, and returns the first that names
		/// an existing file, otherwise "". The result is typed object, so callers call ToString.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static object GetAssemblyPath(object assembly)
		{
			try
			{
				//Get assembly dll path
				if(System.IO.File.Exists(((System.Reflection.Assembly)assembly).Location))
				{
					return ((System.Reflection.Assembly)assembly).Location;
				}
			}
			catch
			{
			}
			try
			{
				//Get file name path
				if(System.IO.File.Exists(((System.Reflection.Assembly)assembly).GetName().CodeBase.Replace("file:///","")))
				{
					return ((System.Reflection.Assembly)assembly).GetName().CodeBase.Replace("file:///","");
				}
			}
			catch
			{
			}
			try
			{
				//Get  file name path
				if(System.IO.File.Exists(assembly.GetType().GetProperty("Location").GetValue(assembly,new object[0]).ToString()))
				{
					return assembly.GetType().GetProperty("Location").GetValue(assembly,new object[0]).ToString();
				}
			}
			catch
			{
			}
			return "";
		}

		/// <summary>
		/// Loads a whole file into one array sized from the stream length; the int cast limits
		/// files to under 2 GB.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static byte[] ReadAllBytes(string path)
		{
			byte[] returnvalue;

			// FileShare.Read lets other readers keep the same file open while it is read.
			FileStream stream=new FileStream(path,FileMode.Open,FileAccess.Read,FileShare.Read);
			try
			{
				int offset=0; // current stuff in read buffer
				long length=stream.Length;
				int remaining=(int)length;
				returnvalue=new Byte[remaining];
				// Read may return fewer bytes than requested, so the loop advances offset and
				// shrinks remaining until the array is full.
				while(remaining>0)
				{
					// Read may return anything from 0 to numBytesToRead.
					int read=stream.Read(returnvalue,offset,remaining); 
					// Add to the buffer count and decrement the bytes left.
					offset+=read;
					remaining-=read;
				}
			}
			finally
			{
				// The stream is closed even when Read throws, because this runs in finally.
				if(stream!=null)
				{
					stream.Close();
				}
			}
			return returnvalue;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] GetReservedBytes1()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] GetReservedBytes2()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] GetReservedBytes3()
		{
			return null;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] GetReservedBytes4()
		{
			return null;
		}

		/// <summary>
		/// Both branches return a new {0x01,0x02} array, so the result is the same whether or not
		/// the marker string is empty.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] GetMarkerBytes1()
		{
			string marker="{11111-"+"22222-"+"30"+"001-000"+"01}";
			if(marker.Length>0)
			{
				return new byte[] {0x01,0x02};
			}
			return new byte[] {0x01,0x02};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private byte[] GetMarkerBytes2()
		{
			string marker="{11111-"+"22222-"+"30"+"001-000"+"02}";
			if(marker.Length>0)
			{
				return new byte[] {0x01,0x02};
			}
			return new byte[] {0x01,0x02};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal byte[] GetMarkerBytes3()
		{
			string marker="{11111-"+"22222-"+"40"+"001-000"+"01}";
			if(marker.Length>0)
			{
				return new byte[] {0x01,0x02};
			}
			return new byte[] {0x01,0x02};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal byte[] GetMarkerBytes4()
		{
			string marker="{11111-"+"22222-"+"40"+"001-000"+"02}";
			if(marker.Length>0)
			{
				return new byte[] {0x01,0x02};
			}
			return new byte[] {0x01,0x02};
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public LicenseProtector()
		{
			ni(this);
		}

	/// <summary>
	/// Each wrapper from here on takes and returns object and casts inside, so a wrong argument
	/// type shows up as InvalidCastException at run time, not at compile time.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static System.Type TypeFromHandle(System.RuntimeTypeHandle handle)
	{
		return Type.GetTypeFromHandle(handle);
	}
	/// <summary>
	/// Returns null when the assembly has no resource with that name.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object OpenResourceStream(object assembly,object name)
	{
		return ((System.Reflection.Assembly)assembly).GetManifestResourceStream((string)name);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetBaseStream(object reader)
	{
		return ((System.IO.BinaryReader)reader).BaseStream;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetPosition(object stream,long position)
	{
		((System.IO.Stream)stream).Position=position;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static long GetLength(object stream)
	{
		return ((System.IO.Stream)stream).Length;
	}
	/// <summary>
	/// BinaryReader.ReadBytes returns fewer than count bytes when the stream ends first, and an
	/// empty array at its end.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ReadBytes(object reader,int count)
	{
		return ((System.IO.BinaryReader)reader).ReadBytes(count);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetAssemblyName(object assembly)
	{
		return ((System.Reflection.Assembly)assembly).GetName();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetPublicKeyToken(object assemblyName)
	{
		return ((System.Reflection.AssemblyName)assemblyName).GetPublicKeyToken();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetCipherMode(object algorithm,System.Security.Cryptography.CipherMode mode)
	{
		((System.Security.Cryptography.SymmetricAlgorithm)algorithm).Mode=mode;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object CreateDecryptor(object algorithm,object key,object iv)
	{
		return ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).CreateDecryptor((byte[])key,(byte[])iv);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void WriteBytes(object stream,object buffer,int offset,int count)
	{
		((System.IO.Stream)stream).Write((byte[])buffer,offset,count);
	}
	/// <summary>
	/// Must be called once, after the last write and before reading the MemoryStream; a second call
	/// throws NotSupportedException.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void FlushFinalBlock(object stream)
	{
		((System.Security.Cryptography.CryptoStream)stream).FlushFinalBlock();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ToArray(object stream)
	{
		return ((System.IO.MemoryStream)stream).ToArray();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void CloseStream(object stream)
	{
		((System.IO.Stream)stream).Close();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void CloseReader(object reader)
	{
		((System.IO.BinaryReader)reader).Close();
	}
	/// <summary>
	/// index+4 must not exceed the array length, and the byte order follows the machine's
	/// endianness.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int ToInt32(object bytes,int index)
	{
		return System.BitConverter.ToInt32((byte[])bytes,index);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void CopyArray(object source,int sourceIndex,object destination,int destinationIndex,int length)
	{
		System.Array.Copy((System.Array)source,sourceIndex,(System.Array)destination,destinationIndex,length);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetUnicodeEncoding()
	{
		return System.Text.Encoding.Unicode;
	}
	/// <summary>
	/// Forwards to DecodeString, which does the casts.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetString(object encoding,object bytes,int index,int count)
	{
		return DecodeString(encoding,bytes,index,count);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool AlwaysTrue()
	{
		return true;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool AlwaysFalse()
	{
		return false;
	}
	/// <summary>
	/// Forwards to LookupType, which calls Type.GetTypeFromHandle.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static System.Type ResolveType(System.RuntimeTypeHandle handle)
	{
		return LookupType(handle);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetResourceStream(object assembly,object name)
	{
		return ((System.Reflection.Assembly)assembly).GetManifestResourceStream((string)name);
	}
	/// <summary>
	/// GetReaderStream, SeekTo, GetStreamLength and ReadReaderBytes each forward to a second
	/// wrapper that does the cast.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetReaderStream(object reader)
	{
		return ReaderBaseStream(reader);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SeekTo(object stream,long position)
	{
		SetStreamPosition(stream,position);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static long GetStreamLength(object stream)
	{
		return StreamLength(stream);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ReadReaderBytes(object reader,int count)
	{
		return ReaderReadBytes(reader,count);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetNameOfAssembly(object assembly)
	{
		return GetNameOf(assembly);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetKeyToken(object assemblyName)
	{
		return ((System.Reflection.AssemblyName)assemblyName).GetPublicKeyToken();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ApplyCipherMode(object algorithm,System.Security.Cryptography.CipherMode mode)
	{
		((System.Security.Cryptography.SymmetricAlgorithm)algorithm).Mode=mode;
	}
	/// <summary>
	/// Forwards to DecryptorFor, which needs a key and IV of legal sizes for the algorithm.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object CreateKeyedDecryptor(object algorithm,object key,object iv)
	{
		return DecryptorFor(algorithm,key,iv);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void WriteBuffer(object stream,object buffer,int offset,int count)
	{
		StreamWrite(stream,buffer,offset,count);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void FlushCryptoStream(object stream)
	{
		FlushFinal(stream);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetStreamBytes(object stream)
	{
		return MemoryToArray(stream);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ReleaseStream(object stream)
	{
		((System.IO.Stream)stream).Close();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ReleaseReader(object reader)
	{
		ReaderClose(reader);
	}
	/// <summary>
	/// Calls AssemblyPathOf, which calls GetAssemblyPath, so the result is "" when no candidate
	/// file exists.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetAssemblyFilePath(object assembly)
	{
		return AssemblyPathOf(assembly);
	}
	/// <summary>
	/// Calls ReadFileContents, which casts the path to string and calls ReadAllBytes.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ReadFile(object path)
	{
		return ReadFileContents(path);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int ReadInt32(object bytes,int index)
	{
		return System.BitConverter.ToInt32((byte[])bytes,index);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool IsTrue()
	{
		return true;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool IsFalse()
	{
		return false;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object TrimText(object text)
	{
		return ((string)text).Trim();
	}
	/// <summary>
	/// With GetUnicode and DecodeString, this repeats the steps of DecodeBase64Unicode: decode
	/// base64, then read the bytes as UTF-16LE.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object FromBase64(object text)
	{
		return System.Convert.FromBase64String((string)text);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetUnicode()
	{
		return System.Text.Encoding.Unicode;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object DecodeString(object encoding,object bytes,int index,int count)
	{
		return ((System.Text.Encoding)encoding).GetString((byte[])bytes,index,count);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetLocation(object assembly)
	{
		return ((System.Reflection.Assembly)assembly).Location;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static bool FileExists(object path)
	{
		return System.IO.File.Exists((string)path);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetNameOf(object assembly)
	{
		return ((System.Reflection.Assembly)assembly).GetName();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetCodeBase(object assemblyName)
	{
		return ((System.Reflection.AssemblyName)assemblyName).CodeBase;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ReplaceText(object text,object oldValue,object newValue)
	{
		return ((string)text).Replace((string)oldValue,(string)newValue);
	}
	/// <summary>
	/// index is cast to object[]; pass an empty array for non-indexed properties, as
	/// GetAssemblyPath does.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetPropertyValue(object property,object target,object index)
	{
		return ((System.Reflection.PropertyInfo)property).GetValue(target,(object[])index);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static long StreamLength(object stream)
	{
		return ((System.IO.Stream)stream).Length;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void DisposeObject(object value)
	{
		((System.IDisposable)value).Dispose();
	}
	/// <summary>
	/// Rijndael.Create fills Key and IV with random values, so SetKey and SetIV must run before
	/// CreateDefaultDecryptor, or the decryptor uses those random values.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object CreateRijndael()
	{
		return System.Security.Cryptography.Rijndael.Create();
	}
	/// <summary>
	/// Copies the static data behind the field handle into the array; the array's element type and
	/// length must match that data's size.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void InitializeArray(object array,System.RuntimeFieldHandle field)
	{
		System.Runtime.CompilerServices.RuntimeHelpers.InitializeArray((System.Array)array,field);
	}
	/// <summary>
	/// The key must be a length Rijndael accepts, such as 16, 24 or 32 bytes, or the setter throws
	/// CryptographicException.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetKey(object algorithm,object key)
	{
		((System.Security.Cryptography.SymmetricAlgorithm)algorithm).Key=(byte[])key;
	}
	/// <summary>
	/// The IV length must equal the block size, which is 16 bytes for a default Rijndael instance.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetIV(object algorithm,object iv)
	{
		((System.Security.Cryptography.SymmetricAlgorithm)algorithm).IV=(byte[])iv;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object CreateDefaultDecryptor(object algorithm)
	{
		return ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).CreateDecryptor();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void CloseBaseStream(object stream)
	{
		((System.IO.Stream)stream).Close();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object MemoryToArray(object stream)
	{
		return ((System.IO.MemoryStream)stream).ToArray();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int TextLength(object text)
	{
		return ((string)text).Length;
	}
	/// <summary>
	/// GetBytes with CreateEncryptor runs the reverse direction, turning text into bytes ready for
	/// encryption.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object GetBytes(object encoding,object text)
	{
		return ((System.Text.Encoding)encoding).GetBytes((string)text);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object CreateEncryptor(object algorithm)
	{
		return ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).CreateEncryptor();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void StreamWrite(object stream,object buffer,int offset,int count)
	{
		((System.IO.Stream)stream).Write((byte[])buffer,offset,count);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static System.Type LookupType(System.RuntimeTypeHandle handle)
	{
		return System.Type.GetTypeFromHandle(handle);
	}
	/// <summary>
	/// Same call as OpenResourceStream and GetResourceStream, returning null for an unknown name.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object LoadResourceStream(object assembly,object name)
	{
		return ((System.Reflection.Assembly)assembly).GetManifestResourceStream((string)name);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ReaderBaseStream(object reader)
	{
		return ((System.IO.BinaryReader)reader).BaseStream;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetStreamPosition(object stream,long position)
	{
		((System.IO.Stream)stream).Position=position;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ReaderReadBytes(object reader,int count)
	{
		return ((System.IO.BinaryReader)reader).ReadBytes(count);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object TokenOf(object assemblyName)
	{
		return ((System.Reflection.AssemblyName)assemblyName).GetPublicKeyToken();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void SetMode(object algorithm,System.Security.Cryptography.CipherMode mode)
	{
		((System.Security.Cryptography.SymmetricAlgorithm)algorithm).Mode=mode;
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object DecryptorFor(object algorithm,object key,object iv)
	{
		return ((System.Security.Cryptography.SymmetricAlgorithm)algorithm).CreateDecryptor((byte[])key,(byte[])iv);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void FlushFinal(object stream)
	{
		((System.Security.Cryptography.CryptoStream)stream).FlushFinalBlock();
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ReaderClose(object reader)
	{
		((System.IO.BinaryReader)reader).Close();
	}
	/// <summary>
	/// Same as ToInt32 and ReadInt32: four bytes starting at index, in machine byte order.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static int BytesToInt32(object bytes,int index)
	{
		return System.BitConverter.ToInt32((byte[])bytes,index);
	}
	/// <summary>
	/// Throws ArgumentException when either range runs past its array, and
	/// ArgumentOutOfRangeException for negative indexes or length.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static void ArrayCopy(object source,int sourceIndex,object destination,int destinationIndex,int length)
	{
		System.Array.Copy((System.Array)source,sourceIndex,(System.Array)destination,destinationIndex,length);
	}
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object AssemblyPathOf(object assembly)
	{
		return GetAssemblyPath(assembly);
	}
	/// <summary>
	/// The path must be a string naming a readable file; FileStream errors pass straight through to
	/// the caller.
	/// </summary>
	[MethodImpl(MethodImplOptions.NoInlining)]
	internal static object ReadFileContents(object path)
	{
		return ReadAllBytes((string)path);
	}
}
}
