/*
 * Supplies, for each multispan beam design step, the caption, the menu icon style and the page to
 * show, through the overrides of the generic calculation group base. Name, Icon and Page each
 * switch on the same nine step values and throw NotImplementedException for any other value, so a
 * new step needs a case in all three. Captions come from the localized resource class. Styles are
 * looked up in the running application's resource dictionary, and pages are read from static
 * fields on App.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using BraveRex;
using FemObject;

namespace EC2.Data.Core
{
	public class CalculationGroupMultispanBeam : CalculationGroupBase<MultispanBeamDesignType>
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string Name( MultispanBeamDesignType designType )
		{
			// The cases are listed in a different order in each switch, but all three cover the
			// same nine values.
			switch ( designType )
			{
				case MultispanBeamDesignType.Geometry: return global::EC2.Properties.Resources.Geometry;
				case MultispanBeamDesignType.Loads: return global::EC2.Properties.Resources.Loads;
				case MultispanBeamDesignType.Combinations: return global::EC2.Properties.Resources.Combinations;
				case MultispanBeamDesignType.LoadsCases: return global::EC2.Properties.Resources.LoadsCases;
				case MultispanBeamDesignType.Parameters: return global::EC2.Properties.Resources.Parameters;
				case MultispanBeamDesignType.ShearForce: return global::EC2.Properties.Resources.ShearForce;
				case MultispanBeamDesignType.BendingMoment: return global::EC2.Properties.Resources.BendingMoment;
				case MultispanBeamDesignType.Deflection: return global::EC2.Properties.Resources.Deflection;
				case MultispanBeamDesignType.Draw: return global::EC2.Properties.Resources.Draw;
				default:
					// An unmapped step fails loudly here instead of returning an empty caption.
					throw new NotImplementedException();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string IssueName( MultispanBeamDesignType designType )
		{
			// Every step gets the same title, so the argument is not used.
			return global::EC2.Properties.Resources.MultispanBeamCalculation;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Style Icon( MultispanBeamDesignType designType )
		{
			switch(designType)
			{
				// The as cast gives null instead of throwing when the resource is not a Style, and
				// the dictionary indexer gives null for a key it does not hold, so callers may
				// receive a null style.
				case MultispanBeamDesignType.Geometry: return Application.Current.Resources[ FemDesignConfiguration.Ec2MenuItemGeometryKey ] as Style;
				case MultispanBeamDesignType.LoadsCases: return Application.Current.Resources[ FemDesignConfiguration.Ec2MenuItemLoadsCasesKey ] as Style;
				case MultispanBeamDesignType.Combinations: return Application.Current.Resources[ FemDesignConfiguration.Ec2MenuItemCombinationsKey ] as Style;
				case MultispanBeamDesignType.Loads: return Application.Current.Resources[ FemDesignConfiguration.Ec2MenuItemLoadsKey ] as Style;
				case MultispanBeamDesignType.Parameters: return Application.Current.Resources[ FemDesignConfiguration.Ec2MenuItemParametersKey ] as Style;
				case MultispanBeamDesignType.BendingMoment: return Application.Current.Resources[ FemDesignConfiguration.Ec2MenuItemBendingMomentKey ] as Style;
				case MultispanBeamDesignType.ShearForce: return Application.Current.Resources[ FemDesignConfiguration.Ec2MenuItemShearForceKey ] as Style;
				case MultispanBeamDesignType.Deflection: return Application.Current.Resources[ FemDesignConfiguration.Ec2MenuItemDeflectionKey ] as Style;				
				case MultispanBeamDesignType.Draw: return Application.Current.Resources[ FemDesignConfiguration.Ec2MenuItemMultispanBeamDrawKey ] as Style;
				default:
					throw new NotImplementedException();
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Page Page( MultispanBeamDesignType designType )
		{
			switch (designType)
			{
				// Each call returns whatever page object the App field holds at that moment, so
				// repeated calls give the same instance unless that field is reassigned.
				case MultispanBeamDesignType.Geometry: return App.multispanBeamGeometryPage;
				case MultispanBeamDesignType.Loads: return App.multispanBeamLoadsPage;
				case MultispanBeamDesignType.LoadsCases: return App.multispanBeamLoadsCasesPage;
				case MultispanBeamDesignType.Parameters: return App.multispanBeamParametersPage;
				case MultispanBeamDesignType.Combinations: return App.multispanBeamCombinationsPage;
				case MultispanBeamDesignType.BendingMoment: return App.multispanBeamBendingMomentPage;
				case MultispanBeamDesignType.ShearForce: return App.multispanBeamShearForcePage;
				// The Deflection step opens the page stored in the displacement field.
				case MultispanBeamDesignType.Deflection: return App.multispanBeamDisplacementPage;
				case MultispanBeamDesignType.Draw: return App.multispanBeamDrawPage;
				default:
					// Unknown steps throw here, as they do in Name and Icon.
					throw new NotImplementedException();
			}
		}
	}
}
