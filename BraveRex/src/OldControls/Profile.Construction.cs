/*
 * Builds the outline figures for one drawing view of the profile and appends them to the Figures
 * collection of ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK. The view is chosen by
 * MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB. Each of the four Create methods uses the same pattern. It
 * copies InsertionPoint as the anchor, switches on the view, works out offsets and lengths from
 * the profile's size members, and hands them to a figure helper. Only after that helper runs does
 * it add the resulting figure fields to the collection. Views other than Section, Side and Top add
 * nothing, and nothing here clears the collection before appending.
 */
using System.Windows;

namespace BraveRex.OldControls
{
    public partial class Profile : IDraw
    {
        #region Construction
        /// <summary>
        /// Draws a single closed section outline in Section view, three figures in Side view, or
        /// one figure in Top view.
        /// </summary>
        void CreateSectionShape()
        {
            Point p, p0;
            double hw, bw, wr, wf;
            Size inSize, outSize;

            // Copies the anchor into a new Point, so the offsets below are computed from a local
            // value.
            p0 = new Point(InsertionPoint.X, InsertionPoint.Y);

            // An unmatched view value returns at once, leaving Figures unchanged.
            switch (MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB)
            {
                case ViewType.Section:
                    // Offsets the anchor by half of each extent, so p0 ends up at the centre of
                    // the box. For example, p0 = (100, 50) with
                    // ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP = 20 and
                    // IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF = 40 gives p = (90, 30).
                    p = new Point(p0.X - ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2, p0.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
                    AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, p);

                    hw = tf - rs;
                    bw = ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP;
                    // Half the width, less half of tw and both radii. With a width of 100, tw = 6,
                    // rs = 10 and ra = 8, this gives 50 - 3 - 10 - 8 = 29.
                    wr = ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2 - tw / 2 - rs - ra;
                    // Full height less two tf and two ra. A height of 200 with tf = 10 and ra = 8
                    // gives 200 - 20 - 16 = 164.
                    wf = IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - tf * 2 - ra * 2; // flange height
                    outSize = new Size(ra, ra);
                    inSize = new Size(rs, rs);

                    // Arguments go in the order point, hw, bw, wr, wf, then the outer-radius size
                    // and the inner-radius size. Swapping the two Size values would exchange ra
                    // and rs in the outline.
                    MJOGKPJOJHJKDFHGAIAPJKGPPBIPJONNJKFI(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, p, hw, bw, wr, wf, outSize, inSize);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP);
                    break;
                case ViewType.Side:
                    // One helper builds all three side figures from the anchor itself, with no
                    // corner offset.
                    BCCNBOCAFHGLEKPEALCGFPIMOIDHMLAJGHOO(AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG, HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD, EBMHEBGDKLHAFECFCBCAKJCKPODKLONHJLNA, p0);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(EBMHEBGDKLHAFECFCBCAKJCKPODKLONHJLNA);
                    break;
                case ViewType.Top:
                    // The Top view figure takes the anchor and the full width value.
                    LAJEBLIIMAELDIDILCDMPDMLCNJCDGOJNOOI(POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE, p0, ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Draws two mirrored outlines in Section and Top views and three figures in Side view.
        /// </summary>
        void CreateHead()
        {
            Point p0, p1, p2;
            double dw, wf, bw, ww;
            Size inSize, outSize;

            p0 = new Point(InsertionPoint.X, InsertionPoint.Y);

            switch (MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB)
            {
                case ViewType.Section:
                    // Lower Head
                    p1 = new Point(p0.X - ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2, p0.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
                    // Upper Head
                    p2 = new Point(p0.X + ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF / 2, p0.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
                    // p1 and p2 share the same Y. They differ in X by half of
                    // ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP on the left and half of
                    // ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF on the right.
                    AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, p1);
                    AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ, p2);

                    dw = GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    // Half the difference of the two widths. For example, 100 and 40 give (100 -
                    // 40) / 2 = 30.
                    wf = (ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP - ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF) / 2;
                    // Starts from half of wf, so with wf = 30 it is 15 minus the three subtracted
                    // members.
                    bw = wf / 2 - KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG / 2 - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    // Computed with the same formula as the section height in CreateSectionShape.
                    ww = IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - tf * 2 - ra * 2;
                    outSize = new Size(ra, ra);
                    inSize = new Size(rs, rs);

                    // Both outlines get identical dimensions, and only the start point differs, so
                    // the two outlines have the same size.
                    MJOGKPJOJHJKDFHGAIAPJKGPPBIPJONNJKFI(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, p1, dw, wf, bw, ww, outSize, inSize);
                    MJOGKPJOJHJKDFHGAIAPJKGPPBIPJONNJKFI(ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ, p2, dw, wf, bw, ww, outSize, inSize);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ);
                    break;
                case ViewType.Side:
                    BCCNBOCAFHGLEKPEALCGFPIMOIDHMLAJGHOO(AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG, HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD, EBMHEBGDKLHAFECFCBCAKJCKPODKLONHJLNA, p0);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(EBMHEBGDKLHAFECFCBCAKJCKPODKLONHJLNA);
                    break;
                case ViewType.Top:
                    // Repeats the Section view's wf formula so the Top view figures use the same
                    // span.
                    wf = (ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP - ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF) / 2;
                    // Places the two figures symmetrically above and below the anchor by wf / 2
                    // plus half of ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF. With wf = 30 and 40, that
                    // is 15 + 20 = 35 on each side.
                    p1 = new Point(p0.X, p0.Y - wf / 2 - ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF / 2);
                    p2 = new Point(p0.X, p0.Y + wf / 2 + ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF / 2);
                    LAJEBLIIMAELDIDILCDMPDMLCNJCDGOJNOOI(POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE, p1, wf);
                    LAJEBLIIMAELDIDILCDMPDMLCNJCDGOJNOOI(HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG, p2, wf);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Draws one closed outline in Section view and two figures each in the Side and Top views.
        /// </summary>
        void CreateEC()
        {
            Point p, p0;
            double hw, bw, wr, wf, ww;
            Size inSize, outSize;

            p0 = new Point(InsertionPoint.X, InsertionPoint.Y);

            switch (MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB)
            {
                case ViewType.Section:
                    p = new Point(p0.X - ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2, p0.Y - IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2);
                    AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, p);

                    // The same difference, GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG minus
                    // LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, serves as hw here and as dw in
                    // CreateHead.
                    hw = GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    bw = ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP;
                    // Unlike CreateSectionShape, starts from the full width rather than half of
                    // it. For example, a width of 100 minus 6, 10 and 8 gives 76.
                    wr = bw - KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    // The height less three members. For example, 200 - 12 - 10 - 8 gives 170.
                    wf = IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    ww = KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    outSize = new Size(ra, ra);
                    inSize = new Size(rs, rs);

                    // This helper takes both Size values before the five lengths, which is the
                    // reverse of the call in CreateSectionShape.
                    KIOBNDLFIOBGNEPECLIIOCADPMDAINGOKIFO(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, p, outSize, inSize, hw, bw, wr, wf, ww);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP);
                    break;
                case ViewType.Side:
                    MFDKKKGBBDEEBELEACFMEEHCMHNBOGCIBJBP(AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG, HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD, p0);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD);
                    break;
                case ViewType.Top:
                    // One helper fills both top figures from the anchor and the full width.
                    KOHACKMIMDODHGAKJCHDBEDOJOMFABJJBDCC(POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE, HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG, p0, ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Unlike the other methods, passes the anchor straight to every helper with no corner
        /// offset, and passes no radius sizes.
        /// </summary>
        void CreateAMB()
        {
            Point p0;
            double hw, bw, wr, wf, ww;

            p0 = new Point(InsertionPoint.X, InsertionPoint.Y);

            switch (MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB)
            {
                // The cases are listed as Top, Side, Section, but matching depends only on the
                // view value, not on this order.
                case ViewType.Top:
                    // Uses half the width difference as in CreateHead, so 100 and 40 give 30.
                    bw = (ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP - ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF) / 2;
                    GJFLCKBLCGCDBDBLILKMHJGGFLDGONEEIGEK(POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE, HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG, p0, bw);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG);
                    break;
                case ViewType.Side:
                    HGCHACJLDLIOOJGBPDJKBDFDGNILLMJOIGEO(AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG, HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD, p0);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD);
                    break;
                case ViewType.Section:
                    hw = GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    bw = (ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP - ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF) / 2;
                    // Starts from the halved bw rather than the full width used in CreateEC. With
                    // bw = 30, subtracting 6, 10 and 8 leaves 6.
                    wr = bw - KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    wf = IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG - ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    ww = KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG - LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;

                    // Builds both section figures in one call, so the two share every computed
                    // length and the anchor.
                    CHMAEBKJCNAMOPJALLAKPGABAFNGILOIOPCI(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ, p0, hw, bw, wr, wf, ww);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP);
                    ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ);
                    break;
                default:
                    return;
            }
        }
        #endregion
    }
}
