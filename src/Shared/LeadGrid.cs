/*
 * Read-only lead grid with no new-row line, bound through Datas.
 */
using System.ComponentModel;
using System.Windows.Forms;

namespace Obsalin.Shared
{
    public class LeadGrid : DataGridView
    {
        public LeadGrid()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
        }

        public BindingList<Lead> Datas
        {
            // Throws if DataSource holds another type; null gives null.
            get => (BindingList<Lead>)DataSource;
            set => DataSource = value;
        }
    }
}
