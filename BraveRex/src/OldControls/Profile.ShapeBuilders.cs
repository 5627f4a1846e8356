/*
 * Builds the outline figures of a profile for the view held in
 * MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB, with one private method per shape variant. Each method
 * takes the insertion point as its origin and picks a view case. For that case it passes one or
 * more of the shared figure fields, and dimensions derived from the profile's fields, to helper
 * calls, then appends those figures to ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures. The figure
 * fields are shared across the methods, so the same figure object is filled by different helpers
 * depending on which variant runs. The switches have no default branch, so an unlisted view value
 * adds no figure.
 */
namespace BraveRex.OldControls
{
    public partial class Profile : IDraw
    {
        /// <summary>
        /// Fills and adds figures for the first variant: one figure in the Top view, two in the
        /// Side view, and one filled outline in the Section view.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void KKGBBBOGEOFOBNAJKBDMIKFGHDGKJIBOILHM()
        {
            // The origin is rebuilt from InsertionPoint's X and Y, and every view case below
            // measures from it.
            System.Windows.Point origin = new System.Windows.Point(this.InsertionPoint.X, this.InsertionPoint.Y);

            // With no default branch, any ViewType other than Top, Side or Section leaves the
            // Figures collection unchanged.
            switch (this.MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB)
            {
                case ViewType.Top:
                    this.NEHKICCBCMGMNGBLGNHOLHAMFDKIDDPGHNAB(this.POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE, origin);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE);
                    break;

                case ViewType.Side:
                    // A single helper call fills both Side figures, and both are then appended in
                    // this order.
                    this.HPGFFBEJNMLDDEGHEIBADDIGPDPMMONBMEMB(this.AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG, this.HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD, origin);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD);
                    break;

                case ViewType.Section:
                {
                    // Offsets the origin by half of ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP leftward
                    // and half of IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF upward. With 200 and 400
                    // around origin (0,0), start is (-100,-200).
                    System.Windows.Point start = new System.Windows.Point(origin.X - (this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2.0), origin.Y - (this.IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2.0));
                    this.AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this.GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, start);
                    // Using example values GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG = 15 and
                    // LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN = 3, flangeGap is 12. The later
                    // examples keep these values.
                    double flangeGap = this.GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG - this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    double width = this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP;
                    // With width 200, KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG = 10 and
                    // ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI = 12, halfOutstand is 100 - 5 - 12 - 3
                    // = 80. Small widths can make it negative, because nothing here clamps it.
                    double halfOutstand = (width / 2.0) - (this.KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG / 2.0) - this.ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI - this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    // With the same values, webHeight is 400 - 15 - 12 - 3 = 370. Only one of each
                    // term is subtracted, unlike the doubled terms in the later section views.
                    double webHeight = this.IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - this.GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG - this.ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI - this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    // webWidth is 10 - 2 × 3 = 4. If LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN is at
                    // least half of KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG, it drops to zero or
                    // below.
                    double webWidth = this.KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG - (this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN * 2.0);
                    // Both radii are square sizes, so each corner gets equal X and Y radii. In the
                    // example they are 12 × 12 and 3 × 3.
                    System.Windows.Size rootRadius = new System.Windows.Size(this.ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI, this.ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI);
                    System.Windows.Size toeRadius = new System.Windows.Size(this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN, this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN);
                    this.MBALBGBFIGMEKKDCIEMMNCIJCKKCCDNGCHGM(this.GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, start, rootRadius, toeRadius, flangeGap, width, halfOutstand, webHeight, webWidth);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP);
                    break;
                }
            }
        }

        /// <summary>
        /// Fills and adds figures for the second variant: three Side figures, one Top figure sized
        /// by the full width, and one Section outline.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void LBIKIEKHMMGDLJNJJKIMCCAGBDJMJIJCJAED()
        {
            System.Windows.Point origin = new System.Windows.Point(this.InsertionPoint.X, this.InsertionPoint.Y);

            switch (this.MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB)
            {
                case ViewType.Side:
                    // Uses the same three-figure Side helper as the third variant, so the two
                    // produce the same Side figures.
                    this.LBOLEDGGFFBGONKENHAEGLFPJDDBGDBAKIEJ(this.AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG, this.HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD, this.EBMHEBGDKLHAFECFCBCAKJCKPODKLONHJLNA, origin);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.EBMHEBGDKLHAFECFCBCAKJCKPODKLONHJLNA);
                    break;

                case ViewType.Top:
                    // The full width ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP goes to the helper,
                    // while the paired variants pass only halfWidth to the same helper.
                    this.AMJMCEOJOAFGCKMCEKIIFBBAMEFPFMEDNBPL(this.HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG, origin, this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG);
                    break;

                case ViewType.Section:
                {
                    System.Windows.Point start = new System.Windows.Point(origin.X - (this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2.0), origin.Y - (this.IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2.0));
                    // The figure that gets filled and added is reset to the start point first, as
                    // in the other section views.
                    this.AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this.ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ, start);
                    double flangeGap = this.GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG - this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    double width = this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP;
                    // The full width is used here, not half of it. With the example values,
                    // outstand is 200 - 10 - 12 - 3 = 175.
                    double outstand = width - this.KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG - this.ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI - this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    // Both terms are doubled here. With the example values, webHeight is 400 - 2 ×
                    // 15 - 2 × 12 = 346.
                    double webHeight = this.IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - (this.GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG * 2.0) - (this.ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI * 2.0);
                    this.FLJMIIFGCENGPKOBMDMNMCKHNJGMKHEDLCCH(this.ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ, start, flangeGap, width, outstand, webHeight);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the third variant: two mirrored halves separated by
        /// ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF in the Section and Top views, and three figures in
        /// the Side view.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void NADNPAKHCHGIPJFGEDJDJEGDFDONFHDPHDHP()
        {
            System.Windows.Point origin = new System.Windows.Point(this.InsertionPoint.X, this.InsertionPoint.Y);

            switch (this.MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB)
            {
                case ViewType.Section:
                {
                    // The left half starts at the overall left edge. The right half starts
                    // ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF / 2 right of the origin. With width
                    // 200, gap 20 and height 400 around (0,0), the starts are (-100,-200) and
                    // (10,-200).
                    System.Windows.Point leftStart = new System.Windows.Point(origin.X - (this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2.0), origin.Y - (this.IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2.0));
                    System.Windows.Point rightStart = new System.Windows.Point(origin.X + (this.ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF / 2.0), origin.Y - (this.IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2.0));
                    // Both figures are reset to their own start before they are filled, so each
                    // half begins from its own corner.
                    this.AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this.GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, leftStart);
                    this.AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this.ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ, rightStart);
                    double flangeGap = this.GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG - this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    // Each half gets what is left of the width after the gap, split in two. With
                    // the example values this is (200 - 20) / 2 = 90.
                    double halfWidth = (this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP - this.ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF) / 2.0;
                    // With the example values, outstand is 90 - 10 - 12 - 3 = 75, measured within
                    // one half.
                    double outstand = halfWidth - this.KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG - this.ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI - this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    double webHeight = this.IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - (this.tf * 2.0) - (this.ra * 2.0);
                    // The left half is filled by GOLALJDPKOOAOCNECIFOLAOLBKFOKLICBDJO and the
                    // right half by FLJMIIFGCENGPKOBMDMNMCKHNJGMKHEDLCCH. The fourth variant swaps
                    // these two helpers between the halves.
                    this.GOLALJDPKOOAOCNECIFOLAOLBKFOKLICBDJO(this.GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, leftStart, flangeGap, halfWidth, outstand, webHeight);
                    this.FLJMIIFGCENGPKOBMDMNMCKHNJGMKHEDLCCH(this.ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ, rightStart, flangeGap, halfWidth, outstand, webHeight);
                    // The left figure is added before the right one, so it sits first in the
                    // Figures collection.
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ);
                    break;
                }

                case ViewType.Side:
                    this.LBOLEDGGFFBGONKENHAEGLFPJDDBGDBAKIEJ(this.AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG, this.HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD, this.EBMHEBGDKLHAFECFCBCAKJCKPODKLONHJLNA, origin);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.HJNADBAKEADALIMCOEEMKOELGOOFKIEGKKOD);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.EBMHEBGDKLHAFECFCBCAKJCKPODKLONHJLNA);
                    break;

                case ViewType.Top:
                {
                    double halfWidth = (this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP - this.ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF) / 2.0;
                    // The two starts sit symmetrically about origin.Y. With halfWidth 90 and gap
                    // 20 they are at -55 and +55, so they are 110 apart, which is halfWidth plus
                    // the gap.
                    System.Windows.Point upperStart = new System.Windows.Point(origin.X, origin.Y - (halfWidth / 2.0) - (this.ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF / 2.0));
                    System.Windows.Point lowerStart = new System.Windows.Point(origin.X, origin.Y + (halfWidth / 2.0) + (this.ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF / 2.0));
                    // The upper figure uses HFLKHHHCFGCLOMHOMCGANCIPCGEGJFIINIKC and the lower one
                    // AMJMCEOJOAFGCKMCEKIIFBBAMEFPFMEDNBPL. The fourth variant reverses this
                    // pairing.
                    this.HFLKHHHCFGCLOMHOMCGANCIPCGEGJFIINIKC(this.POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE, upperStart, halfWidth);
                    this.AMJMCEOJOAFGCKMCEKIIFBBAMEFPFMEDNBPL(this.HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG, lowerStart, halfWidth);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG);
                    break;
                }
            }
        }

        /// <summary>
        /// Builds the fourth variant. It matches the third in its Section and Top geometry but
        /// swaps which helper fills each half, and its Side view adds a single figure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void FPEIHCHELCIPOKMPMMFANBOLLKAJCBNPKEPH()
        {
            System.Windows.Point origin = new System.Windows.Point(this.InsertionPoint.X, this.InsertionPoint.Y);

            switch (this.MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB)
            {
                case ViewType.Section:
                {
                    System.Windows.Point leftStart = new System.Windows.Point(origin.X - (this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP / 2.0), origin.Y - (this.IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2.0));
                    System.Windows.Point rightStart = new System.Windows.Point(origin.X + (this.ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF / 2.0), origin.Y - (this.IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF / 2.0));
                    this.AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this.GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, leftStart);
                    this.AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this.ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ, rightStart);
                    double flangeGap = this.GDFLFKAJNKNFCKGMJNFKNKIGJIJPNLCJHNHG - this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    double halfWidth = (this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP - this.ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF) / 2.0;
                    double outstand = halfWidth - this.KHNJBFGAFPEEDFBPPKNPDPPKEDMCGCCPDPEG - this.ICJBJPPEKANHLLFEAHKFHMABDLJNNGIFHDMI - this.LCPKNJLJCOEPPMMOFKDCHMMOPDDJAMDFGCKN;
                    double webHeight = this.IECOAPEGMPEFOMAOBPGJGEOACPHGGLOMCLJF - (this.tf * 2.0) - (this.ra * 2.0);
                    // The roles are swapped here: the left half goes through
                    // FLJMIIFGCENGPKOBMDMNMCKHNJGMKHEDLCCH and the right through
                    // GOLALJDPKOOAOCNECIFOLAOLBKFOKLICBDJO. All other arguments are unchanged.
                    this.FLJMIIFGCENGPKOBMDMNMCKHNJGMKHEDLCCH(this.GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP, leftStart, flangeGap, halfWidth, outstand, webHeight);
                    this.GOLALJDPKOOAOCNECIFOLAOLBKFOKLICBDJO(this.ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ, rightStart, flangeGap, halfWidth, outstand, webHeight);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.GFAFGNHMABMPLFKHEALDHGEBBLCDJFEOOJFP);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.ABNMOBDOHOHOCFPAILIKGGNFKCAANEIDMAOJ);
                    break;
                }

                case ViewType.Top:
                {
                    double halfWidth = (this.ALLAIDIFJGOCNEAMPGJKEBMIFBAAAPMKDCMP - this.ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF) / 2.0;
                    System.Windows.Point upperStart = new System.Windows.Point(origin.X, origin.Y - (halfWidth / 2.0) - (this.ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF / 2.0));
                    System.Windows.Point lowerStart = new System.Windows.Point(origin.X, origin.Y + (halfWidth / 2.0) + (this.ECMNDBLIGGAONMBIMFCPIIKJLGPGHBGPBAJF / 2.0));
                    // The upper and lower helpers are swapped here as well, while the start points
                    // and halfWidth are computed as in the third variant.
                    this.AMJMCEOJOAFGCKMCEKIIFBBAMEFPFMEDNBPL(this.POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE, upperStart, halfWidth);
                    this.HFLKHHHCFGCLOMHOMCGANCIPCGEGJFIINIKC(this.HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG, lowerStart, halfWidth);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.POJDPJBHJILBFPIAEIMIKBCHLKCELIBBPDLE);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.HDIDBDBILHFEMOGNCPNAHHHNGEPNCDNNPDJG);
                    break;
                }

                case ViewType.Side:
                    // Only AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG is filled and added, so the other
                    // Side figure fields keep whatever a previous build left in them, without
                    // being appended here.
                    this.LDGKPKKNDAEPGINEGFJBNLFCOODEMCIBKGGM(this.AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG, origin);
                    this.ECFIHFHFGMFFAMKANFPAFLALJJMLNPALOLLK.Figures.Add(this.AGPGDIJGEIJNHHGEMBDAGMDJOAOIAKHGPJLG);
                    break;
            }
        }

        /// <summary>
        /// Hands the whole build to two helpers, one shared by the Side and Top views and one for
        /// the Section view. Neither helper is given a figure field here, and nothing is appended
        /// in this method.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void ILAAGMOBMBGMGNKHDMGBJANILMPINAKMOMFF()
        {
            System.Windows.Point origin = new System.Windows.Point(this.InsertionPoint.X, this.InsertionPoint.Y);

            switch (this.MHJFGPNLMIAOLIPHCLAOHCGHNFPJCFLFEJMB)
            {
                // Side and Top fall through to the same helper call, so both views produce the
                // same result from the origin.
                case ViewType.Side:
                case ViewType.Top:
                    this.HPEOOFCOBBNDHAAFAKMIHKENOOGAEAEGHCMH(origin);
                    break;

                case ViewType.Section:
                    this.NAMIKHNGLKHDJJNHBLIKKFKKNEKGDGLFOFLG(origin);
                    break;
            }
        }
    }
}
