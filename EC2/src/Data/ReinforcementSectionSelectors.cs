using System.Xml.Serialization;
using BraveRex.Data;
using BraveRex;

using EC2.Math;

namespace EC2.Data
{
    /// <summary>
    /// Selecteur de sections avec définition du pourcentage de cadres
    /// </summary>
    public class ReinforcementSectionSelector : Selector<ReinforcementSection>
    {
        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public ReinforcementSectionSelector()
        {
            Refresh();
        }
    }

    /// <summary>
    /// Selecteur de sections filtrées par raisons de remplacement
    /// </summary>
    public class ReinforcementSectionFilteredSelector : Selector<ReinforcementSection>
    {
        ReinforcementSection.Reason showCharacteristic;
        /// <summary>
        /// Raison à afficher
        /// </summary>
        public ReinforcementSection.Reason ShowCharacteristic
        {
            get { return showCharacteristic; }
            set
            {
                // The field must be set before Refresh so the filter reads the new reason; the
                // notification then tells bindings to reload the list.
                showCharacteristic = value;
                Refresh();
                OnPropertyChanged("Items");
            }
        }

        /// <summary>
        /// Méthode de filtrage des éléments
        /// </summary>
        /// <param name="sender">Objet appelant la méthode</param>
        /// <param name="item">Elément à filtrer</param>
        /// <returns>Vrai si l'élément passe le filtrage</returns>
        public override bool CheckFilter(object sender, object item)
        {
            // Anything that is not a ReinforcementSection, null included, is rejected. A section
            // passes when its combined reason shares at least one bit with the selected reason,
            // e.g. 0b0110 & 0b0010 passes while 0b0100 & 0b0010 does not.
            return (item as ReinforcementSection) == null
                ? false
                : (((((ReinforcementSection)item).CombinedReason & ((int)showCharacteristic))) != 0);
        }

        /// <summary>
        /// Constructeur par défaut
        /// </summary>
        public ReinforcementSectionFilteredSelector()
        {
            // Starts with AnyReason so the list is filled before a reason is chosen.
            showCharacteristic = ReinforcementSection.AnyReason;
            Refresh();
        }
    }
}
