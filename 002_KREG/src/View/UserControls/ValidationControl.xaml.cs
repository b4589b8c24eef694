using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using KREG.Common.Enums;

namespace KREG.View.UserControls
{
    /// <summary>
    /// Shows validation results grouped by title and answers whether any of them blocks a save.
    /// </summary>
    public partial class ValidationControl : UserControl
    {
        private List<ValidationControlDto> Groups = new List<ValidationControlDto>();

        public ValidationControl()
        {
            InitializeComponent();
        }

        public void InitControl(List<ValidationControlDto> groups)
        {
            Groups = groups;
            GroupItems.ItemsSource = groups;
        }

        /// <summary>
        /// A passed rule may leave its severity at the default, so only failed results count.
        /// </summary>
        public bool IsAnyError()
        {
            return Groups.SelectMany(g => g.ValidationResults)
                .Any(r => !r.Succeeded && r.ValidationSeverity == ValidationSeverity.Error);
        }

        public bool IsAnyWarning()
        {
            return Groups.SelectMany(g => g.ValidationResults)
                .Any(r => !r.Succeeded && r.ValidationSeverity == ValidationSeverity.Warning);
        }
    }
}
