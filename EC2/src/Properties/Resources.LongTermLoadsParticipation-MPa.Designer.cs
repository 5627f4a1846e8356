namespace EC2.Properties {
	using System.Runtime.CompilerServices;
	
	
	public partial class Resources {
		
		public static string LongTermLoadsParticipation {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79224), resourceCulture);
			}
		}
		
		public static string LongTermsLoadsParticipation {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79280), resourceCulture);
			}
		}
		
		public static string LShape {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79338), resourceCulture);
			}
		}
		
		public static string LShape_ {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79354), resourceCulture);
			}
		}
		
		public static string M {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79372), resourceCulture);
			}
		}
		
		public static string m_ {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79378), resourceCulture);
			}
		}
		
		public static string Ma {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79386), resourceCulture);
			}
		}
		
		public static string Main {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79394), resourceCulture);
			}
		}
		
		public static string MainBars {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79406), resourceCulture);
			}
		}
		
		public static string MainBottomType {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79426), resourceCulture);
			}
		}
		
		public static string MainTopType {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79458), resourceCulture);
			}
		}
		
		public static string ManualBased {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79484), resourceCulture);
			}
		}
		
		public static string Materials {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79510), resourceCulture);
			}
		}
		
		public static string max {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79532), resourceCulture);
			}
		}
		
		public static string MaxCharacteristicMoment {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79542), resourceCulture);
			}
		}
		
		public static string MaxCharTensForceDueToCracks {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79592), resourceCulture);
			}
		}
		
		public static string MaximumAllowableDeflection {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79650), resourceCulture);
			}
		}
		
		public static string MaximumAllowableDeflectionF {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79706), resourceCulture);
			}
		}
		
		public static string MaximumAllowableStressInSGU {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79764), resourceCulture);
			}
		}
		
		public static string MaximumBarDiameter {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79822), resourceCulture);
			}
		}
		
		public static string MaximumBarSpacing {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79862), resourceCulture);
			}
		}
		
		public static string MaximumCracksWidth {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79900), resourceCulture);
			}
		}
		
		public static string MaximumCracksWidthForNegativeMoment {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(79940), resourceCulture);
			}
		}
		
		public static string MaximumCracksWidthForPositiveMoment {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80014), resourceCulture);
			}
		}
		
		public static string MaximumDeflection {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80088), resourceCulture);
			}
		}
		
		public static string MaximumStirrupsSpacing {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80126), resourceCulture);
			}
		}
		
		public static string MaximumStressInConcrete {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80174), resourceCulture);
			}
		}
		
		public static string Mb {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80224), resourceCulture);
			}
		}
		
		public static string Mc {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString("Mc", resourceCulture);
			}
		}
		
		public static string Method {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80232), resourceCulture);
			}
		}
		
		public static string min {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80248), resourceCulture);
			}
		}
		
		public static string MinCharacteristicMoment {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80258), resourceCulture);
			}
		}
		
		public static string Minimum {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80308), resourceCulture);
			}
		}
		
		public static string MinimumRedistributionFactor {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80326), resourceCulture);
			}
		}
		
		public static string Mk {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80384), resourceCulture);
			}
		}
		
		public static string Mkmax {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80392), resourceCulture);
			}
		}
		
		public static string MkmaxIsNotPositive {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80406), resourceCulture);
			}
		}
		
		public static string MkmaxMustBePositive {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80446), resourceCulture);
			}
		}
		
		public static string MkminAndMkmaxEqualTo0 {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80488), resourceCulture);
			}
		}
		
		public static string MkminIsNotNegative {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80534), resourceCulture);
			}
		}
		
		public static string MkminMustBeNegative {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80574), resourceCulture);
			}
		}
		
		public static string MkMustBePositive {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80616), resourceCulture);
			}
		}
		
		public static string mm {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80652), resourceCulture);
			}
		}
		
		public static string Mmax {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80660), resourceCulture);
			}
		}
		
		public static string MmaxAndMminEqualTo0 {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80672), resourceCulture);
			}
		}
		
		public static string MmaxMustBePositive {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80714), resourceCulture);
			}
		}
		
		public static string Mmin {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80754), resourceCulture);
			}
		}
		
		public static string MminMustBeNegative {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80766), resourceCulture);
			}
		}
		
		public static string MMustBeNonZero {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80806), resourceCulture);
			}
		}
		
		public static string MomentRedistribution {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80838), resourceCulture);
			}
		}
		
		public static string MomentRedistributionFactor {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80882), resourceCulture);
			}
		}
		
		public static string MomentRedistributionFactorA {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80938), resourceCulture);
			}
		}
		
		public static string MomentRedistributionFactorC {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(80996), resourceCulture);
			}
		}
		
		public static string MPa {
			[MethodImplAttribute(MethodImplOptions.NoInlining)]
			get {
				return ResourceManager.GetString(EncryptedStrings.Get(81054), resourceCulture);
			}
		}
	}
}
