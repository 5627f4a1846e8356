/*
 * Bundles an expertise's design, parameter and result data with its view model and commands, and
 * tracks whether a stored calculation hash still matches the inputs. Each data setter passes the
 * new object to the view model when one exists, and assigning a view model passes it every
 * non-null data object. The calculated flag comes from comparing a fresh hash of the inputs with
 * CalculatedHash, which is serialized while the view model, commands, element and flag are not.
 */
namespace EC2.Data.Expertise
{
	using BraveRex.Data;
	using BraveRex.Serialize;
	using System;
	using System.Windows;
	using System.Xml.Serialization;
	[Serializable]
	public class ExpertiseBundle : BaseData, IUnitUpDate
	{
		private ExpertiseDesignData _DesignData;

		private ExpertiseParametersData _ParametersData;

		private ExpertiseResultsData _ResultsData;

		private ExpertiseViewModel _ViewModel;

		private ExpertiseCommands _Commands;

		private string _CalculatedHash = string.Empty;

		private bool _IsCalculated;

		private ElementData _Element;

		public ExpertiseDesignData DesignData
		{
			get
			{
				return this._DesignData;
			}
			set
			{
				this._DesignData = value;
				if (this.ViewModel != null)
				{
					this.ViewModel.SetData(this._DesignData);
				}
				this.OnPropertyChanged("_DesignData");
			}
		}

		public ExpertiseParametersData ParametersData
		{
			get
			{
				return this._ParametersData;
			}
			set
			{
				this._ParametersData = value;
				if (this.ViewModel != null)
				{
					this.ViewModel.SetData(this._ParametersData);
				}
				this.OnPropertyChanged("_ParametersData");
			}
		}

		public ExpertiseResultsData ResultsData
		{
			get
			{
				return this._ResultsData;
			}
			set
			{
				this._ResultsData = value;
				if (this.ViewModel != null)
				{
					this.ViewModel.SetData(this._ResultsData);
				}
				this.OnPropertyChanged("_ResultsData");
			}
		}

		[XmlIgnore]
		public ExpertiseViewModel ViewModel
		{
			get
			{
				return this._ViewModel;
			}
			set
			{
				this._ViewModel = value;
				if (this.DesignData != null)
				{
					this._ViewModel.SetData(this.DesignData);
				}
				if (this._ParametersData != null)
				{
					this._ViewModel.SetData(this._ParametersData);
				}
				if (this._ResultsData != null)
				{
					this._ViewModel.SetData(this._ResultsData);
				}
				this.OnPropertyChanged("_ViewModel");
			}
		}

		[XmlIgnore]
		public ExpertiseCommands Commands
		{
			get
			{
				return this._Commands;
			}
			set
			{
				this._Commands = value;
			}
		}

		/// <summary>
		/// The data objects are assigned while the view model is still null, so their setters skip
		/// SetData. The ViewModel setter then passes both of them to the new view model, and
		/// ResultsData stays null here.
		/// </summary>
		public ExpertiseBundle()
		{
			this.DesignData = new ExpertiseDesignData();
			this.ParametersData = new ExpertiseParametersData();
			this.ViewModel = new ExpertiseViewModel();
			this.Commands = new ExpertiseCommands();
		}

		[XmlElement(Namespace = "IgnoreElementOnHashCalculation")]
		public string CalculatedHash
		{
			get
			{
				return this._CalculatedHash;
			}
			set
			{
				this._CalculatedHash = value;
			}
		}

		[XmlIgnore]
		public bool IsCalculated
		{
			get
			{
				return this._IsCalculated;
			}
			// The flag is never stored directly: true saves the current hash and false clears the
			// stored hash. Refresh then derives the flag by comparing the current hash with the
			// stored one.
			set
			{
				if (!value)
				{
					this.CalculatedHash = string.Empty;
				}
				else
				{
					this.CalculatedHash = this.CalculateHash();
				}
				this.Refresh();
			}
		}

		/// <summary>
		/// Results data is not hashed, so changing only the results leaves IsCalculated as it was.
		/// Element is hashed but not serialized, so it must be set again before Refresh to match a
		/// hash that was taken with it set.
		/// </summary>
		private string CalculateHash()
		{
			object[] hashSources = new object[3];
			hashSources[0] = this._DesignData;
			hashSources[1] = this._ParametersData;
			hashSources[2] = this._Element;
			return MD5Calculator.CalculateMD5Hash(hashSources, "PLACEHOLDER_A", "PLACEHOLDER_B");
		}

		public void Refresh()
		{
			this._IsCalculated = (this.CalculateHash() == this.CalculatedHash);
			this.OnPropertyChanged("_IsCalculated");
		}

		/// <summary>
		/// Only the view model receives UnitUpDate, and the call does nothing while it is null.
		/// </summary>
		public void UnitUpDate()
		{
			if (this.ViewModel != null)
			{
				this.ViewModel.UnitUpDate();
			}
		}

		[XmlIgnore]
		public ElementData Element
		{
			get
			{
				return this._Element;
			}
			set
			{
				this._Element = value;
			}
		}
	}
}
