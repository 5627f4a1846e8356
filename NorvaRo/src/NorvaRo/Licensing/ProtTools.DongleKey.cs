/*
 * Reads a key from a hardware token, scrambles text against the product code, and builds a paired
 * timestamp, all as helpers of the partial ProtTools class. ReadDongleKey drives each token
 * exchange through shared static buffers and a counter on GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK,
 * always in the same order: TVTT_Calc, TVTT_CryptBlock on both outgoing buffers, TVTT_Talk,
 * TVTT_CryptBlock on both reply buffers, then TVTT_Check. A second exchange sends the first reply
 * back, and the key is built from the second reply. ScrambleWithProductCode and CreateTimeStamp
 * share no state with it.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace NorvaRo.Licensing
{
    public partial class ProtTools
    {
        /// <summary>
        /// NoInlining keeps this a separate call frame. The key is returned only if at least one
        /// full pair of exchanges succeeded; any exception yields an empty string.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ReadDongleKey()
        {
            string key = "";
            try
            {
                // probe goes up by one on every inner pass and is reset to zero between attempts;
                // as a byte it would wrap past 255.
                byte probe = 0;
                int successes = 0;
                int attempt = 0;
                // The post-increment test makes the outer body run exactly twice, with attempt at
                // 0 and then 1.
                while (attempt++ < 2)
                {
                    // The only ways out of this loop are the breaks: ce() returning false, or a
                    // failed status check after either exchange.
                    while (true)
                    {
                        bool ready = OICJDIJMOCGMHELGKJDMAECJPIPHOEBKELDE(probe++);
                        // The wait only happens before the first success; once a key has been
                        // read, a not-ready probe goes straight on.
                        if (!ready && successes == 0)
                        {
                            cd();
                            // At most 20 rounds, each calling AEN...(10) and stopping early as
                            // soon as AEN...((byte)0) returns true.
                            for (int wait = 0; wait < 20; wait++)
                            {
                                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(10);
                                if (AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((byte)0))
                                    break;
                            }
                        }

                        if (!ce())
                            break;

                        // All four exchange buffers go through this call with length 16 before the
                        // first request is built.
                        ODCLPKEDFMIIEKKKBIBAMOKCFMPIPAKFAJAN.GEDHKNKOCEAMPLOHBJNKBEPLKOOJKPHPPIGB(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.KJDDGIEGBACFCGHOGFOLBDEALFOALMFIPNKH, 16);
                        ODCLPKEDFMIIEKKKBIBAMOKCFMPIPAKFAJAN.GEDHKNKOCEAMPLOHBJNKBEPLKOOJKPHPPIGB(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC, 16);
                        ODCLPKEDFMIIEKKKBIBAMOKCFMPIPAKFAJAN.GEDHKNKOCEAMPLOHBJNKBEPLKOOJKPHPPIGB(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG, 16);
                        ODCLPKEDFMIIEKKKBIBAMOKCFMPIPAKFAJAN.GEDHKNKOCEAMPLOHBJNKBEPLKOOJKPHPPIGB(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.FIBMLBMNFCBPPFKGBNKDOEDIBAIMGADLBIKD, 16);
                        // The counter is bumped before each request and passed to both
                        // TVTT_CryptBlock and TVTT_Talk, so the two exchanges in one pass use
                        // consecutive values.
                        GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.GEOMHNLAIIIGKHIFNLENFDBGCCOHEEGFCOBG++;
                        // The first request carries header bytes 17 and 2; the second uses 33 and
                        // 1.
                        GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC[0] = 17;
                        GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC[1] = 2;
                        GardaRix.TeleToken.TVTT_Calc(GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.KJDDGIEGBACFCGHOGFOLBDEALFOALMFIPNKH, ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.KJDDGIEGBACFCGHOGFOLBDEALFOALMFIPNKH, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.GEOMHNLAIIIGKHIFNLENFDBGCCOHEEGFCOBG, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.AHFOKMCFBGJJJEOBDFBHJMPKLNHGDHPCAMNH, 0, 0);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.GEOMHNLAIIIGKHIFNLENFDBGCCOHEEGFCOBG, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.AHFOKMCFBGJJJEOBDFBHJMPKLNHGDHPCAMNH, 1, 0);
                        // The status from TVTT_Talk is kept so the check below can reject the
                        // exchange.
                        GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DNOJDOPFBGILIDHPKOJHJPBFJFBFLOEOKODD = GardaRix.TeleToken.TVTT_Talk(GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.OEHLJMAHIBJCHPKOLCPHIJECKIBLJNNHHIEG, 2u, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.GEOMHNLAIIIGKHIFNLENFDBGCCOHEEGFCOBG, ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.KJDDGIEGBACFCGHOGFOLBDEALFOALMFIPNKH[0], ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC[0], ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.LPOBINJEFKOGLOECACGNGDOODKFGPFLLGAFL, ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG[0], ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.FIBMLBMNFCBPPFKGBNKDOEDIBAIMGADLBIKD[0]);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.LPOBINJEFKOGLOECACGNGDOODKFGPFLLGAFL, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.AHFOKMCFBGJJJEOBDFBHJMPKLNHGDHPCAMNH, 0, 1);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.FIBMLBMNFCBPPFKGBNKDOEDIBAIMGADLBIKD, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.LPOBINJEFKOGLOECACGNGDOODKFGPFLLGAFL, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.AHFOKMCFBGJJJEOBDFBHJMPKLNHGDHPCAMNH, 1, 1);
                        // Any one of these ends the inner loop: a nonzero Talk status, a nonzero
                        // TVTT_Check result, a nonzero first byte in the checked reply buffer, or
                        // a zero value written back by Talk. A key from an earlier pass stays in
                        // place.
                        if (GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DNOJDOPFBGILIDHPKOJHJPBFJFBFLOEOKODD != 0u
                            || GardaRix.TeleToken.TVTT_Check(GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG, ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.FIBMLBMNFCBPPFKGBNKDOEDIBAIMGADLBIKD) != 0
                            || GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.FIBMLBMNFCBPPFKGBNKDOEDIBAIMGADLBIKD[0] != 0
                            || GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.LPOBINJEFKOGLOECACGNGDOODKFGPFLLGAFL == 0u)
                            break;

                        // DBH... is left out here because its contents are copied into the request
                        // below and only then cleared.
                        ODCLPKEDFMIIEKKKBIBAMOKCFMPIPAKFAJAN.GEDHKNKOCEAMPLOHBJNKBEPLKOOJKPHPPIGB(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.KJDDGIEGBACFCGHOGFOLBDEALFOALMFIPNKH, 16);
                        ODCLPKEDFMIIEKKKBIBAMOKCFMPIPAKFAJAN.GEDHKNKOCEAMPLOHBJNKBEPLKOOJKPHPPIGB(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC, 16);
                        ODCLPKEDFMIIEKKKBIBAMOKCFMPIPAKFAJAN.GEDHKNKOCEAMPLOHBJNKBEPLKOOJKPHPPIGB(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.FIBMLBMNFCBPPFKGBNKDOEDIBAIMGADLBIKD, 16);
                        GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.GEOMHNLAIIIGKHIFNLENFDBGCCOHEEGFCOBG++;
                        GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC[0] = 33;
                        GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC[1] = 1;
                        // Copies the 16 bytes of the first reply into the second request.
                        for (byte index = 0; index < 16; index++)
                            GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.KJDDGIEGBACFCGHOGFOLBDEALFOALMFIPNKH[index] = GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG[index];
                        ODCLPKEDFMIIEKKKBIBAMOKCFMPIPAKFAJAN.GEDHKNKOCEAMPLOHBJNKBEPLKOOJKPHPPIGB(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG, 16);
                        GardaRix.TeleToken.TVTT_Calc(GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.KJDDGIEGBACFCGHOGFOLBDEALFOALMFIPNKH, ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.KJDDGIEGBACFCGHOGFOLBDEALFOALMFIPNKH, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.GEOMHNLAIIIGKHIFNLENFDBGCCOHEEGFCOBG, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.AHFOKMCFBGJJJEOBDFBHJMPKLNHGDHPCAMNH, 0, 0);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.GEOMHNLAIIIGKHIFNLENFDBGCCOHEEGFCOBG, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.AHFOKMCFBGJJJEOBDFBHJMPKLNHGDHPCAMNH, 1, 0);
                        GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DNOJDOPFBGILIDHPKOJHJPBFJFBFLOEOKODD = GardaRix.TeleToken.TVTT_Talk(GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.OEHLJMAHIBJCHPKOLCPHIJECKIBLJNNHHIEG, 2u, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.GEOMHNLAIIIGKHIFNLENFDBGCCOHEEGFCOBG, ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.KJDDGIEGBACFCGHOGFOLBDEALFOALMFIPNKH[0], ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.ADKKLJBHFFBPCMAPFPHEKIDDPDOFIILPKOPC[0], ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.LPOBINJEFKOGLOECACGNGDOODKFGPFLLGAFL, ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG[0], ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.FIBMLBMNFCBPPFKGBNKDOEDIBAIMGADLBIKD[0]);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.LPOBINJEFKOGLOECACGNGDOODKFGPFLLGAFL, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.AHFOKMCFBGJJJEOBDFBHJMPKLNHGDHPCAMNH, 0, 1);
                        GardaRix.TeleToken.TVTT_CryptBlock(ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.FIBMLBMNFCBPPFKGBNKDOEDIBAIMGADLBIKD, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.LPOBINJEFKOGLOECACGNGDOODKFGPFLLGAFL, GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.AHFOKMCFBGJJJEOBDFBHJMPKLNHGDHPCAMNH, 1, 1);
                        if (GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DNOJDOPFBGILIDHPKOJHJPBFJFBFLOEOKODD != 0u
                            || GardaRix.TeleToken.TVTT_Check(GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG, ref GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.FIBMLBMNFCBPPFKGBNKDOEDIBAIMGADLBIKD) != 0
                            || GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.FIBMLBMNFCBPPFKGBNKDOEDIBAIMGADLBIKD[0] != 0
                            || GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.LPOBINJEFKOGLOECACGNGDOODKFGPFLLGAFL == 0u)
                            break;

                        // key is reset only after both exchanges pass, so it never holds a partly
                        // built value from a failed pass.
                        key = "";
                        // Each output value is the XOR of a byte pair, for example bytes 5 and 3
                        // give 6. An odd buffer length would index past the end at pos + 1, which
                        // throws and ends in the catch with an empty result.
                        for (int pos = 0; pos < GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG.Length; pos += 2)
                        {
                            int value = GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG[pos] ^ GHEGGICDPAOJPNIONOBBCGMNEGPOLCBAPFAK.DBHBONLIPCGAGKFDOLNHFMJDNEIOELHHELPG[pos + 1];
                            key = (string)ej(key, value.ToString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(2946)));
                        }
                        // successes counts complete reads; the loop then runs again with the next
                        // probe value, and each pass overwrites key.
                        successes++;
                        cf();
                        HCLMMDAKBHNFPINILGBNABKEAGKFLBFIHOFL();
                        AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(5);
                    }
                    // Once the inner loop ends, cd() runs and probe restarts at zero for the
                    // second attempt.
                    cd();
                    probe = 0;
                }
                // key holds the most recent full read, even if a later pass failed.
                if (successes >= 1)
                    return key;
                return "";
            }
            catch (Exception ex)
            {
                // On any exception, ERR_NoDongle is reported with cn(ex) and a string-table entry,
                // cd() runs, and any key already read is discarded.
                AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(ProtTools.ErrId.ERR_NoDongle, cn(ex), OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(2954));
                cd();
                return "";
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool AlwaysFalse() { return false; }

        /// <summary>
        /// For each position of the combined prefix and product-code string, the value from fl
        /// there is fed through the lookup table once per text position. Each step indexes with
        /// (value + text byte) % 256, so the table needs at least 256 entries. For example, a value
        /// of 200 and a text byte of 100 give 300 % 256 = 44.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private string ScrambleWithProductCode(string text, string prefix)
        {
            string result = "";
            string source = (string)ej(prefix, NorvaRo.Licensing.ProdValues.ProtStructVProd.PROD_CODE);
            for (int i = 0; i < source.Length; i++)
            {
                // If ea(text) is zero, no table steps run and this starting byte is the value
                // handed to ew.
                byte value = (byte)fl(source, i);
                for (int j = 0; j < ea(text); j++)
                    value = OCBEOBAPAEHLMOIFOPAMJPIOCNOKPNEJJHPG[(value + (byte)fl(text, j)) % 256];
                result = (string)ew(result, (char)value);
            }
            return result;
        }

        /// <summary>
        /// Time and CausalityData are produced in sequence. CausalityData is derived from the
        /// string form of Time's bytes, so the two outputs are chained.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void CreateTimeStamp(out string Time, out string CausalityData)
        {
            DateTime now = bg();
            // Passing false for useUserOverride makes formatting follow the culture's defaults
            // rather than settings the user has changed.
            CultureInfo culture = new CultureInfo(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(2962), false);
            byte[] timeBytes;
            byte[] CausalityDataEnc;
            NKPEOGHBLDBENBKCFBODJAJPCNMKCLACNBJN(now.ToString(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(2976), culture), out timeBytes);
            // The same AEN... call on timeBytes is made here and again for Time, so the second
            // NKP... call sees the same string that Time receives.
            NKPEOGHBLDBENBKCFBODJAJPCNMKCLACNBJN((string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(bi(), timeBytes, 0, timeBytes.Length), out CausalityDataEnc);
            Time = (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(bi(), timeBytes, 0, timeBytes.Length);
            CausalityData = (string)AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(bi(), CausalityDataEnc, 0, CausalityDataEnc.Length);
        }
    }
}
