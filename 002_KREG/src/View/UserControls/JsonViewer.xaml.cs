using System.Windows.Controls;
using Newtonsoft.Json.Linq;

namespace KREG.View.UserControls
{
    /// <summary>
    /// Shows a JSON text as a tree. Values whose path names an id (AreaId, RedId, ...) are shown
    /// by name through JsonValueConverter.
    /// </summary>
    public partial class JsonViewer : UserControl
    {
        public JsonViewer()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The whole text is one root node, closed until ExpandOneLevel.
        /// </summary>
        public void Load(string json)
        {
            JsonTreeView.ItemsSource = new[] { JToken.Parse(json) };
        }

        /// <summary>
        /// Opens the root nodes, so their direct children show.
        /// </summary>
        public void ExpandOneLevel()
        {
            // The item containers are only made at layout.
            JsonTreeView.UpdateLayout();
            foreach (var item in JsonTreeView.Items)
            {
                if (JsonTreeView.ItemContainerGenerator.ContainerFromItem(item) is TreeViewItem treeViewItem)
                    treeViewItem.IsExpanded = true;
            }
        }

        public void Clear()
        {
            JsonTreeView.ItemsSource = null;
        }
    }
}
