/*
 * Builds a series of ten keyed sections for a StringReplacer, each passed to AddSection as a
 * SectionKey field plus a freshly built array of strings fetched from Lookup by numeric id. A
 * single Lookup.IsEnabled check at the start can skip the whole series. Sections one, seven, nine
 * and ten are passed once per call. Sections two to six sit in a loop that repeats while
 * IsConditionMet returns false. Section eight depends on IsConditionMet after EvaluateState has
 * run. Every AddSection call receives the same replacer, in the order the calls appear.
 */
using System.Runtime.CompilerServices;

using BraveRex.Reporting;

using Internal;

namespace EC2.CalculationNote
{
    public static partial class Generator
    {
        /// <summary>
        /// NoInlining keeps this method from being inlined into its caller, so it stays a separate
        /// frame at run time and in stack traces.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void AddFixedSections(StringReplacer replacer)
        {
            // The guard is checked before any string is fetched, so when it returns true no
            // Lookup.GetString or AddSection call is made and the replacer is left exactly as the
            // caller passed it.
            if (Lookup.IsEnabled(2984))
            {
                // Returning here also skips EvaluateState and both IsConditionMet checks further
                // down, so any state those calls touch is left unchanged on this path.
                return;
            }

            // The array is fully built before AddSection runs, so all 21 GetString calls finish
            // first; if one of them throws, this section is not added at all.
            AddSection(replacer, SectionKey1, new string[]
            {
                Lookup.GetString(103134),
                Lookup.GetString(103176),
                Lookup.GetString(103208),
                Lookup.GetString(103258),
                Lookup.GetString(103310),
                Lookup.GetString(103322),
                Lookup.GetString(103350),
                Lookup.GetString(103380),
                Lookup.GetString(103388),
                Lookup.GetString(103396),
                Lookup.GetString(103440),
                Lookup.GetString(103496),
                Lookup.GetString(103546),
                Lookup.GetString(103598),
                Lookup.GetString(103650),
                Lookup.GetString(103700),
                Lookup.GetString(103762),
                Lookup.GetString(103818),
                Lookup.GetString(103876),
                Lookup.GetString(103934),
                Lookup.GetString(103950)
            });

            // A do-while body always runs at least once, so sections two to six are passed at
            // least one time. The body repeats for as long as IsConditionMet returns false, and
            // each extra pass calls AddSection again with the same keys.
            do
            {
                // A new array of 22 strings is fetched on each pass of the loop, so GetString is
                // called again every time the body repeats rather than the first pass being
                // reused.
                AddSection(replacer, SectionKey2, new string[]
                {
                    Lookup.GetString(103968),
                    Lookup.GetString(103996),
                    Lookup.GetString(104022),
                    Lookup.GetString(104044),
                    Lookup.GetString(104084),
                    Lookup.GetString(104144),
                    Lookup.GetString(104190),
                    Lookup.GetString(104256),
                    Lookup.GetString(104278),
                    Lookup.GetString(104316),
                    Lookup.GetString(104348),
                    Lookup.GetString(104384),
                    Lookup.GetString(104414),
                    Lookup.GetString(104452),
                    Lookup.GetString(104486),
                    Lookup.GetString(104514),
                    Lookup.GetString(104534),
                    Lookup.GetString(104574),
                    Lookup.GetString(104606),
                    Lookup.GetString(104652),
                    Lookup.GetString(104694),
                    Lookup.GetString(104712)
                });

                // Largest section in the method, 45 ids. As with the others, an exception from any
                // lookup stops the method before this AddSection call, leaving sections already
                // passed in place on the replacer.
                AddSection(replacer, SectionKey3, new string[]
                {
                    Lookup.GetString(104732),
                    Lookup.GetString(104764),
                    Lookup.GetString(104802),
                    Lookup.GetString(104846),
                    Lookup.GetString(104872),
                    Lookup.GetString(104900),
                    Lookup.GetString(104946),
                    Lookup.GetString(104990),
                    Lookup.GetString(105042),
                    Lookup.GetString(105092),
                    Lookup.GetString(105142),
                    Lookup.GetString(105198),
                    Lookup.GetString(105252),
                    Lookup.GetString(105312),
                    Lookup.GetString(105382),
                    Lookup.GetString(105400),
                    Lookup.GetString(105460),
                    Lookup.GetString(105536),
                    Lookup.GetString(105572),
                    Lookup.GetString(105610),
                    Lookup.GetString(105648),
                    Lookup.GetString(105672),
                    Lookup.GetString(105690),
                    Lookup.GetString(105722),
                    Lookup.GetString(105750),
                    Lookup.GetString(105778),
                    Lookup.GetString(105810),
                    Lookup.GetString(105838),
                    Lookup.GetString(105866),
                    Lookup.GetString(105912),
                    Lookup.GetString(105974),
                    Lookup.GetString(106018),
                    Lookup.GetString(106064),
                    Lookup.GetString(106110),
                    Lookup.GetString(106156),
                    Lookup.GetString(106198),
                    Lookup.GetString(106240),
                    Lookup.GetString(106286),
                    Lookup.GetString(106328),
                    Lookup.GetString(106370),
                    Lookup.GetString(106386),
                    Lookup.GetString(106402),
                    Lookup.GetString(106424),
                    Lookup.GetString(106446),
                    Lookup.GetString(106468)
                });

                // Passes 37 looked-up strings under SectionKey4. Like the other loop sections, it
                // is passed once per pass, after sections two and three of that same pass.
                AddSection(replacer, SectionKey4, new string[]
                {
                    Lookup.GetString(106490),
                    Lookup.GetString(106514),
                    Lookup.GetString(106538),
                    Lookup.GetString(106554),
                    Lookup.GetString(106570),
                    Lookup.GetString(106586),
                    Lookup.GetString(106602),
                    Lookup.GetString(106618),
                    Lookup.GetString(106634),
                    Lookup.GetString(106648),
                    Lookup.GetString(106662),
                    Lookup.GetString(106674),
                    Lookup.GetString(106686),
                    Lookup.GetString(106702),
                    Lookup.GetString(106720),
                    Lookup.GetString(106738),
                    Lookup.GetString(106756),
                    Lookup.GetString(106774),
                    Lookup.GetString(106792),
                    Lookup.GetString(106810),
                    Lookup.GetString(106828),
                    Lookup.GetString(106846),
                    Lookup.GetString(106864),
                    Lookup.GetString(106882),
                    Lookup.GetString(106898),
                    Lookup.GetString(106928),
                    Lookup.GetString(106958),
                    Lookup.GetString(106988),
                    Lookup.GetString(107018),
                    Lookup.GetString(107046),
                    Lookup.GetString(107070),
                    Lookup.GetString(107096),
                    Lookup.GetString(107122),
                    Lookup.GetString(107148),
                    Lookup.GetString(107174),
                    Lookup.GetString(107200),
                    Lookup.GetString(107222)
                });

                // Sections five and six each carry 8 strings. They are the last calls in each
                // pass, so they run just before IsConditionMet decides whether the loop repeats.
                AddSection(replacer, SectionKey5, new string[]
                {
                    Lookup.GetString(107244),
                    Lookup.GetString(107286),
                    Lookup.GetString(107334),
                    Lookup.GetString(107366),
                    Lookup.GetString(107398),
                    Lookup.GetString(107432),
                    Lookup.GetString(107464),
                    Lookup.GetString(107496)
                });

                // After this call, the loop condition is checked. Whatever IsConditionMet reports
                // at this moment decides whether sections two to six are passed again.
                AddSection(replacer, SectionKey6, new string[]
                {
                    Lookup.GetString(107530),
                    Lookup.GetString(107546),
                    Lookup.GetString(107568),
                    Lookup.GetString(107592),
                    Lookup.GetString(107616),
                    Lookup.GetString(107636),
                    Lookup.GetString(107690),
                    Lookup.GetString(107706)
                });
            }
            while (!IsConditionMet());

            // Runs once, after the loop has ended. At that point IsConditionMet last returned
            // true, because that is the only way the loop exits.
            AddSection(replacer, SectionKey7, new string[]
            {
                Lookup.GetString(107722),
                Lookup.GetString(107768),
                Lookup.GetString(107810),
                Lookup.GetString(107852),
                Lookup.GetString(107904),
                Lookup.GetString(107952),
                Lookup.GetString(108000),
                Lookup.GetString(108010),
                Lookup.GetString(108064),
                Lookup.GetString(108114),
                Lookup.GetString(108164)
            });
            // EvaluateState is called before the following check on purpose, so the condition seen
            // for section eight reflects whatever state EvaluateState sets, not the value that
            // ended the loop. Moving the call below the check would change which runs include
            // section eight.
            EvaluateState();

            // Only section whose inclusion depends on a branch; when IsConditionMet returns false
            // here, the method goes straight on to section nine.
            if (IsConditionMet())
            {
                // Passes 21 strings under SectionKey8, and only when the preceding check succeeds.
                AddSection(replacer, SectionKey8, new string[]
                {
                    Lookup.GetString(108182),
                    Lookup.GetString(108194),
                    Lookup.GetString(108206),
                    Lookup.GetString(108218),
                    Lookup.GetString(108230),
                    Lookup.GetString(108242),
                    Lookup.GetString(108282),
                    Lookup.GetString(108328),
                    Lookup.GetString(108340),
                    Lookup.GetString(108352),
                    Lookup.GetString(108368),
                    Lookup.GetString(108384),
                    Lookup.GetString(108404),
                    Lookup.GetString(108420),
                    Lookup.GetString(108440),
                    Lookup.GetString(108458),
                    Lookup.GetString(108488),
                    Lookup.GetString(108518),
                    Lookup.GetString(108548),
                    Lookup.GetString(108578),
                    Lookup.GetString(108606)
                });
            }

            // Added on every run that got past the guard, whatever the outcome of the check above.
            // Its 27 strings are fetched in the listed order before the call.
            AddSection(replacer, SectionKey9, new string[]
            {
                Lookup.GetString(108634),
                Lookup.GetString(108652),
                Lookup.GetString(108670),
                Lookup.GetString(108688),
                Lookup.GetString(108706),
                Lookup.GetString(108724),
                Lookup.GetString(108742),
                Lookup.GetString(108760),
                Lookup.GetString(108774),
                Lookup.GetString(108788),
                Lookup.GetString(108800),
                Lookup.GetString(108812),
                Lookup.GetString(108826),
                Lookup.GetString(108840),
                Lookup.GetString(108878),
                Lookup.GetString(108916),
                Lookup.GetString(108960),
                Lookup.GetString(109004),
                Lookup.GetString(109042),
                Lookup.GetString(109080),
                Lookup.GetString(109098),
                Lookup.GetString(109116),
                Lookup.GetString(109138),
                Lookup.GetString(109160),
                Lookup.GetString(109182),
                Lookup.GetString(109204),
                Lookup.GetString(109230)
            });

            // Final and smallest section, three strings. Because it comes last, it is only reached
            // if no earlier lookup or AddSection call has thrown.
            AddSection(replacer, SectionKey10, new string[]
            {
                Lookup.GetString(109256),
                Lookup.GetString(109282),
                Lookup.GetString(109346)
            });
        }
    }
}
