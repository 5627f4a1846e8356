using System;
using System.Globalization;

using NorvaRo.Licensing.ProdValues;
using GardaRix;

namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        /// <summary>
        /// Runs up to two passes over device ports, running two encrypted request/response
        /// exchanges with each device that answers, and returns a value built from the last good
        /// reply, or "" if none succeeded or anything threw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static string ReadProtectedValue()
        {
            string value = "";
            try
            {
                // The port index is a byte, so it restarts at 0 after 255 if probing ever got that
                // far.
                byte port = 0;
                int successCount = 0;
                int attempt = 0;
                // The post-increment test lets the outer loop run exactly twice, with attempt
                // values 0 and 1.
                while (attempt++ < 2)
                {
                    while (true)
                    {
                        bool found = ProbeDevice(port++);
                        // Only while nothing has succeeded yet does a failed probe trigger a reset
                        // and a wait: up to 20 rounds of probing 10 and then 0, stopping early
                        // once probe 0 answers.
                        if (!found && successCount == 0)
                        {
                            ResetSession();
                            for (int wait = 0; wait < 20; wait++)
                            {
                                ProbeDevice(10);
                                if (ProbeDevice(0))
                                {
                                    break;
                                }
                            }
                        }

                        // The inner loop's exit when no session can be started; the other two
                        // break on failed exchanges.
                        if (!CanStartSession())
                        {
                            break;
                        }

                        // First exchange: all four 16-byte buffers are refilled with fresh entropy
                        // and the sequence is bumped, so every request differs even when the
                        // payload is the same.
                        EntropySource.Fill(ref SessionState.RequestData, 16);
                        EntropySource.Fill(ref SessionState.RequestHeader, 16);
                        EntropySource.Fill(ref SessionState.ResponseData, 16);
                        EntropySource.Fill(ref SessionState.ResponseHeader, 16);
                        SessionState.Sequence++;
                        SessionState.RequestHeader[0] = 17;
                        SessionState.RequestHeader[1] = 2;
                        // The header is computed over the plain data before either block is
                        // encrypted with the current sequence. Replies are decrypted with the
                        // sequence the device returns, not the one sent.
                        GardaRix.TeleToken.TVTT_Calc(SessionState.RequestData, ref SessionState.RequestHeader);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref SessionState.RequestData, SessionState.Sequence, SessionState.CryptKey, 0, 0);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref SessionState.RequestHeader, SessionState.Sequence, SessionState.CryptKey, 1, 0);
                        SessionState.TalkResult = GardaRix.TeleToken.TVTT_Talk(SessionState.DeviceHandle, 2u, SessionState.Sequence, ref SessionState.RequestData[0], ref SessionState.RequestHeader[0], ref SessionState.ResponseSequence, ref SessionState.ResponseData[0], ref SessionState.ResponseHeader[0]);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref SessionState.ResponseData, SessionState.ResponseSequence, SessionState.CryptKey, 0, 1);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref SessionState.ResponseHeader, SessionState.ResponseSequence, SessionState.CryptKey, 1, 1);
                        // Any transport error, a failed check, a nonzero first header byte or a
                        // zero reply sequence ends this inner pass. An earlier success is kept.
                        if (SessionState.TalkResult != 0u
                            || GardaRix.TeleToken.TVTT_Check(SessionState.ResponseData, ref SessionState.ResponseHeader) != 0
                            || SessionState.ResponseHeader[0] != 0
                            || SessionState.ResponseSequence == 0u)
                        {
                            break;
                        }

                        EntropySource.Fill(ref SessionState.RequestData, 16);
                        EntropySource.Fill(ref SessionState.RequestHeader, 16);
                        EntropySource.Fill(ref SessionState.ResponseHeader, 16);
                        SessionState.Sequence++;
                        SessionState.RequestHeader[0] = 33;
                        SessionState.RequestHeader[1] = 1;
                        for (byte index = 0; index < 16; index++)
                        {
                            SessionState.RequestData[index] = SessionState.ResponseData[index];
                        }
                        EntropySource.Fill(ref SessionState.ResponseData, 16);
                        GardaRix.TeleToken.TVTT_Calc(SessionState.RequestData, ref SessionState.RequestHeader);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref SessionState.RequestData, SessionState.Sequence, SessionState.CryptKey, 0, 0);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref SessionState.RequestHeader, SessionState.Sequence, SessionState.CryptKey, 1, 0);
                        SessionState.TalkResult = GardaRix.TeleToken.TVTT_Talk(SessionState.DeviceHandle, 2u, SessionState.Sequence, ref SessionState.RequestData[0], ref SessionState.RequestHeader[0], ref SessionState.ResponseSequence, ref SessionState.ResponseData[0], ref SessionState.ResponseHeader[0]);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref SessionState.ResponseData, SessionState.ResponseSequence, SessionState.CryptKey, 0, 1);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref SessionState.ResponseHeader, SessionState.ResponseSequence, SessionState.CryptKey, 1, 1);
                        if (SessionState.TalkResult != 0u
                            || GardaRix.TeleToken.TVTT_Check(SessionState.ResponseData, ref SessionState.ResponseHeader) != 0
                            || SessionState.ResponseHeader[0] != 0
                            || SessionState.ResponseSequence == 0u)
                        {
                            break;
                        }

                        value = "";
                        // Each output number is the XOR of one adjacent byte pair, so 16 reply
                        // bytes give 8 numbers appended in order. For example, 0x12 and 0x34 give
                        // 0x26, which is 38. The step of 2 assumes the buffer length is even.
                        for (int i = 0; i < SessionState.ResponseData.Length; i += 2)
                        {
                            int pair = SessionState.ResponseData[i] ^ SessionState.ResponseData[i + 1];
                            value = (string)Concat(value, pair.ToString(StringTable.StringHelper.GetString(2952)));
                        }
                        // A later successful device replaces value, so the last success wins.
                        // After closing and resetting, the loop goes on to the next port.
                        successCount++;
                        CompleteSession();
                        ResetSession();
                        ProbeDevice(5);
                    }

                    // Between passes the session is reset and probing restarts from port 0.
                    ResetSession();
                    port = 0;
                }

                if (successCount >= 1)
                {
                    return value;
                }
                return "";
            }
            catch (Exception ex)
            {
                // Any exception is reported under the no-dongle error id, and the session is reset
                // before returning empty.
                ReportError(ErrId.ERR_NoDongle, GetExceptionText(ex), StringTable.StringHelper.GetString(2960));
                ResetSession();
                return "";
            }
        }

        /// <summary>
        /// Reads no device or session state and gives the same answer on every call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private bool HasNoDongle()
        {
            return false;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private string DecryptString(string input, string salt)
        {
            string result = "";
            string key = (string)Concat(salt, NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE);
            for (int i = 0; i < GetLength(key); i++)
            {
                // Each key char is cut to its low byte and then chained through sealedBytes once
                // per input char. For key 'A' (65) and input "B" (66), the index is (65+66)%256 =
                // 131, so the output char is sealedBytes[131].
                byte value = (byte)key[i];
                for (int j = 0; j < GetLength(input); j++)
                {
                    // The sum is an int, so the modulo keeps the index in 0..255. With empty
                    // input, the key byte passes through unchanged.
                    value = sealedBytes[(value + (byte)GetCharAt(input, j)) % 256];
                }
                result = (string)ConcatChar(result, (char)value);
            }
            return result;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void GetSystemInfo(out string encodedDate, out string encodedTwice)
        {
            byte[] dateBytes;
            byte[] encodedBytes;
            DateTime now = GetCurrentTime();
            // The culture is built with user overrides off, so the formatted time depends only on
            // the named culture and the format string.
            CultureInfo culture = new CultureInfo(StringTable.StringHelper.GetString(2968), false);
            EncodeXor(now.ToString(StringTable.StringHelper.GetString(2982), culture), out dateBytes);
            // The second encoding runs on the string form of the first result, not on the original
            // date text. Both outputs go through the same GetEncoding conversion.
            EncodeXor((string)BytesToString(GetEncoding(), dateBytes, 0, dateBytes.Length), out encodedBytes);
            encodedDate = (string)BytesToString(GetEncoding(), dateBytes, 0, dateBytes.Length);
            encodedTwice = (string)BytesToString(GetEncoding(), encodedBytes, 0, encodedBytes.Length);
        }
    }
}
