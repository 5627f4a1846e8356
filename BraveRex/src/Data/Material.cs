/*
 * Material is a serializable record for one material whose property setters raise change
 * notifications, and whose derived concrete values are looked up in bands keyed on Resistance.
 * When Type is Concrete, each read-only table property walks ascending Resistance thresholds and
 * returns the value of the first band that fits; otherwise it returns 0. GetResistance and
 * GetMaximum choose between the stored Resistance or Maximum and a reduced value for thick cases.
 * The reduced value comes from a fixed offset, or from key substrings in Name when Database marks
 * the material as Eurocode. Name also drives the concrete-name check and the reinforcement class.
 */
using System;
using System.Xml.Serialization;


namespace BraveRex.Data
{
    [Serializable()]
    public class Material : BaseData
    {
        /// <summary>
        /// Fixed version number 1, returned fresh on each read and not stored per instance.
        /// </summary>
        public static uint CurrentVersion { get { return 1; } }
        /// <summary>
        /// Public field, so XmlSerializer writes it together with the public properties.
        /// </summary>
        public ClassVersion<Material> _MaterialVersion;

        /// <summary>
        /// Returns Name unchanged, so an unnamed material gives null.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }


        #region Properties

        /// <summary>
        /// Members start at 1, so a new Material, whose type field defaults to 0, matches no member
        /// and every concrete table below returns 0 until Type is set.
        /// </summary>
        public enum MaterialType {Steel=1,Concrete=2,Aluminium=3,Wood=4,Others=5,Reinforcement=6};

        /// <summary>
        /// Unknown is 0, so it is also the default for a SteelClass field that was never set.
        /// </summary>
        public enum SteelClass {Unknown=0,A=1,B=2,C=3};
        
        MaterialType type;
        /// <summary>
        /// The setter returns early on an equal value, so listeners are notified only on a real
        /// change.
        /// </summary>
        public MaterialType Type 
        {
            get { return type; }
            set
            {
                if (type == value) return;
                type = value;
                OnPropertyChanged("Type");
            }
        }

        string database;
        public string Database 
        { 
            get { return database; }
            set
            {
                if (database == value) return;
                database = value;
                OnPropertyChanged("Database");
            }
        }

        string name;
        /// <summary>
        /// Name is read by ToString, IsEuroConcrete, SteelType and the thick-element lookups, so
        /// renaming a material can change its computed strengths.
        /// </summary>
        public string Name 
        {
            get { return name; }
            set
            {
                if (name == value) return;
                name = value;
                OnPropertyChanged("Name");
            }
        }

        string description;
        public string Description 
        {
            get { return description; }
            set
            {
                if (description == value) return;
                description = value;
                OnPropertyChanged("Description");
            }
        
        }
        DataCell young;
        /// <summary>
        /// The value is stored only when it differs and converts to a non-negative double; a
        /// negative value is dropped without error, yet the change notification is raised in either
        /// case.
        /// </summary>
        public DataCell Young 
        {
            get { return young; }
            set 
            {
                if (young != value && ((double)value) >= 0)
                    young = value;

                OnPropertyChanged("Young");
            } 
        }

        DataCell poissons;
        /// <summary>
        /// Same guard as Young: negative values are not stored, and the notification is raised
        /// whether or not the field changed.
        /// </summary>
        public DataCell Poissons 
        {
            get { return poissons; }
            set 
            {
                if (poissons != value && ((double)value) >= 0)
                    poissons = value;

                OnPropertyChanged("Poissons"); 
            } 
        
        }
        DataCell kirchoffs;
        public DataCell Kirchoffs 
        {
            get { return kirchoffs; }
            set 
            {
                if (kirchoffs != value && ((double)value) >= 0)
                    kirchoffs = value;

                OnPropertyChanged("Kirchoffs"); 
            } 
        }
        DataCell selfWeight;
        public DataCell SelfWeight 
        {
            get { return selfWeight; }
            set 
            {
                if (selfWeight != value && ((double)value) >= 0)
                    selfWeight = value;

                OnPropertyChanged("SelfWeight"); 
            } 
        }

        DataCell resistance;
        /// <summary>
        /// Resistance is the key for every concrete table below and the base value for
        /// GetResistance and GetThickResistance.
        /// </summary>
        public DataCell Resistance
        {
            get { return resistance; }
            set
            {
                if (resistance != value && ((double)value) >= 0)
                    resistance = value;

                OnPropertyChanged("Resistance");
            }

        }

        DataCell maximum;
        /// <summary>
        /// Maximum is the base value that GetMaximum and GetThickMaximum return or reduce.
        /// </summary>
        public DataCell Maximum
        {
            get { return maximum; }
            set
            {
                if (maximum != value && ((double)value) >= 0)
                    maximum = value;

                OnPropertyChanged("Maximum");
            }
        }

        /// <summary>
        /// Computed from Type and Resistance, so XmlIgnore keeps it out of the serialized form. It
        /// has only four bands, so any Resistance above 69e+6 gives -0.0028; for example, 60e+6
        /// passes 54e+6 and 59e+6 and stops at 69e+6, giving -0.003.
        /// </summary>
        [XmlIgnore]
        public DataCell MaxAllowableStrain1 
        { 
            get
            {
                if (Type != MaterialType.Concrete)
                    return (DataCell)0.0;

                if ((double)Resistance <= 54e+6)
                    return (DataCell)(-0.0035);

                if ((double)Resistance <= 59e+6)
                    return (DataCell)(-0.0032);

                if ((double)Resistance <= 69e+6)
                    return (DataCell)(-0.003);

                return (DataCell)(-0.0028);
            }
        }

        /// <summary>
        /// It has six bands, two more than MaxAllowableStrain1; for example, Resistance 60e+6
        /// returns -0.0023, and anything above 89e+6 returns -0.0026.
        /// </summary>
        [XmlIgnore]
        public DataCell MaxAllowableStrain2
        {
            get
            {
                if (Type != MaterialType.Concrete)
                    return (DataCell)0.0;

                if ((double)Resistance <= 54e+6)
                    return (DataCell)(-0.002);

                if ((double)Resistance <= 59e+6)
                    return (DataCell)(-0.0022);

                if ((double)Resistance <= 69e+6)
                    return (DataCell)(-0.0023);

                if ((double)Resistance <= 79e+6)
                    return (DataCell)(-0.0024);

                if ((double)Resistance <= 89e+6)
                    return (DataCell)(-0.0025);

                return (DataCell)(-0.0026);
            }
        }

        /// <summary>
        /// The band above 79e+6 and the final fallback both give -0.0026, so every Resistance above
        /// 79e+6 maps to that value; for example, 60e+6 gives -0.0029.
        /// </summary>
        [XmlIgnore]
        public DataCell StrainInConcrete2
        {
            get
            {
                if (Type != MaterialType.Concrete)
                    return (DataCell)0.0;

                if ((double)Resistance <= 54e+6)
                    return (DataCell)(-0.0035);

                if ((double)Resistance <= 59e+6)
                    return (DataCell)(-0.0031);

                if ((double)Resistance <= 69e+6)
                    return (DataCell)(-0.0029);

                if ((double)Resistance <= 79e+6)
                    return (DataCell)(-0.0027);

                if ((double)Resistance <= 89e+6)
                    return (DataCell)(-0.0026);

                return (DataCell)(-0.0026);
            }
        }

        /// <summary>
        /// It uses the same fourteen bands as f_ctm, f_cm and f_ctk005, each inclusive at its upper
        /// bound; for example, Resistance 30e+6 is above 29e+6 and at most 34e+6, so the result is
        /// 33e+9.
        /// </summary>
        [XmlIgnore]
        public DataCell E_cm
        {
            get
            {
                if (Type != MaterialType.Concrete)
                    return (DataCell)0.0;

                if ((double)Resistance <= 15e+6)
                    return (DataCell)27e+9;

                if ((double)Resistance <= 19e+6)
                    return (DataCell)29e+9;

                if ((double)Resistance <= 24e+6)
                    return (DataCell)30e+9;

                if ((double)Resistance <= 29e+6)
                    return (DataCell)31e+9;

                if ((double)Resistance <= 34e+6)
                    return (DataCell)33e+9;

                if ((double)Resistance <= 39e+6)
                    return (DataCell)34e+9;

                if ((double)Resistance <= 44e+6)
                    return (DataCell)35e+9;

                if ((double)Resistance <= 49e+6)
                    return (DataCell)36e+9;

                if ((double)Resistance <= 54e+6)
                    return (DataCell)37e+9;

                if ((double)Resistance <= 59e+6)
                    return (DataCell)38e+9;

                if ((double)Resistance <= 69e+6)
                    return (DataCell)39e+9;

                if ((double)Resistance <= 79e+6)
                    return (DataCell)41e+9;

                if ((double)Resistance <= 89e+6)
                    return (DataCell)42e+9;

                return (DataCell)44e+9;
            }
        }

        /// <summary>
        /// For Resistance 30e+6 this returns 2.9e+06, and for exactly 15e+6 it returns 1.6e+06,
        /// since each comparison is inclusive.
        /// </summary>
        [XmlIgnore]
        public DataCell f_ctm
        {
            get
            {
                if (Type != MaterialType.Concrete)
                    return (DataCell)0.0;

                if ((double)Resistance <= 15e+6)
                    return (DataCell)1.6e+06;

                if ((double)Resistance <= 19e+6)
                    return (DataCell)1.9e+06;

                if ((double)Resistance <= 24e+6)
                    return (DataCell)2.2e+06;

                if ((double)Resistance <= 29e+6)
                    return (DataCell)2.6e+06;

                if ((double)Resistance <= 34e+6)
                    return (DataCell)2.9e+06;

                if ((double)Resistance <= 39e+6)
                    return (DataCell)3.2e+06;

                if ((double)Resistance <= 44e+6)
                    return (DataCell)3.5e+06;

                if ((double)Resistance <= 49e+6)
                    return (DataCell)3.8e+06;

                if ((double)Resistance <= 54e+6)
                    return (DataCell)4.1e+06;

                if ((double)Resistance <= 59e+6)
                    return (DataCell)4.2e+06;

                if ((double)Resistance <= 69e+6)
                    return (DataCell)4.4e+06;

                if ((double)Resistance <= 79e+6)
                    return (DataCell)4.6e+06;

                if ((double)Resistance <= 89e+6)
                    return (DataCell)4.8e+06;

                return (DataCell)5e+06;
            }
           
        }

        /// <summary>
        /// The result sits mostly 8e+6 above the band limit used by the same comparisons, e.g.
        /// Resistance 30e+6 gives 38e+6. Above 89e+6 the result is 98e+6.
        /// </summary>
        [XmlIgnore]
        public DataCell f_cm
        {
            get
            {
                if (Type != MaterialType.Concrete)
                    return (DataCell)0.0;

                if ((double)Resistance <= 15e+6)
                    return (DataCell)20e+6;

                if ((double)Resistance <= 19e+6)
                    return (DataCell)24e+6;

                if ((double)Resistance <= 24e+6)
                    return (DataCell)28e+6;

                if ((double)Resistance <= 29e+6)
                    return (DataCell)33e+6;

                if ((double)Resistance <= 34e+6)
                    return (DataCell)38e+6;

                if ((double)Resistance <= 39e+6)
                    return (DataCell)43e+6;

                if ((double)Resistance <= 44e+6)
                    return (DataCell)48e+6;

                if ((double)Resistance <= 49e+6)
                    return (DataCell)53e+6;

                if ((double)Resistance <= 54e+6)
                    return (DataCell)58e+6;

                if ((double)Resistance <= 59e+6)
                    return (DataCell)63e+6;

                if ((double)Resistance <= 69e+6)
                    return (DataCell)68e+6;

                if ((double)Resistance <= 79e+6)
                    return (DataCell)78e+6;

                if ((double)Resistance <= 89e+6)
                    return (DataCell)88e+6;

                return (DataCell)98e+6;
            }
        }

        /// <summary>
        /// For Resistance 30e+6 this returns 2e+06; above 89e+6 it stays at 3.5e+06.
        /// </summary>
        [XmlIgnore]
        public DataCell f_ctk005
        { 
            get
            {
                if (Type != MaterialType.Concrete)
                    return (DataCell)0.0;

                if ((double)Resistance <= 15e+6)
                    return (DataCell)1.1e+06;

                if ((double)Resistance <= 19e+6)
                    return (DataCell)1.3e+06;

                if ((double)Resistance <= 24e+6)
                    return (DataCell)1.5e+06;

                if ((double)Resistance <= 29e+6)
                    return (DataCell)1.8e+06;

                if ((double)Resistance <= 34e+6)
                    return (DataCell)2e+06;

                if ((double)Resistance <= 39e+6)
                    return (DataCell)2.2e+06;

                if ((double)Resistance <= 44e+6)
                    return (DataCell)2.5e+06;

                if ((double)Resistance <= 49e+6)
                    return (DataCell)2.7e+06;

                if ((double)Resistance <= 54e+6)
                    return (DataCell)2.9e+06;

                if ((double)Resistance <= 59e+6)
                    return (DataCell)3e+06;

                if ((double)Resistance <= 69e+6)
                    return (DataCell)3.1e+06;

                if ((double)Resistance <= 79e+6)
                    return (DataCell)3.2e+06;

                if ((double)Resistance <= 89e+6)
                    return (DataCell)3.4e+06;

                return (DataCell)3.5e+06;
            }
        }

        #endregion



        /// <summary>
        /// A case-sensitive ordinal substring test on Database against EurocodeKey; it decides
        /// whether the thick-element lookups use Name keys or fixed offsets.
        /// </summary>
        public bool IsEurocode 
        { 
            get
            {
                return Database.Contains(EurocodeKey);
            }                
        }

        /// <summary>
        /// The reduced value is chosen when either section.ES or section.EA exceeds 0.04; a value
        /// of exactly 0.04 keeps the stored Resistance.
        /// </summary>
        public double GetResistance(Section section)
        {
            double result;
            if ((double)section.ES > 0.04 || 
                (double)section.EA > 0.04)
                result = GetThickResistance();
            else
                result = Resistance.Value;

            return result;
            
        }

        /// <summary>
        /// The reduced value is used only strictly between 0.04 and 0.063: 0.05 is reduced, while
        /// 0.04, 0.063 and anything larger return the stored Resistance.
        /// </summary>
        public double GetResistance(double thickeness)
        {
            double result;
            if (thickeness > 0.04 && thickeness < 0.063) 
            {
                result = GetThickResistance();
            }
            else
                result = Resistance.Value;

            return result;
        }

        /// <summary>
        /// Outside Eurocode it subtracts a fixed step: 355e+6 is at most 400e+6, so the result is
        /// 335e+6, while 460e+6 gives 430e+6.
        /// </summary>
        double GetThickResistance()
        {
            if (!IsEurocode)
                return Resistance.Value - (Resistance.Value <= 400e+6 ? 20e+6 : 30e+6);

            // The first match wins. ConditionKey1 contains ConditionKey2 as a substring, so the
            // ConditionKey1 checks must come before the ConditionKey2 ones, or a name with
            // ConditionKey1 would be caught by the ConditionKey2 branch.
            if (Name.Contains(GradeKey2) && Name.Contains(ConditionKey1))
                return 255e+6;

            if (Name.Contains(GradeKey3) && Name.Contains(ConditionKey1))
                return 335e+6;

            if (Name.Contains(GradeKey4) && Name.Contains(ConditionKey1))
                return 390e+6;

            if (Name.Contains(GradeKey5) && Name.Contains(ConditionKey1))
                return 430e+6;

            if (Name.Contains(GradeKey2) && Name.Contains(ConditionKey2))
                return 255e+6;

            if (Name.Contains(GradeKey3) && Name.Contains(ConditionKey2))
                return 335e+6;

            if (Name.Contains(GradeKey4) && Name.Contains(ConditionKey2))
                return 390e+6;

            if (Name.Contains(GradeKey5) && Name.Contains(ConditionKey2))
                return 430e+6;

            if (Name.Contains(GradeKey5) && Name.Contains(ConditionKey3))
                return 440e+6;

            if (Name.Contains(GradeKey1) && Name.Contains(ConditionKey4))
                return 215e+6;

            if (Name.Contains(GradeKey3) && Name.Contains(ConditionKey4))
                return 335e+6;

            // The grade-only checks come after every grade-and-condition pair, so a name with a
            // matching condition key never reaches them.
            if (Name.Contains(GradeKey1))
                return 215e+6;

            if (Name.Contains(GradeKey2))
                return 255e+6;

            if (Name.Contains(GradeKey3))
                return 335e+6;

            // A Eurocode name that matches no key gets the unreduced Resistance.
            return Resistance.Value;
        }

        /// <summary>
        /// Returns the maximum stress at material
        /// </summary>
        public double GetMaximum(Section section)
        {
            // The result follows the same ES/EA test against 0.04 as GetResistance(Section), so
            // strength and maximum switch to their thick values together.
            double result;

            if ((double)section.ES > 0.04 ||
                (double)section.EA > 0.04)
                result = GetThickMaximum();
            else
                result = Maximum.Value;

            return result;
        }

        public double GetMaximum(double thickeness)
        {
            // It uses the same open range as GetResistance(double): only a thickness strictly
            // between 0.04 and 0.063 takes GetThickMaximum.
            double result;
            if (thickeness > 0.04 && thickeness < 0.063)
            {
                result = GetThickMaximum();
            }
            else
                result = Maximum.Value;

            return result;
        }

        /// <summary>
        /// Unlike GetThickResistance, the non-Eurocode reduction is a flat 20e+6 at every level,
        /// e.g. Maximum 510e+6 becomes 490e+6. This method is public, so callers can reach it
        /// without any thickness test.
        /// </summary>
        public double GetThickMaximum()
        {
            if (!IsEurocode)
                return Maximum.Value - 20e+6;

            // The key order matches GetThickResistance, but here the ConditionKey1 and
            // ConditionKey2 results differ for the same grade, e.g. 370e+6 against 360e+6 for
            // GradeKey2.
            if (Name.Contains(GradeKey2) && Name.Contains(ConditionKey1))
                return 370e+6;

            if (Name.Contains(GradeKey3) && Name.Contains(ConditionKey1))
                return 470e+6;

            if (Name.Contains(GradeKey4) && Name.Contains(ConditionKey1))
                return 520e+6;

            if (Name.Contains(GradeKey5) && Name.Contains(ConditionKey1))
                return 550e+6;

            if (Name.Contains(GradeKey2) && Name.Contains(ConditionKey2))
                return 360e+6;

            if (Name.Contains(GradeKey3) && Name.Contains(ConditionKey2))
                return 450e+6;

            if (Name.Contains(GradeKey4) && Name.Contains(ConditionKey2))
                return 500e+6;

            if (Name.Contains(GradeKey5) && Name.Contains(ConditionKey2))
                return 530e+6;

            if (Name.Contains(GradeKey5) && Name.Contains(ConditionKey3))
                return 550e+6;

            if (Name.Contains(GradeKey1) && Name.Contains(ConditionKey4))
                return 340e+6;

            if (Name.Contains(GradeKey3) && Name.Contains(ConditionKey4))
                return 490e+6;

            if (Name.Contains(GradeKey1))
                return 340e+6;

            if (Name.Contains(GradeKey2))
                return 410e+6;

            if (Name.Contains(GradeKey3))
                return 490e+6;

            return Maximum.Value;

        }

#region Classification

        /// <summary>
        /// These keys are set once in the static constructor and matched as case-sensitive
        /// substrings of Name or Database, so the match depends on their letter case.
        /// </summary>
        static readonly string EurocodeKey;
        static readonly string GradeKey1;
        static readonly string GradeKey2;
        static readonly string GradeKey3;
        static readonly string GradeKey4;
        static readonly string GradeKey5;
        static readonly string ConditionKey2;
        static readonly string ConditionKey1;
        static readonly string ConditionKey3;
        static readonly string ConditionKey4;
        static char[] ConcretePrefix;
        static char[] StrengthSeparator;

        /// <summary>
        /// For Concrete it requires a Name of at least six characters that starts with the
        /// ConcretePrefix character and has two integers around one separator. For example,
        /// "C30/37" splits into "C30" and "37", gives 30 and 37, and is accepted because 37 &gt;=
        /// 30; "C30/25" is rejected.
        /// </summary>
        public bool IsEuroConcrete
        {
            get
            {
                string[] splt;
                int fcyl, fcube;
                bool r = false;
                if (Type == MaterialType.Concrete && Name.Length >= 6 && Name[0] == ConcretePrefix[0])
                {
                    // StringSplitOptions.None keeps empty parts, so a name with two separators
                    // yields three parts and fails the length check.
                    splt = Name.Split(StrengthSeparator, StringSplitOptions.None);
                    if (splt.Length == 2 && splt[0].Length >= 2 && splt[1].Length >= 1)
                    {
                        // Substring(1) drops the prefix character before parsing, and TryParse
                        // failure leaves the result false instead of throwing.
                        if (int.TryParse(splt[0].Substring(1), out fcyl) && int.TryParse(splt[1], out fcube))
                        {
                            r = fcyl > 0 && fcube >= fcyl;
                        }
                    }
                }
                return r;
            }
        }
        
        /// <summary>
        /// It is read only for Reinforcement with a non-empty Name, and the class comes from the
        /// final character alone, e.g. a name ending in 'B' gives SteelClass.B. A lowercase letter
        /// or any other ending gives Unknown.
        /// </summary>
        public SteelClass SteelType
        {
            get
            {
                SteelClass r = SteelClass.Unknown;
                if (Type == MaterialType.Reinforcement && !string.IsNullOrEmpty(Name))
                {
                    char chr = Name[Name.Length - 1];
                    switch (chr)
                    {
                        case 'A':
                            r = SteelClass.A;
                            break;
                        case 'B':
                            r = SteelClass.B;
                            break;
                        case 'C':
                            r = SteelClass.C;
                            break;
                        default:
                            r = SteelClass.Unknown;
                            break;
                    }
                }
                return r;
            }
        }
        

        /// <summary>
        /// The runtime runs this before the first use of Material, so the keys and separator arrays
        /// are set before any property or method reads them.
        /// </summary>
        static Material()
        {
            EurocodeKey = "EN";
            GradeKey1 = "8081";
            GradeKey2 = "G";
            GradeKey3 = "sigma";
            GradeKey4 = "EN";
            GradeKey5 = "B";
            ConditionKey2 = "HE";
            ConditionKey1 = "HEM";
            ConditionKey3 = "A";
            ConditionKey4 = "0";
            ConcretePrefix = new char[] { 'C' };
            StrengthSeparator = new char[] { '/' };
        }
#endregion
    }
}
