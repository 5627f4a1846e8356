/*
 * Holds the design, parameter, static and reinforcement data of a multispan beam, together with a
 * view model that is kept in sync whenever a data part or the view model itself is replaced. Each
 * setter raises a property change notice. Calculation state is tracked by storing a hash of the
 * inputs and comparing it with a fresh hash in Refresh. The view model, commands, element and
 * IsCalculated are marked XmlIgnore, so XML serialization keeps the data parts and the stored
 * hash.
 */
using System;
using System.Xml.Serialization;
using BraveRex.Serialize;
using BraveRex.Data;

namespace EC2.Data.MultispanBeam
{
	[Serializable]
	public class MultispanBeamBundle : BaseData, IUnitUpDate
	{
		private BeamDesignData _designData;
		private BeamParametersData _parameters ;
		private BeamStaticData _staticData;
		private BeamReinforcementData _reinforcementData;
		private BeamViewModel _viewModel;
		private BeamCommands _commands;
		/// <summary>
		/// Input hash stored when the bundle was marked calculated; empty means not calculated.
		/// </summary>
		private string _calculatedHash = string.Empty;
		bool _isCalculated;
		ElementData _element;

		public BeamDesignData DesignData
		{
			get { return _designData; }
			set
			{
				_designData = value;
				if (_viewModel != null)
					_viewModel.BeamDesignData = _designData;
				OnPropertyChanged("DesignData");
			}
		}

		public BeamParametersData ParametersData
		{
			get { return _parameters; }
			set
			{
				_parameters = value;
				if (_viewModel != null)
				_viewModel.BeamParametersData = _parameters;
				OnPropertyChanged("ParametersData");
			}
		}
	   
		public BeamStaticData StaticData
		{
			get { return _staticData; }
			set
			{
				_staticData = value;
				if (_viewModel != null)
					_viewModel.BeamStaticData = _staticData;
				OnPropertyChanged("StaticData");
			}
		}
		
		public BeamReinforcementData ReinforcementData
		{
			get { return _reinforcementData; }
			set
			{
				_reinforcementData = value;
				if (_viewModel != null)
					_viewModel.BeamReinforcementData = _reinforcementData;
				OnPropertyChanged("ReinforcementData");
			}
		}
		
		[XmlIgnore]
		public BeamViewModel ViewModel
		{
			get { return _viewModel; }
			set
			{
				_viewModel = value;
				if (_designData != null)
					_viewModel.BeamDesignData = _designData;
				if (_parameters != null)
					_viewModel.BeamParametersData = _parameters;
				if (_staticData != null)
					_viewModel.BeamStaticData = _staticData;
				if (_reinforcementData != null)
					_viewModel.BeamReinforcementData = _reinforcementData;
				OnPropertyChanged("ViewModel");
			}
		}

		[XmlIgnore]
		public BeamCommands Commands
		{
			get { return _commands; }
		}
		
		public MultispanBeamBundle() : this(true){}

		public MultispanBeamBundle(bool create)
		{
			// DesignData and ParametersData are set while _viewModel is still null, so their
			// setters skip it and the ViewModel setter then pushes both in; StaticData and
			// ReinforcementData stay null here.
			DesignData = new BeamDesignData(create);
			ParametersData = new BeamParametersData();
			ViewModel = new BeamViewModel(create);
			_commands = new BeamCommands();
		}

		[XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
		public string CalculatedHash
		{
			get { return _calculatedHash; }
			set { _calculatedHash = value; }
		}

		[XmlIgnore]
		public bool IsCalculated
		{
			get { return _isCalculated; }
			set
			{
				// The value only chooses between storing and clearing the hash; _isCalculated is
				// then derived in Refresh.
				if (value)
					CalculatedHash = ResultHash;
				else
					CalculatedHash = string.Empty;

				Refresh();
			}
		}

		/// <summary>
		/// Only design data, parameters and element feed the hash, so changes to static or
		/// reinforcement data leave IsCalculated unchanged.
		/// </summary>
		private string ResultHash
		{
			get
			{
				const string desiredFormat = "g";
				const string language = "en-US";

				var data = new object[3];
				data[0] = _designData;
				data[1] = _parameters;
				data[2] = _element;
				return MD5Calculator.CalculateMD5Hash(data, desiredFormat, language);
			}
		}

		public void Refresh()
		{
			// True only while the inputs still hash to the stored string, so editing hashed data
			// after marking makes this false on the next Refresh.
			_isCalculated = CalculatedHash == ResultHash; 
			OnPropertyChanged("IsCalculated");
		}

		public void UnitUpDate()
		{
			if (_designData != null)
				_designData.UnitUpDate();
			if (ViewModel != null)
				ViewModel.UnitUpDate();
		}

		[XmlIgnore]
		public ElementData Element
		{
			get { return _element; }
			set
			{
				// Element feeds ResultHash, but setting it does not call Refresh, so IsCalculated
				// updates only on the next Refresh.
				_element = value;
				OnPropertyChanged("Element");
			}
		}
	}
}
