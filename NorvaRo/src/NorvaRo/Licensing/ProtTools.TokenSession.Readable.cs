/*
 * Drives a session with a hardware token through the GardaRix.TeleToken calls. OpenSession finds
 * the device, starts a session and seeds the working buffers. CheckLicense queries and verifies
 * the token. RunChallenge runs a challenge exchange and derives a session key, which
 * ProcessCryptoBlocks then uses to encrypt and send a fresh exchange. All four methods share the
 * static SessionState fields (handle, buffers, counter and last return code), so the later steps
 * depend on values left by the earlier ones.
 */
using System.Runtime.CompilerServices;
using System.Management;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Windows.Forms;

namespace NorvaRo.Licensing
	{
	#region Protection Class

	public partial class ProtTools
		{
		#region Session Management / Licence Activation

		/// <summary>
		/// Only a find result of 1536 leads to false; each later call overwrites RetCode, and those
		/// results are not tested here.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool OpenSession(byte NrOfUnits)
			{
			SessionState.RetCode = GardaRix.TeleToken.TVTT_GetVersion(ref SessionState.MajorVersion,
				ref SessionState.MinorVersion, ref SessionState.BuildVersion);

			SessionState.FindOption = 9;
			SessionState.RetCode = GardaRix.TeleToken.TVTT_FindToken(ref SessionState.DeviceHandle, 10,
											ChecksumSeed, 255,
											NrOfUnits, ref SessionState.FindOption,
											ref SessionState.TokenIds[0]);

			if (SessionState.RetCode == 1536)
				return false;

			SessionState.RetCode = GardaRix.TeleToken.TVTT_GetSerialNr(SessionState.DeviceHandle, 10,
				ref SessionState.SerialBuffer[0]);
			SessionState.RetCode = GardaRix.TeleToken.TVTT_StartSession(SessionState.DeviceHandle, 1);

			// Gives the four 16-byte buffers fresh content before any exchange uses them.
			EntropySource.Fill(ref SessionState.Challenge, 16);
			EntropySource.Fill(ref SessionState.Response, 16);
			EntropySource.Fill(ref SessionState.TokenData, 16);
			EntropySource.Fill(ref SessionState.CheckResult, 16);

			return true;
			}

		/// <summary>
		/// VerifyToken runs only when QueryToken returned 0, and the last result stays in
		/// SessionState.RetCode.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool CheckLicense()
			{
			SessionState.RetCode = QueryToken(SessionState.DeviceHandle);

			if (SessionState.RetCode != 0)
				return false;

			SessionState.RetCode = VerifyToken(SessionState.DeviceHandle);

			return SessionState.RetCode == 0;
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool RunChallenge()
			{
			// With feature 28 enabled, the buffers and RetCode left by earlier calls are used as
			// they are. Resetting Counter to 0 starts the sequence that ProcessCryptoBlocks
			// increments.
			if (!FeatureChecker.FeatureSet.IsEnabled(28))
				{
				SessionState.Counter = 0;
				GardaRix.TeleToken.TVTT_Rand(ref SessionState.Challenge);

				SessionState.Response[0] = 1;
				SessionState.Response[1] = 0;

				GardaRix.TeleToken.TVTT_Calc(SessionState.Challenge, ref SessionState.Response);

				SessionState.RetCode = GardaRix.TeleToken.TVTT_Talk(SessionState.DeviceHandle, 1, SessionState.Counter,
														ref SessionState.Challenge[0], ref SessionState.Response[0],
														ref SessionState.TalkStatus, ref SessionState.TokenData[0],
														ref SessionState.CheckResult[0]);
				}

			// The key is derived before RetCode is tested. The bytes Response[1] and
			// CheckResult[1] serve as KeyTable indexes.
			GardaRix.TeleToken.TVTT_CalcSessionKey(ref SessionState.SessionKey, KeyTable[(int)SessionState.Response[1]],
				SessionState.Challenge, KeyTable[(int)SessionState.CheckResult[1]], SessionState.TokenData);

			if (SessionState.RetCode != 0)
				return false;

			// Success needs both a zero from TVTT_Check and a zero first byte in CheckResult.
			if (GardaRix.TeleToken.TVTT_Check(SessionState.TokenData, ref SessionState.CheckResult) != 0)
				return false;

			return SessionState.CheckResult[0] == 0;
			}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static bool ProcessCryptoBlocks()
			{
			// The first call after RunChallenge sends Counter 1, because RunChallenge reset it to
			// 0.
			if (!FeatureChecker.FeatureSet.IsEnabled(32))
				{
				EntropySource.Fill(ref SessionState.Challenge, 16);
				EntropySource.Fill(ref SessionState.Response, 16);
				EntropySource.Fill(ref SessionState.TokenData, 16);
				EntropySource.Fill(ref SessionState.CheckResult, 16);

				SessionState.Counter++;
				SessionState.Response[0] = 2;
				}

			GardaRix.TeleToken.TVTT_Calc(SessionState.Challenge, ref SessionState.Response);

			// Both buffers are encrypted with the same SessionKey and Counter before being sent,
			// so they depend on RunChallenge having set the key.
			GardaRix.TeleToken.TVTT_CryptBlock(ref SessionState.Challenge, SessionState.Counter, SessionState.SessionKey, 0, 0);
			GardaRix.TeleToken.TVTT_CryptBlock(ref SessionState.Response, SessionState.Counter, SessionState.SessionKey, 1, 0);

			SessionState.RetCode = GardaRix.TeleToken.TVTT_Talk(SessionState.DeviceHandle, 1, SessionState.Counter,
													ref SessionState.Challenge[0], ref SessionState.Response[0],
													ref SessionState.TalkStatus, ref SessionState.TokenData[0],
													ref SessionState.CheckResult[0]);

			return SessionState.RetCode == 0;
			}
	#endregion
		}

	#endregion
	}
