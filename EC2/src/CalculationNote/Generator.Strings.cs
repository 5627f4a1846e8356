using EncodedStrings;

namespace EC2.BuildingCode.CalculationNote
{
	/// <summary>
	/// The keys Generator.MultispanBeamImages.cs (as Fx) gives the multispan beam's pictures in the note: each is
	/// the placeholder of the same name in the note's template. The drawing's scale is bound to the
	/// same viewer property as the single beam's drawing in Generator.CreateReplacer.cs.
	/// </summary>
	internal static class Strings
	{
		public const string bendmomentD = nameof(bendmomentD);
		public const string bendmomentDSls = nameof(bendmomentDSls);
		public const string shearForceDiagram = nameof(shearForceDiagram);
		public const string shearForceDiagramSls = nameof(shearForceDiagramSls);
		public const string deflectionDiagramSls = nameof(deflectionDiagramSls);
		public const string deflectionDiagramUlsSls = nameof(deflectionDiagramUlsSls);
		public const string test = nameof(test);

		public static string height
		{
			get { return StringTable.Get(95494); }
		}
	}
}
