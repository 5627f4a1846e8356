namespace EC2.NationalAnnex
{
    /// <summary>
    /// The culture names under which the national annexes are chosen (Culture.CurrentNationalAnnexName,
    /// the Tag of the culture dialog's national-annex items). None is the code without a national annex,
    /// Standard its recommended values.
    /// </summary>
    public static class Strings
    {
        public const string None = "";
        public const string French = "fr-FR";
        public const string Swedish = "sv-SE";
        public const string Standard = "en-US";
        public const string Dutch = "nl-NL";
        public const string Belgium = "nl-BE";
        public const string English = "en-GB";
        public const string Italian = "it-IT";
        public const string Spanish = "es-ES";
        public const string Portuguese = "pt-PT";
        public const string Chinese = "zh-CN";
        public const string Danish = "da-DK";
        public const string Norwegian = "nb-NO";
    }
}
