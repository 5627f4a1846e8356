namespace EC2.Math
{
    // Small holders the calculator's pieces use and no file declares, written from their uses.
    public static partial class Calculator
    {
        /// <summary>Shear state of the beam at one position (Calculator.11, .12).</summary>
        private struct FJJHPFCOFIDMMFCILABGLODCFFMKOEEGFCMA
        {
            public double MOHFHIMMMECKHLGAMKNAKDDDMLPINFDIPFCG;
            public double LIFODHGOONCFMBEBBIPEEEIAIJFJJBPFKOMP;
            public double OMIJBOMAOJNENGHOPBNABKFNDCGKKLMKBHHJ;
            public double LHAJLIDJDOKELAJFKJNDKOLEKABLIJNOOCIN;
            public double IPLBGMGDFADKDKNCIIHANFMMLNBNNOOLLNCN;
            public double ELLBKFOCFILNGHCCPNIIOHJBJLLFNDLPJFEM;
            public bool HGGKPGAJJFABEGDPAHIAAEGMIDKOKPBFCOBA;
            public double DCNIEKLFMPKCNKJKIJEFGLJOIAOPHKBPBGLJ;
            public bool BAAPEOAPLCKFELNPPJAIIFHFPPMJEBKHAJJN;
        }

        /// <summary>One stirrup zone: its length, its spacing and its stirrup count (Calculator.6).</summary>
        private class EFJHBAHJAIDGMHLJNNIJIBMDAEEHFNCNFGDN
        {
            public double MOHFHIMMMECKHLGAMKNAKDDDMLPINFDIPFCG;
            public double LIFODHGOONCFMBEBBIPEEEIAIJFJJBPFKOMP;
            public int CANFMONDGLCKPBFAJCGDOKKHKGJHKCJEFGLO;
        }

        /// <summary>One warning of the warnings collector: its text and the case it names.</summary>
        private class MPGDBBIOCNKHLEPNHGCFCHBKHLPALNJNNMOI
        {
            public string ILPCNFHBAFDDIADLGCACOBADOHDDPHOCJEKC;
            public object OMAAIIEELFMJPLLLFEPAPJEKIFALBCPKMECN;
        }
    }
}
