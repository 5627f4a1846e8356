/*
 * A selector for MainRodData that adds nothing beyond an empty constructor.
 */
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using BraveRex.Data;

namespace EC2.Data
{
    public class MainRodDataSelector : Selector<MainRodData>
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MainRodDataSelector()
        {
        }
    }
}
